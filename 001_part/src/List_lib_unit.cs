/*
 * Unit icon row shared by several lists; parentType, set through setTypeParent, decides what a
 * press does. FillData first resets to a covered state. For a non-negative index it reads that
 * unit from NetManager's db.units() and shows level, icon, frame, type and attribute sprites, a
 * selection marker and an exp gauge; a negative index shows an empty slot. A select press branches
 * on parentType to unit-list navigation, deck selection, level-up selection, the detail page or
 * MenuPage.Back. Selections live in static fields of List_unit, LevelupList and EquipMenu.
 */
using UnityEngine;
using System;

[Serializable]
public class List_lib_unit : MonoBehaviour
{
	public Transform	activeTrans;					// 持っているユニット
	public Transform	detailPanel;					// 持っていないキャラ

	// ----------------------------------------------
	// -- LEVEL ---------------------------------------
	public UILabel		lblLevel;						// レベル表示

	// ----------------------------------------------
	// -- CONTENT -------------------------------------
	public UISprite		coverImg;						// icon image
	public UISprite		image;
	public UISprite		img_frame;						// フレーム(カードと武器で異なります)
	
	public GenericButton	btn_select;						// icon image
	public UISprite		type;							// type: カードの場合は下に表示
	public UISprite		attribute;						// attribute: カードの場合は上に表示
	public UISprite		selectedImg;					// selecte image
	/// <summary>
	/// Set only by setWeaponAnotherType and never cleared by defaultSet, so it survives ReFillData;
	/// while true the row is greyed and deck selection presses do nothing.
	/// </summary>
	private				bool				equipDisableFlg;									// 装備可能か？
	
	public				int					weaponType;										// 親がデッキをディスプレイしている場合はweaponTypeを保存
	public				int		selected_unit_id;					// 選択済みのユニットID

	// ----------------------------------------------
	// -- PROGRESS BER --------------------------------
	// リバイバル / リビルドページ
	public UISprite		expGauge;						// progress image, 経験値バー

	// ----------------------------------------------
	public int			parentType;
	private int			level;
	public BinaryLoader.db_units_struct1 unitData;
	/// <summary>
	/// Index into db.units(); ReFillData reuses it.
	/// </summary>
	public int			unitSeq;
	public int			unitType;
	public int			unitId;
	private				YuGUI		yu;

	// ----------------------------------------------
	// -- AWAKE ---------------------------------------
	public void Awake()
	{
		yu				= (YuGUI)transform.GetComponent( "YuGUI" );				// yugui用スクリプト
	}

	// ----------------------------------------------
	// -- データでフィル -------------------------------
	public void FillData( int	seq )
	{
		// Resets first so markers from an earlier fill don't carry over.
		defaultSet();	// 初期化
		

		// A negative index means an empty slot; noHave also sets unitId to -1.
		if ( seq < 0 ) {
			// フレンドスロットの処理
			image.gameObject.SetActive(false);
			noHave();
		} else {
			if ( coverImg != null ) coverImg.gameObject.SetActive(false);
			if ( image != null ) image.gameObject.SetActive(true);
			if ( detailPanel != null ) detailPanel.gameObject.SetActive(true);
			
			unitData				= NetManager.Instance.db.units()[ seq ];				// データ取得
			unitSeq					= seq;
			unitType				= unitData.type;										// タイプ
			unitId					= unitData.id;											// 固有ID取得
			level					= unitData.level;										// レベル表示
			// For example, level 12 with a max of 50 shows "Lv12/50".
			lblLevel.text			= "Lv" + unitData.level + "/" + unitData.level_max;
			weaponType				= unitData.weapon_type;									// 武器タイプ
			image.spriteName		= "" + unitData.unit_id;
			
			if ( img_frame != null ) img_frame.spriteName = yu.getImageNamge_UnitListWaku( unitData.type );

			// Only characters and weapons show a weapon-type icon.
			if ( unitType == (int)ACT_KIND.CHAR || unitType == (int)ACT_KIND.WEAPON )
			{
				type.gameObject.SetActive( true );
				type.spriteName			= yu.getWeaponTypeImageNamge( unitData.weapon_type );						// 使用武器のタイプ
			}
			else		type.gameObject.SetActive( false );



			// Only weapons and partners show an attribute icon; other kinds keep the hidden state
			// from defaultSet.
			if ( unitType == (int)ACT_KIND.WEAPON || unitType == (int)ACT_KIND.PARTNER)
				if ( attribute != null )
				{
					attribute.gameObject.SetActive( true );
					attribute.spriteName	= yu.getPrtAttributeIconImage( unitData.attribute );						// カードの属性表示
				}
			
			
			
			// The marker shows when this unit matches the static selection of the list that owns
			// the row.
			if ( parentType == (int)ACT_LIST_U.SELECT_DECK && List_unit.selected_unit_id == unitId )
				selectedImg.gameObject.SetActive( true );
			
			
			if ( parentType == (int)ACT_LIST_U.LEVELUP && LevelupList.selected_unit_id == unitId )
				selectedImg.gameObject.SetActive( true );

			
			if ( expGauge != null )
				expGauge.fillAmount		= unitData.exp * 1f / ( unitData.target * 1f );						// プログレスゲージ表示
			
			// Greying comes last, so it overrides the button state set above.
			if ( equipDisableFlg ) disp_disable_unit();
		}
	}
	

	// ----------------------------------------------
	// -- データでリフィル ----------------------------
	public void ReFillData()	{ FillData( unitSeq ); }
	
