/*
 * Second-level help row: FillData takes an index into H_Help.n2D.contents, shows that entry's
 * name, and keeps the index both in list_seq and as the button's message; its press and drag
 * handlers have empty bodies.
 */
using UnityEngine;
using System;

[Serializable]
public class List_Help_C2 : MonoBehaviour
{
	public UILabel					lbl_name;				// doc の name属性を表示
	public GenericButton			lst_btn;				// クリックボタン
	public int						list_seq;				// 生成されたリストの序号

	private bool					pressing;
	private bool					dragging;

	
	// ----------------------------------------------------------------
	// -- データでフィル ----------------------------------------------
	// ----------------------------------------------------------------
	public void FillData( int seq )
	{
		// seq is already an int, so list_seq simply equals it.
		list_seq						= System.Convert.ToInt32( seq );
		lst_btn.customMessage			= "" + list_seq;
		// An index outside contents throws here.
		lbl_name.text					= H_Help.n2D.contents[ seq ].name;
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
}
