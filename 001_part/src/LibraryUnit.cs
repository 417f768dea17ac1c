/*
 * Drives an encyclopedia screen with three tabs: characters, weapons and spirits.
 * DidReceiveResponse stores the encyclopedia data in a static field and opens the character tab.
 * After that, OnPressBtn parses a tab number, records it statically, toggles the tab buttons,
 * shows one content panel and rebuilds the matching UITable from one Int16 array. Because libD and
 * select_unit_type are static, a later instance's first Update reopens the last chosen tab with
 * the data already held. Each row is cloned from a "List" template, told its parent type, then
 * sent its array value through SendMessage.
 */
using UnityEngine;
using System;

[Serializable]
public class LibraryUnit : MonoBehaviour
{
	public GenericButton        btn_char;								// キャラボタン
	public GenericButton        btn_weapon;								// ぶきボタン
	public GenericButton        btn_pet;								// ぷてボタン
	
	public Transform            lst_content_c;					
	public Transform            lst_content_w;					
	public Transform            lst_content_p;					
	public UITable              lst_table_c;							// キャラリスト
	public UITable              lst_table_w;							// ぶきリスト
	public UITable              lst_table_p;							// pぷてリスト

	// -----------------------------------------

	public bool					isFirstStart;

	private YuGUI				yu;										// yugui用スクリプト

	public BinaryLoader.db_units_data			uniD;

	/// <summary>
	/// Shared by every instance and set only in DidReceiveResponse; switchFill dereferences it, so
	/// it must be set before any tab is filled.
	/// </summary>
	[NonSerialized] static public BinaryLoader.encyclopedia_data	libD;

	/// <summary>
	/// Last tab number passed to OnPressBtn, kept across instances; 0 means no tab has been chosen,
	/// and Update then skips reopening.
	/// </summary>
	[NonSerialized] static public int			select_unit_type;


	// ----------------------------------------------------------------
	// -- Awake -------------------------------------------------------
	// ----------------------------------------------------------------
	public void Awake()
	{
		// Looks the YuGUI component up by type name on the same object; switchDisp and
		// destroyChildren below go through it.
		yu				= (YuGUI)( transform.GetComponent( "YuGUI" ) );			// yugui用スクリプト
	}


	// ----------------------------------------------------------------
	// -- Start -------------------------------------------------------
	// ----------------------------------------------------------------
	public void Start()
	{
		MenuPage _mp = MenuPage.instance;
		_mp.setTitleHide();
	}

	// ----------------------------------------------------------------
	// -- Update ------------------------------------------------------
	// ----------------------------------------------------------------
	public void Update()
	{
		// The flag is set at once, so this block runs on the first Update only, after Start has
		// hidden the menu title.
		if ( !isFirstStart )
		{
			isFirstStart	= true;

			// The object cast makes this a plain reference check; for example, a stored type of 2
			// with data present calls OnPressBtn("2") to restore that tab.
			if ( (object)LibraryUnit.libD != null && select_unit_type != 0 )
				OnPressBtn( "" + select_unit_type );
		}
	}

	// ----------------------------------------------------------------
	// -- OnMenuClose -------------------------------------------------
	// ----------------------------------------------------------------
	public void OnMenuClose() { }

	// ----------------------------------------------------------------
	// -- DidReceiveResponse ------------------------------------------
	// ----------------------------------------------------------------
	public void DidReceiveResponse( BinaryLoader.encyclopedia_data data )
	{
		LibraryUnit.libD		= data;

		// The enum is turned into a number string because OnPressBtn takes the same string form
		// that the buttons send.
		OnPressBtn( "" + System.Convert.ToInt32( ACT_LIB_UNIT.CHAR ) );
	}


	// ----------------------------------------------------------------
	// -- OnPressBtn --------------------------------------------------
	// ----------------------------------------------------------------
	public void OnPressBtn( string act_type )
	{
		// A non-numeric string throws here; a number that matches no tab is still stored but
		// changes nothing, because none of the switches has a default case.
		int type			= int.Parse( act_type );
		LibraryUnit.select_unit_type = type;

		// Buttons
		switchButtons( type );
		// The panel is switched before the list is refilled; the fill step needs libD to be set.
		switchTab( type );
		switchFill( type );
	}

	// ----------------------------------------------------------------
	// -- setContentsFirstPosition ------------------------------------
	// ----------------------------------------------------------------
	private void setContentsFirstPosition()
	{
	}