	// ----------------------------------------------
	// -- 選択など各種機能の無効化 --------------------
	public void defaultSet()
	{
		// Each part is null-checked because some row prefabs lack it.
		if ( coverImg != null ) coverImg.gameObject.SetActive(true);
		if ( detailPanel != null ) detailPanel.gameObject.SetActive(false);
		if ( selectedImg != null ) selectedImg.gameObject.SetActive(false);
		if ( attribute != null ) attribute.gameObject.SetActive(false);
	}

	public void noHave()
	{
		coverImg.gameObject.SetActive(true);
		detailPanel.gameObject.SetActive(false);
		selectedImg.gameObject.SetActive(false);
		attribute.gameObject.SetActive(false);
		// -1 stands for no unit in this slot.
		unitId		= -1;
	}
	
	public void setWeaponAnotherType()								{ equipDisableFlg = true; }
	/// <summary>
	/// A non-negative FillData overwrites this with the type from the unit data.
	/// </summary>
	public void setUnitType( int ty )								{ unitType		= ty; }

	// ----------------------------------------------
	// -- ボタン押下時の処理 ------------------------
	// ----------------------------------------------
	public void OnPressBtn( string act_type )
	{
		int _act_type		= int.Parse( act_type );

		switch( _act_type )
		{
			case (int)ACT_LINK_UNIT.SELECT :
				switch( parentType )
				{
					// A press moves to the unit list if EquipMenu already has a character chosen
					// or this row is a character; otherwise it shows an alert.
					case (int)ACT_LIST_U.SELECT_DECK_BLI :
						if ( EquipMenu.ck_charaSelected() )
							mov_select_unit();
						else if ( unitType == (int)ACT_KIND.CHAR )
							mov_select_unit();
						else disp_alert_selectChara();
						break;

					case (int)ACT_LIST_U.SELECT_DECK :
		
						// A disabled row ignores deck selection entirely, including the tutorial
						// trigger.
						if ( !equipDisableFlg ) {																				// 無効化する武器
							// Choosing a character whose weapon type differs from EquipMenu's
							// current one raises changeWeaponTypeFlg.
							if ( unitType == (int)ACT_KIND.CHAR && weaponType != EquipMenu.select_wepon_type )
								EquipMenu.changeWeaponTypeFlg	= true;

							if ( unitType == (int)ACT_KIND.CHAR )
								EquipMenu.change_weapon_type	= weaponType;
					
							if ( unitType != (int)ACT_KIND.WEAPON || !equipDisableFlg )	List_unit.setSelectedId( unitId, unitSeq );
								
							// The tutorial is told only after the selection is stored.
							TutorialManager.Trigger( TUTO_TRIGGER.UNIT_SELECTED ); //04-1
						}
						break;


					case (int)ACT_LIST_U.UNIT_LIST :
						showDetail();
						break;

					case (int)ACT_LIST_U.LEVELUP :
						LevelupList.setSelectedId( unitId, unitSeq );
						break;
					
					case (int)ACT_LIST_U.BIRTHDAY_BLI :
						showDetail();
						break;

					// Any other parent type just goes back one page.
					default :
						MenuPage.Back();
						break;
				}
				break;

			case (int)ACT_LINK_UNIT.DETAIL :
				// The object cast makes this a plain reference check, so the detail page opens
				// only once unit data has been loaded.
				if ( (object)unitData != null )
					showDetail();
				else
					Debug.Log( "-- uniData == null !" );

				break;
		}
	}
	
	
	/// <summary>
	/// These wrappers turn the action enum into the string that OnPressBtn parses.
	/// </summary>
	public void OnPressForSelect()				{ OnPressBtn( "" + (int)ACT_LINK_UNIT.SELECT ); }
	public void OnPressForDetail()				{ OnPressBtn( "" + (int)ACT_LINK_UNIT.DETAIL ); }
	public void setTypeParent( int ty ) { parentType = ty; }

	public void switchSelectedImg( bool b )	{ yu.switchDisp( selectedImg, b ); }
	private void showDetail() {
		DetailUnit.setDetail( unitData );
		var _mm		= MenuPage.Instantiate( MENUPAGE_TYPE.DETAIL_UNIT );
	}
	
	// ----------------------------------------------
	// -- ユニットリストにジャンプ --------------------
	private void disp_alert_selectChara()
	{
		ModalManager.Instance.GenericPopupOneButton( "", "キャラを先に選択してください。", TEXT.OK, BUTTON_ACTION.NONE );
	}
	
	private void mov_select_unit()
	{
		// The chained assignment gives both static selections the same unit id.
		EquipMenu.selected_unit_id				= List_unit.selected_unit_id		= unitId;
		List_unit.setTypeState( unitType );
		List_unit.setSelectedId( unitId, unitSeq );
		// All selection state is set before the unit list page is created.
		var _mm		= MenuPage.Instantiate( MENUPAGE_TYPE.LIST_UNIT );
	}

	private void disp_disable_unit()		{
		btn_select.SetAvailable( false );
		float _a				= 0.5f;
		// The child "1_img" of the select button is faded to half alpha; Color is a struct, so the
		// changed copy is written back on the next line.
		Color c				= ( btn_select.transform.FindChild("1_img").GetComponent("UISprite") as UISprite ).color;
		
		c.a					= _a;
		( btn_select.transform.FindChild("1_img").GetComponent("UISprite") as UISprite ).color	= c;
	} 
}
