/*
 * Help page row: FillData shows a page's name and content and keeps its id, but gives the button
 * the same fixed message, ACT_HELPMENU_SUB.TOP as a number, whatever the page is.
 */
using UnityEngine;
using System;

[Serializable]
public class List_Help_C3 : MonoBehaviour
{
	public UILabel					lbl_name;				// doc の name属性を表示
	public UILabel					lbl_content;			// doc の content属性を表示
	public GenericButton			lst_btn;				// クリックボタン
	private int						list_id;				//　ヘルプその３リストに表示された強制ID
	
	public void Start()
	{
	}


	// ----------------------------------------------------------------
	// -- Awake -------------------------------------------------------
	// ----------------------------------------------------------------
	public void Awake()
	{
	}

	// ----------------------------------------------------------------
	// -- データでフィル ----------------------------------------------
	// ----------------------------------------------------------------
	public void FillData( BinaryLoader.help_page_struct0 data )
	{
		list_id							= data.id;
		// Every page row carries the same message; the page id isn't part of it.
		lst_btn.customMessage			= "" + System.Convert.ToInt32( ACT_HELPMENU_SUB.TOP );

		lbl_name.text					= data.name;
		lbl_content.text				= data.content;
	}

	public void OnDrag( Vector2 delta)
	{
	}

	// ----------------------------------------------------------------
	// -- ボタン押下時の処理 ------------------------------------------
	// ----------------------------------------------------------------
	public void OnPressBtn()
	{
	}


	public void OnPress()
	{
	}
}