	// ----------------------------------------------------------------
	// -- タブ切り替え ------------------------------------------------
	// ----------------------------------------------------------------
	private void switchTab( int type )
	{
		// Exactly one of the three content panels stays visible for a known tab.
		switch( type )
		{
			case (int)ACT_LIB_UNIT.CHAR :
				yu.switchDisp(lst_content_c, true);
				yu.switchDisp(lst_content_w, false);
				yu.switchDisp(lst_content_p, false);
				break;

			case (int)ACT_LIB_UNIT.WEAPON :
				yu.switchDisp(lst_content_c, false);
				yu.switchDisp(lst_content_w, true);
				yu.switchDisp(lst_content_p, false);
				break;

			case (int)ACT_LIB_UNIT.SPIRIT :
				yu.switchDisp(lst_content_c, false);
				yu.switchDisp(lst_content_w, false);
				yu.switchDisp(lst_content_p, true);
				break;
		}
	}


	// ----------------------------------------------------------------
	// -- ボタンの切り替え --------------------------------------------
	// ----------------------------------------------------------------
	private void switchButtons( int type )
	{
		// The current tab's button is disabled and hidden while the other two are enabled and
		// shown, so the open tab can't be pressed again.
		switch( type )
		{
			case (int)ACT_LIB_UNIT.CHAR :
				btn_char.SetAvailable(		false	);
				btn_weapon.SetAvailable(	true	);
				btn_pet.SetAvailable(		true	);

				btn_char.gameObject.SetActive(		false	);
				btn_weapon.gameObject.SetActive(	true	);
				btn_pet.gameObject.SetActive(		true	);
				break;

			case (int)ACT_LIB_UNIT.WEAPON :
				btn_char.SetAvailable(		true	);
				btn_weapon.SetAvailable(	false	);
				btn_pet.SetAvailable(		true	);

				btn_char.gameObject.SetActive(		true	);
				btn_weapon.gameObject.SetActive(	false	);
				btn_pet.gameObject.SetActive(		true	);
				break;

			case (int)ACT_LIB_UNIT.SPIRIT :
				btn_char.SetAvailable(		true	);
				btn_weapon.SetAvailable(	true	);
				btn_pet.SetAvailable(		false	);

				btn_char.gameObject.SetActive(		true	);
				btn_weapon.gameObject.SetActive(	true	);
				btn_pet.gameObject.SetActive(		false	);
				break;
		}
	}

	// ----------------------------------------------------------------
	// -- リストのフィル処理 ------------------------------------------
	// ----------------------------------------------------------------
	private void switchFill( int type )
	{
		// Each tab pairs its own table with one array of libD: characters, weapons or spirits.
		switch( type )
		{
			case (int)ACT_LIB_UNIT.CHAR :
				RefillWithData(lst_table_c,libD.characters);
				break;
			
			case (int)ACT_LIB_UNIT.WEAPON :
				RefillWithData(lst_table_w,libD.weapons);
				break;
			
			case (int)ACT_LIB_UNIT.SPIRIT :
				RefillWithData(lst_table_p,libD.spirits);
				break;
		}
	}

	private void RefillWithData( UITable lst_table, Int16[] lst_data ) {
		// The row template is the child named "List" under the table itself.
		Transform lst_content	= (Transform)lst_table.transform.FindChild("List").GetComponent("Transform");
		yu.destroyChildren(lst_table);
		createChildren( lst_table, lst_content, lst_data );
	}


	// ----------------------------------------------------------------
	// -- リスト生成 --------------------------------------------------
	// ----------------------------------------------------------------
	private void createChildren( UITable tbl, Transform tmp, Int16[] arr ) {
		// One row is made per array entry; an empty array leaves the table empty before
		// Reposition.
		int i			= arr.Length;
		
		for (int cnt = 0; cnt < i; cnt++) {
			// Listを作りInstantiateする
			Transform obj	= (Transform)Instantiate(tmp);
			obj.parent		=	tbl.transform;
			obj.localScale	= Vector3.one;
			Vector3 pos		= obj.localPosition;
			// Pushes each row to z -0.1, slightly in front of its parent.
			pos.z			= -.1f;
			obj.localPosition	= pos;
			obj.gameObject.SetActive(true);
			// Zero-padded names keep name order equal to index order; index 7 gives "007List", and
			// this holds up to 999.
			obj.name		= cnt.ToString("D3") + "List";
			// 生成したListにデータフィル処理
			obj.SendMessage( "setTypeParent", (int)ACT_LIST_U.UNIT_LIST );// 呼び出し元情報を教え其の後の動作を変更出来る様に
			obj.SendMessage( "FillData", arr[cnt] );
		}

		// Lays out the newly added rows once all of them exist.
		tbl.Reposition( );
	}
}
