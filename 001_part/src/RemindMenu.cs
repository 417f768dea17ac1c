/*
 * Help menu that tags each of its five buttons with an action code and reacts to presses through
 * OnPressBtn.
 */
using UnityEngine;
using System;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class RemindMenu : MonoBehaviour
{
	public GenericButton btn_remaind;

	public GenericButton btn_inquiry;

	public GenericButton btn_TermsOfService;

	public GenericButton btn_credit;

	public GenericButton btn_right;

	public virtual void Start()
	{
		Init();
	}

	public virtual void Init()
	{
		// Each customMessage is the decimal string of its ACT_RIMIND_M value, which OnPressBtn
		// parses back with parseInt. The enum values are therefore what link each button to its
		// handler case.
		btn_remaind.customMessage = RuntimeServices.op_Addition(string.Empty, (object)Convert.ToInt32(ACT_RIMIND_M.REMAIND));
		btn_inquiry.customMessage = RuntimeServices.op_Addition(string.Empty, (object)Convert.ToInt32(ACT_RIMIND_M.INQUIRY));
		btn_TermsOfService.customMessage = RuntimeServices.op_Addition(string.Empty, (object)Convert.ToInt32(ACT_RIMIND_M.TERMSOFSSEVICE));
		btn_credit.customMessage = RuntimeServices.op_Addition(string.Empty, (object)Convert.ToInt32(ACT_RIMIND_M.CREDIT));
		btn_right.customMessage = RuntimeServices.op_Addition(string.Empty, (object)Convert.ToInt32(ACT_RIMIND_M.RIGHT));
	}

	/// <summary>
	/// Only the inquiry button starts an action; other buttons do nothing here.
	/// </summary>
	public virtual void OnPressBtn(string act_type)
	{
		int num = UnityBuiltins.parseInt(act_type);
		int num2 = num;
		if (num2 == (int)ACT_RIMIND_M.INQUIRY)
		{
			Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.INQUIRY);
		}
	}

	public virtual void Main()
	{
	}
}
