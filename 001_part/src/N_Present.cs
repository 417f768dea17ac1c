/*
 * Shows the result of claiming presents and, when some units were already at their limit, a second
 * window naming them. Start builds the result text from Present.getItemListStr and marks Present
 * as active. The OK button on the result window switches to the exchange window while
 * overlimitConvertedLength is positive. Otherwise it resets Present and the static over-limit
 * counts and returns to the title through ModalManager, which is also all the exchange window's
 * button does. The static overData array and counts are read here but only reset here, never
 * filled.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class N_Present : MonoBehaviour
{
	public Transform winResult;
	public Transform winExchange;
	public UILabel lbl_Result;
	public UILabel lbl_Exchange;
	public GenericButton btn_result;
	public GenericButton btn_exchange;
	private string resultString;
	private bool exchengedFlg;
	private int exchageAmount;
	private YuGUI yu;
	[NonSerialized]
	public static short[] overData;
	[NonSerialized]
	public static int overlimitConvertedLength;
	[NonSerialized]
	public static int overlimitConvertedMoney;
	public virtual void Awake()
	{
		// getExchangeUnitNames uses yu to turn each id in overData into a unit name.
		yu = (YuGUI)((Component)((Component)this).transform).GetComponent("YuGUI");
	}

	public virtual void Start()
	{
		exchengedFlg = false;
		// Each button carries its enum value as a numeric string, which OnPressBtn parses back to
		// an int to pick the branch.
		btn_result.customMessage = RuntimeServices.op_Addition(string.Empty, Convert.ToInt32(ACT_N_PRESENT.RESULT_OK));
		btn_exchange.customMessage = RuntimeServices.op_Addition(string.Empty, Convert.ToInt32(ACT_N_PRESENT.EXCHANGE_OK));
		resultString = Present.getItemListStr;
		// An empty item list leaves only the no-presents sentence on the label.
		if (0 < resultString.Length)
		{
			resultString = RuntimeServices.op_Addition(resultString, "上記プレゼントを受け取りました。");
		}
		else
		{
			resultString = RuntimeServices.op_Addition(resultString, "受け取れるプレゼントはありませんでした。");
			Debug.Log("//- N_Present.InitData > resultString.Lenght == 0 -//");
		}
		lbl_Result.text = resultString;
		Present.activated = true;
	}

	private bool getExchangedInfo()
	{
		var result = false;
		// Besides returning true, this fills lbl_Exchange, so the exchange window has its text
		// before OnPressBtn shows it.
		if (0 < overlimitConvertedLength)
		{
			result = true;
			lbl_Exchange.text = RuntimeServices.op_Addition(getExchangeUnitNames(), "はすでに上限の為、限界突破できませんでした。");
		}
		return result;
	}

	private string getExchangeUnitNames()
	{
		var num = overData.Length;
		string text = null;
		// Separators go between names only, so three ids give "A, B, C" with no trailing comma.
		for (var i = 0; i < num; i = i + 1)
		{
			BinaryLoader.db_units_struct1 uData;
			uData = default(BinaryLoader.db_units_struct1);
			uData = (BinaryLoader.db_units_struct1)yu.getUnitInfo(overData[i]);
			text = RuntimeServices.op_Addition(text, uData.name);
			if (i + 1 < num)
			{
				text = RuntimeServices.op_Addition(text, ", ");
			}
		}
		return text;
	}

	private void resetExchangedInfo()
	{
		overlimitConvertedLength = 0;
		overlimitConvertedMoney = 0;
	}

	public virtual void OnPressBtn(string act_type)
	{
		var parseInt = UnityBuiltins.parseInt(act_type);
		var num = parseInt;
		if (num == 1)
		{
			if (getExchangedInfo())
			{
				winResult.gameObject.SetActive(false);
				winExchange.gameObject.SetActive(true);
			}
			else
			{
				// The static present state and over-limit counts are cleared before leaving, so
				// the next present check does not reuse old results.
				Present.Reset();
				resetExchangedInfo();
				Singleton<ModalManager>.Instance.Hide();
				Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.BackTitle);
			}
		}
		else if (num == 2)
		{
			Present.Reset();
			resetExchangedInfo();
			Singleton<ModalManager>.Instance.Hide();
			Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.BackTitle);
		}
	}

	public virtual void Main()
	{
	}
}
