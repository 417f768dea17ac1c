/*
 * Offers a full AP refill for jewels. Start reads the jewel count once, fixes the cost at 5 and
 * fills the labels. FillData then shows either the use button or the buy button, depending on
 * whether the jewels cover the cost. A press parses the button's numeric code: 0 hides the modal,
 * 1 runs QUEST_RECOVER_AP and 2 opens the shop.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class N_Quest_AP_short : MonoBehaviour
{
	public GenericButton btn_blue_giveup;
	public GenericButton btn_red_use;
	public GenericButton btn_green_buy;
	public UILabel lbl_cost_explain;
	public UILabel lbl_now_amount;
	private int needJewel;
	private int jewel;
	public virtual void Start()
	{
		Debug.Log("* N_Quest_AP_short Start _");
		jewel = Singleton<NetManager>.Instance.db.status().jewel;
		// The cost is fixed here; FillData's text and button choice both use it.
		needJewel = 5;
		btn_blue_giveup.customMessage = RuntimeServices.op_Addition(string.Empty, Convert.ToInt32(ACT_N_AP_SHORT.BTN_BLUE_GIVEUP));
		btn_red_use.customMessage = RuntimeServices.op_Addition(string.Empty, Convert.ToInt32(ACT_N_AP_SHORT.BTN_RED_USE));
		btn_green_buy.customMessage = RuntimeServices.op_Addition(string.Empty, Convert.ToInt32(ACT_N_AP_SHORT.BTN_GREEN_BUY));
		FillData();
	}

	public virtual void FillData()
	{
		Debug.Log(RuntimeServices.op_Addition(" jewel amount:", jewel));
		lbl_cost_explain.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("「匂玉」を", needJewel), "個使って、APを全回復できます。");
		lbl_now_amount.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("(所持数:", jewel), "個)");
		// With 5 needed, holding exactly 5 shows the use button, while holding 3 hides it and
		// shows the buy button instead.
		if (needJewel <= jewel)
		{
			btn_red_use.gameObject.SetActive(true);
			btn_green_buy.gameObject.SetActive(false);
		}
		else
		{
			btn_red_use.gameObject.SetActive(false);
			btn_green_buy.gameObject.SetActive(true);
		}
	}

	public virtual void OnPressBtn(string act_type)
	{
		// The string is the integer stored in customMessage at Start; any value other than 0, 1 or
		// 2 does nothing.
		var parseInt = UnityBuiltins.parseInt(act_type);
		var num = parseInt;
		if (num == 0)
		{
			Singleton<ModalManager>.Instance.Hide();
		}
		else if (num == 1)
		{
			Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.QUEST_RECOVER_AP);
		}
		else if (num == 2)
		{
			Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.SHOP_VIEW);
		}
	}

	public virtual void Main()
	{
	}
}
