/*
 * Shows the jewel count read at Start and an OK button whose code comes from
 * ACT_N_ASKED_AP.BTN_RED_OK. A press whose parsed code is 1 hides the modal; any other code is
 * ignored.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class N_Quest_recoverAP : MonoBehaviour
{
	public GenericButton btn_red_ok;
	public UILabel lbl_now_amount;
	private int jewel;
	public virtual void Start()
	{
		jewel = Singleton<NetManager>.Instance.db.status().jewel;
		lbl_now_amount.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("(所持数:", jewel), "個)");
		btn_red_ok.customMessage = RuntimeServices.op_Addition(string.Empty, Convert.ToInt32(ACT_N_ASKED_AP.BTN_RED_OK));
	}

	public virtual void OnPressBtn(string act_type)
	{
		var parseInt = UnityBuiltins.parseInt(act_type);
		var num = parseInt;
		if (num == 1)
		{
			Singleton<ModalManager>.Instance.Hide();
		}
	}

	public virtual void Main()
	{
	}
}
