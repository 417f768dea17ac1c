/*
 * Shows one shop entry: its title, its price with the 銭 suffix, and a banner loaded by coroutine.
 * The go button is turned off when the entry is no longer available. Both buttons make this entry
 * the selection in GashaponMenu's static fields, then ask ModalManager to open the info view, the
 * confirm step or the not-enough-money notice.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GashaView : MonoBehaviour
{
	public UILabel lbl_title;
	public UILabel lbl_price;
	public UITexture img_main;
	public GenericButton btn_explain;
	public GenericButton btn_goGasha;
	public UILabel lbl_complete;

	private BinaryLoader.shop_list_struct0 gData;

	private int gId = 0;

	private YuGUI yu;

	public void Awake () {
		yu = transform.GetComponent("YuGUI") as YuGUI;
	}

	public void Start () {
	}

	public void fillData ( BinaryLoader.shop_list_struct0 data ) {
		gData = data;
		lbl_title.text = String.Empty + gData.description;
		lbl_price.text = String.Empty + gData.price + "銭";

		// The action codes are stored as decimal strings and parsed back in OnPressBtn.
		btn_explain.customMessage = String.Empty + Convert.ToInt32(ACT_GASHA_BTN.EXPLAIN);
		btn_goGasha.customMessage = String.Empty + Convert.ToInt32(ACT_GASHA_BTN.GOGASHA);

		StartCoroutine( yu.setBanner(img_main, Singleton<NetManager>.Instance.getGashaponURL(gData.product_id)) );

		// An available value of 0 disables the go button and shows the complete label instead; any
		// other value does the opposite.
		if(gData.available==0){
			yu.switchBtn(btn_goGasha, false);
			yu.switchDisp(lbl_complete, true);
		}else{
			yu.switchBtn(btn_goGasha, true);
			yu.switchDisp(lbl_complete, false);
		}
	}

	public void HidePanel () {
		img_main.gameObject.SetActive(false);
	}

	/// <summary>
	/// Marks the selection so GashaponMenu knows to restore its position when the player returns.
	/// </summary>
	public void setSelectionNeedBack () {
		GashaponMenu.setSelectedGashapon(gData);
		GashaponMenu.isNeedBackPosition = true;
	}

////////////////////////////////////////////////////////////////////////////////
// 入力
////////////////////////////////////////////////////////////////////////////////
	public void OnPressBtn( string act_type ){
		int actType = int.Parse(act_type);

		switch (actType) {
			// The cases use the literals 0 and 1, so they act only if EXPLAIN and GOGASHA convert
			// to those numbers.
			case 0 :
				setSelectionNeedBack();
				Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.GASHAPON_INFO);
				break;

			case 1 :
				// Must come first, because checkEnoughMoney compares against the gashapon_price
				// set here.
				GashaponMenu.setSelectedGashapon(gData);
				if(GashaponMenu.checkEnoughMoney()){
					Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.GASHAPON_CONFIRM);
				}else{
					setSelectionNeedBack();
					Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.GASHAPON_NOT_ENOUGH);
				}
				break;
		}
	}
}
