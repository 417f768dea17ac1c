/*
 * Top-level help row. FillData shows an entry's name and puts the entry id into the button's
 * message. Pressing copies the id and the shown name into H_Help_L1's static selection and runs
 * the HELP_L1_PEN action. Drags are only logged.
 */
using UnityEngine;
using System;

[Serializable]
public class List_Help_C1 : MonoBehaviour
{
	public UILabel					lbl_name;				// doc の name属性を表示
	public GenericButton			lst_btn;				// クリックボタン
	public Transform				@delegate;				// delegate時に表示
	/// <summary>
	/// Entry id from the last FillData.
	/// </summary>
	private int						list_id;				//　ヘルプその２リストに表示された強制ID

	private bool					pressing;
	private bool					dragging;

	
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
	public void FillData( BinaryLoader.help_index_struct0 data )
	{
		list_id							= data.id;
		lst_btn.customMessage			= "" + list_id;
		lbl_name.text					= data.name;
	}
	
	public void OnDrag( Vector2 delta)
	{
		Debug.Log( delta );
	}

	// ----------------------------------------------------------------
	// -- ボタン押下時の処理 ------------------------------------------
	// ----------------------------------------------------------------
	public void OnPressBtn()
	{
		H_Help_L1.selected_id			= list_id;
		// The name is read back from the label, so it is the data.name that FillData set.
		H_Help_L1.selected_name			= lbl_name.text;
		// The action runs after both static fields are set.
		ModalManager.Instance.Execute( BUTTON_ACTION.HELP_L1_PEN );
	}
}
