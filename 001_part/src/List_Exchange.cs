/*
 * Exchange row that trades 匂玉 for 銭. FillData shows the 銭 amount, the 匂玉 price and the
 * description. Start and Reload copy the player's current jewel count from the status data.
 * Pressing compares the price with that copy to pick either the exchange popup or the refusal
 * popup.
 */
using UnityEngine;
using System;

[Serializable]
public class List_Exchange : MonoBehaviour
{
	public UILabel					lbl_name;						// 商品名
	public UILabel					lbl_price;						// ￥
	public UILabel					lbl_special;					// 得点

	private													int		item_sequence;					// リストのシーケンス
	private													BinaryLoader.shop_list_struct0		rD;
	
	/// <summary>
	/// A cached count; it stays stale until Reload is called.
	/// </summary>
	private													int		jewel;							// 現在の銭の所持数

	private YuGUI				yu;										// yugui用スクリプト


	// ----------------------------------------------------------------
	// -- Awake -------------------------------------------------------
	// ----------------------------------------------------------------
	public void Awake()
	{
		yu					= (YuGUI)( transform.GetComponent( "YuGUI" ) );			// yugui用スクリプト
	}


	// ----------------------------------------------------------------
	// -- Start -------------------------------------------------------
	// ----------------------------------------------------------------
	public void Start()
	{
		// Reads the count once when the row starts.
		jewel						= NetManager.Instance.db.status().jewel;
	}

	// ----------------------------------------------------------------
	// -- データでフィル ----------------------------------------------
	// ----------------------------------------------------------------
	public void FillData( BinaryLoader.shop_list_struct0 dt )
	{
		rD							= dt;

		// For example, an amount of 1000 goes through addComma and then gets "銭" appended.
		lbl_name.text				= yu.addComma( "" + System.Convert.ToInt32( rD.product_amount ) ) + ("銭");
		lbl_price.text				= "匂玉" + System.Convert.ToInt32( rD.price ) + "個";
		lbl_special.text			= rD.description;
	}

	public void Reload() {
		jewel = NetManager.Instance.db.status().jewel;
	}

	// ----------------------------------------------------------------
	// -- ボタン押下時の処理 ------------------------------------------
	// ----------------------------------------------------------------
	public void OnBtnPress()
	{
		// An equal count is enough: a price of 30 with 30 jewels opens the exchange popup, and 29
		// jewels opens the refusal popup.
		if ( System.Convert.ToInt32( rD.price ) <= jewel )
		{
			// The chosen record is stored before the popup runs.
			ShopMoney.selected		= rD;
			ModalManager.Instance.Execute( BUTTON_ACTION.MODAL_POPUP_EXCHANGE );
		} else
		{
			ModalManager.Instance.Execute( BUTTON_ACTION.MODAL_POPUP_NOT_EXCHANGE );
		}
	}
}
