/*
 * Shows the shop's two lists, ball purchases and exchanges, and rebuilds them from server replies.
 * A tab button or Reconnect sets the static dispState and asks HudManager for that tab's data.
 * DidReceiveResponse stores the reply in bD or eD by reading dispState again, so dispState has to
 * still name the requesting tab when the reply arrives. It then raises didReceive, and Update
 * clears the flag and calls fill, which switches the visible tab and rebuilds the rows.
 */
using System;
using UnityEngine;

[Serializable]
public class Shop : MonoBehaviour
{
	public GenericButton btn_buyBall;

	public GenericButton btn_exchange;

	public Transform b_lst_content;

	public UITable b_lst_table;

	public Transform b_lst_template;

	public Transform e_lst_content;

	public UITable e_lst_table;

	public Transform e_lst_template;

	private YuGUI yu;

	/// <summary>
	/// Set by DidReceiveResponse and consumed by Update, so the rows are built in Update rather
	/// than inside the response call.
	/// </summary>
	[NonSerialized]
	public static bool didReceive;

	[NonSerialized]
	public static BinaryLoader.shop_list_data bD;

	[NonSerialized]
	public static BinaryLoader.shop_list_struct0 bSelected;

	[NonSerialized]
	public static BinaryLoader.shop_list_data eD;

	[NonSerialized]
	public static BinaryLoader.shop_list_struct0 eSelected;

	[NonSerialized]
	public static bool gameover;

	/// <summary>
	/// 0 selects the ball-purchase tab and 1 the exchange tab; any other value makes Reconnect,
	/// DidReceiveResponse, fill and switchTab do nothing.
	/// </summary>
	[NonSerialized]
	public static int dispState;

	public static void setDispStateBuyBall()
	{
		dispState = 0;
	}

	public static void setDispStateExchange()
	{
		dispState = 1;
	}

	public static void DidReceiveResponse(BinaryLoader.shop_list_data ret)
	{
		switch (dispState)
		{
		case 0:
			bD = ret;
			didReceive = true;
			break;
		case 1:
			eD = ret;
			didReceive = true;
			break;
		}
	}

	public virtual void Awake()
	{
		yu = (YuGUI)this.transform.GetComponent("YuGUI");
	}

	public virtual void Start()
	{
	}

	public virtual void Reconnect()
	{
		switch (dispState)
		{
		case 0:
			((MonoBehaviour)this).StartCoroutine_Auto(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.CONNECTION_BUYBALL_INFO, HUD_STATE.NONE, LOADING_TYPE.NONE));
			break;
		case 1:
			((MonoBehaviour)this).StartCoroutine_Auto(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.CONNECTION_EXCHANGE_INFO, HUD_STATE.NONE, LOADING_TYPE.NONE));
			break;
		}
	}

	public virtual void Update()
	{
		if (didReceive)
		{
			didReceive = false;
			fill();
		}
	}

	/// <summary>
	/// The static value outlives this object, so resetting it makes a later Shop start on the
	/// ball-purchase tab unless something sets it again.
	/// </summary>
	public virtual void OnDestroy()
	{
		dispState = 0;
	}

	public virtual void OnMenuClose()
	{
		if (N_GameOver.afterShop)
		{
			N_GameOver.afterShop = false;
			Singleton<HudManager>.Instance.state = HUD_STATE.CLOSEAPP;
			Singleton<HudManager>.Instance.locked = false;
			Singleton<HudManager>.Instance.waitingForInput = false;
		}
	}

	public virtual void fill()
	{
		switchTab(dispState);
		switch (dispState)
		{
		case 0:
			// Old rows go first so the new rows are not added beside the previous reply's rows.
			yu.destroyChildren(b_lst_table);
			createChildren(b_lst_table, b_lst_template, bD.products);
			break;
		case 1:
			yu.destroyChildren(e_lst_table);
			createChildren(e_lst_table, e_lst_template, eD.products);
			break;
		}
	}

	public virtual void switchTab(int type)
	{
		switch (dispState)
		{
		case 0:
			yu.switchDisp(b_lst_content, true);
			yu.switchDisp(e_lst_content, false);
			// The button of the tab now shown is made unavailable and the other tab's button
			// available.
			yu.switchBtn(btn_buyBall, false);
			yu.switchBtn(btn_exchange, true);
			MenuPage.instance.setTitleTxt("匂玉");
			break;
		case 1:
			yu.switchDisp(b_lst_content, false);
			yu.switchDisp(e_lst_content, true);
			yu.switchBtn(btn_buyBall, true);
			yu.switchBtn(btn_exchange, false);
			MenuPage.instance.setTitleTxt("銭交換");
			break;
		}
	}

	public virtual void createChildren(UITable tbl, Transform tmp, BinaryLoader.shop_list_struct0[] arr)
	{
		int num = arr.Length;
		for (int i = 0; i < num; i++)
		{
			Transform transform = (Transform)UnityEngine.Object.Instantiate(tmp);
			transform.parent = tbl.transform;
			transform.localScale = Vector3.one;
			// Each row gets local z -0.1 and a name from its index, such as 0List and 1List.
			float num2 = -0.1f;
			Vector3 val = transform.localPosition;
			val.z = num2;
			transform.localPosition = val;
			transform.gameObject.SetActive(true);
			transform.name = i + "List";
			// FillData goes to the row's own components with its product; Reposition after the
			// loop lays out all rows at once.
			transform.SendMessage("FillData", (object)arr[i]);
		}
		tbl.Reposition();
	}

	public virtual void OnPressBtn_goExchange()
	{
		dispState = 1;
		Reconnect();
	}

	public virtual void OnPressBtn_goBuyBall()
	{
		dispState = 0;
		Reconnect();
	}

	public virtual void OnPressBtn_about()
	{
		Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.SHOP_ABOUT_TRADING);
	}

	public virtual void Main()
	{
	}

	static Shop()
	{
	}
}
