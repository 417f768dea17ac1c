/*
 * Shop row for buying balls. FillData keeps the product record and shows the amount followed by 個,
 * the price after a yen sign passed through yu.addComma, and the description. Pressing stores the
 * record in ShopBall.selected and then runs the purchase popup action.
 */
using UnityEngine;
using System;

[Serializable]
public class List_Ball : MonoBehaviour
{
	public UILabel					lbl_name;						// 商品名
	public UILabel					lbl_price;						// ￥
	public UILabel					lbl_special;					// 得点

	private													int		item_sequence;					// リストのシーケンス
	/// <summary>
	/// Record from the last FillData; OnBtnPress hands it on.
	/// </summary>
	private													BinaryLoader.shop_list_struct0		rD;

	private YuGUI				yu;										// yugui用スクリプト


	// ----------------------------------------------------------------
	// -- Awake -------------------------------------------------------
	// ----------------------------------------------------------------
	public void Awake()
	{
		// YuGUI on the same object, used for price formatting.
		yu					= (YuGUI)( transform.GetComponent( "YuGUI" ) );			// yugui用スクリプト
	}


	// ----------------------------------------------------------------
	// -- Start -------------------------------------------------------
	// ----------------------------------------------------------------
	public void Start()
	{
	}

	// ----------------------------------------------------------------
	// -- データでフィル ----------------------------------------------
	// ----------------------------------------------------------------
	public void FillData( BinaryLoader.shop_list_struct0 dt )
	{
		rD							= dt;

		// For example, a product_amount of 5 shows "5個".
		lbl_name.text				= "" + System.Convert.ToInt32( rD.product_amount ) + "個";
		// The price is turned into a digit string before addComma, and then "￥ " is put in front.
		lbl_price.text				= "￥ " + yu.addComma( "" + System.Convert.ToInt32( rD.price ) );
		lbl_special.text			= rD.description;
	}


	// ----------------------------------------------------------------
	// -- ボタン押下時の処理 ------------------------------------------
	// ----------------------------------------------------------------
	public void OnBtnPress()
	{
		// The selection is stored before the modal opens.
		ShopBall.selected			= rD;
		ModalManager.Instance.Execute( BUTTON_ACTION.MODAL_POPUP_PBUY );
	}
}
