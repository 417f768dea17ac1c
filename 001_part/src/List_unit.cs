/*
 * Shows a list of units of one type and compares the current equipment's HP, attack and heal
 * totals with the totals after the selected unit replaces one slot. Start caches the unit table,
 * reads the equipped units' stats from EquipMenu's ids, loads the selected unit, writes the stat
 * labels and builds the list from a template. The static setSelectedId only raises updatedFlg, and
 * the next Update reloads the selection, rewrites the labels and rebuilds the list. A later frame
 * then enables the OK button. Pressing OK hands the type and id back to EquipMenu. Fill lists only
 * units whose type equals the static selected_unit_type, so that value has to be set before Start.
 */
using System;
using UnityEngine;

[Serializable]
public class List_unit : MonoBehaviour {
	public UILabel lbl_bf_hp;
	public UILabel lbl_bf_at;
	public UILabel lbl_bf_hl;
	public UILabel lbl_af_hp;
	public UILabel lbl_af_at;
	public UILabel lbl_af_hl;

	public UISprite img_attrb;
	public UISprite img_weaponType;


	public UILabel lbl_skl;
	public UISprite img_skl_bg;

	public UILabel lbl_explain_longP;
	public GenericButton btn_skl_explain;

	public Transform lst_selected;
	public UILabel lbl_select_ok;
	public GenericButton btn_select_ok;
	public UISprite img_select_ok;
	public UITable lst_table;
	public Transform template;

	/// <summary>
	/// Shared across instances. In calcSummaryAfter, 1 replaces the character slot, 2 the weapon
	/// slot and 3 the pet slot. setTypeState accepts only 1 to 5, and the default 0 matches only
	/// units whose type is 0.
	/// </summary>
	[NonSerialized]public static int selected_unit_type = 0;
	/// <summary>
	/// -1 means nothing is selected. loadSelectedStatus then hides the detail widgets, and
	/// OnPressBtn does not return a unit.
	/// </summary>
	[NonSerialized]public static int selected_unit_id;
	/// <summary>
	/// An index into the unit array rather than an id. It is passed to lst_selected's FillData and
	/// used by OnPressDetailSkill, which skips negative values.
	/// </summary>
	[NonSerialized]public static int selected_unit_seq;


	private BinaryLoader.db_units_struct1 selected_uD;
	private int selected_hp;
	private int selected_at;
	private int selected_hl;
	private string selected_sk;

	private string attribute_ty;
	private string selected_ty;

	/// <summary>
	/// These hold the stats of the unit equipped in each slot. They are zero when that slot's id in
	/// EquipMenu is -1, so an empty slot adds nothing to any sum.
	/// </summary>
	private int eq_Char_hp;
	private int eq_Char_at;
	private int eq_Char_hl;
	private int eq_Weap_hp;
	private int eq_Weap_at;
	private int eq_Weap_hl;
	private int eq_pet__hp;
	private int eq_pet__at;
	private int eq_pet__hl;

	/// <summary>
	/// Set by UpdateAfterStatusDisp and consumed by Update. Because of the else-if, the OK button
	/// is enabled no sooner than the frame after the refresh.
	/// </summary>
	private bool btnOkAvailableFlg = false;

	private BinaryLoader.db_units_struct1[] unitsD;

	private YuGUI yu;

	[NonSerialized]public static bool updatedFlg = false;


	/// <summary>
	/// Nothing is redrawn here; Update sees the flag on the next frame and calls
	/// UpdateAfterStatusDisp.
	/// </summary>
	public static void setSelectedId(int uId, int uSeq){
		selected_unit_id=uId;
		selected_unit_seq=uSeq;
		updatedFlg=true;
	}

	/// <summary>
	/// An out-of-range value is logged and ignored, so the previous type stays in effect.
	/// </summary>
	public static void setTypeState(int ty){
		if(ty>=1&&ty<=5){
			selected_unit_type = ty;
		}else{Debug.Log(" = err setTypeState over =");}

	}


	public virtual void Awake() {
		// Awake runs before Start, and almost every display step goes through yu.
		yu = (YuGUI)transform.GetComponent("YuGUI");
	}

	public virtual void Start () {
		unitsD = Singleton<NetManager>.Instance.db._units.units;

		updatedFlg=false;
		// The string "0" is parsed back in OnPressBtn, where case 0 is the only action handled.
		btn_select_ok.customMessage = string.Empty+0;

		yu.switchDisp(img_select_ok,false);

		selected_ty = "text-chara-change";
		attribute_ty = "attribute-icon-1";


		// Hidden first; loadEquipStatus shows it again when a weapon is equipped.
		img_attrb.gameObject.SetActive(false);

		btnOkAvailableFlg = false;

		// Equipment stats have to be loaded before the selected unit's, because displayAfter sums
		// both sets of fields.
		loadEquipStatus();
		loadSelectedStatus();
		displayBefore();
		displayAfter();

		Fill();

		if(TutorialManager.activated) yu.switchDisp(lbl_explain_longP, false);

		TutorialManager.Trigger(TUTO_TRIGGER.UNIT_LIST);
	}
	
	public virtual void Update () {
		if(updatedFlg){
			updatedFlg=false;
			UpdateAfterStatusDisp();
		}else if(btnOkAvailableFlg){
			btnOkAvailableFlg = false;
			switch_btnOkAvailable(true);
		}
	}

	public virtual void Fill() {
		int max_count = unitsD.Length;

		for(int i = 0; i<max_count; i++) {
			BinaryLoader.db_units_struct1 unitData = Singleton<NetManager>.Instance.db._units.units[i];

			// Only units of the current type get a list item. For example, with type 2 and an
			// index i of 7 whose weapon_type differs from EquipMenu.select_wepon_type, the item is
			// named "1_07_List" and gets setWeaponAnotherType.
			if(selected_unit_type == unitData.type){
				string typeSt = "0";

				Transform item = (Transform)Instantiate(template);

				if(selected_unit_type == unitData.weapon_type){
					typeSt = "1";
				}

				item.parent = lst_table.transform;
				item.localScale = Vector3.one;
				Vector3 _pos = item.localPosition;
				float _val = -0.1f;
				_pos.z = _val;
				item.localPosition = _pos;

				item.gameObject.SetActive(true);
				item.name = typeSt+ i+"_List";

				// The SendMessage calls reach components on the cloned item. FillData receives the
				// array index i, not the unit id.
				item.SendMessage("setTypeParent",2);

				if(selected_unit_type==2 && EquipMenu.select_wepon_type!=unitData.weapon_type){
					item.name = "1_"+item.name;
					item.SendMessage("setWeaponAnotherType");
				}else{
					item.name = "0_"+item.name;
				}
				item.SendMessage("FillData",i);
				
			}
		}

		// Lays out the newly parented items in the table.
		lst_table.Reposition();


	}


	/// <summary>
	/// Only active children are destroyed, so inactive ones are kept. DestroyImmediate removes the
	/// old items at once rather than at the end of the frame, before Fill repositions the table.
	/// </summary>
	public virtual void ReFill() {
		foreach(Transform child in lst_table.children) {
			if(child.gameObject.activeSelf) {
				GameObject.DestroyImmediate(child.gameObject);
			}
		}
		
		Fill();
	}

	/// <summary>
	/// Reloads the selected unit, recomputes the after values and rebuilds the list. The OK button
	/// is then enabled on a later Update, but only when an id is set.
	/// </summary>
	public virtual void UpdateAfterStatusDisp(){
		loadSelectedStatus();
		displayAfter();
		ReFill();

		if(selected_unit_id >-1){
			btnOkAvailableFlg=true;
		}

	}



	/// <summary>
	/// A linear search by id over the unit table. If no entry matches, it returns a placeholder
	/// with id -1 and zero stats rather than the last entry scanned.
	/// </summary>
	private BinaryLoader.db_units_struct1 loadUnitData(int uId){
		BinaryLoader.db_units_struct1 uData = new BinaryLoader.db_units_struct1();
		int max_count = unitsD.Length;

		bool getUnitFlg = false;

		for(int i = 0; i<max_count; i++) {
			uData = Singleton<NetManager>.Instance.db._units.units[i];

			if(uId==uData.id){
				getUnitFlg=true;
				break;
			}
		}

		if(!getUnitFlg){
			uData = getEmptyUnit_struct();
		}

		return uData;
	}


	/// <summary>
	/// The zero stats keep the sums unchanged. The type is copied from selected_unit_type.
	/// </summary>
	private BinaryLoader.db_units_struct1 getEmptyUnit_struct(){

		BinaryLoader.db_units_struct1 eUt = new BinaryLoader.db_units_struct1(){ 
			id = -1,
			unit_id = 0,
			type = (byte)selected_unit_type,
			skill_id = 0,
			hp = 0,
			attack = 0,
			heal = 0,
			name = string.Empty
		};

		return eUt;

	}






	/// <summary>
	/// Reads each equipped slot by id from EquipMenu and zeroes the slot's stats when the id is -1.
	/// Only the weapon slot drives the attribute icon.
	/// </summary>
	private void loadEquipStatus(){
		BinaryLoader.db_units_struct1 char_uD=new BinaryLoader.db_units_struct1();
		BinaryLoader.db_units_struct1 wepon_uD=new BinaryLoader.db_units_struct1();
		BinaryLoader.db_units_struct1 pet__uD=new BinaryLoader.db_units_struct1();

		if(EquipMenu.select_id_char != -1){
			char_uD=loadUnitData(EquipMenu.select_id_char);
			eq_Char_hp = char_uD.hp;
			eq_Char_at = char_uD.attack;
			eq_Char_hl = char_uD.heal;
		}else{
			eq_Char_hp = 0;
			eq_Char_at = 0;
			eq_Char_hl = 0;
		}

		if(EquipMenu.select_id_wepon != -1){
			wepon_uD=loadUnitData(EquipMenu.select_id_wepon);
			eq_Weap_hp = wepon_uD.hp;
			eq_Weap_at = wepon_uD.attack;
			eq_Weap_hl = wepon_uD.heal;
			img_attrb.gameObject.SetActive(true);
			img_attrb.spriteName = yu.getPrtAttributeIconImage(wepon_uD.attribute);

		}else{
			eq_Weap_hp = 0;
			eq_Weap_at = 0;
			eq_Weap_hl = 0;
			img_attrb.gameObject.SetActive(false);
		}

		if(EquipMenu.select_id_pet != -1){
			pet__uD=loadUnitData(EquipMenu.select_id_pet);
			eq_pet__hp = pet__uD.hp;
			eq_pet__at = pet__uD.attack;
			eq_pet__hl = pet__uD.heal;
		}else{
			eq_pet__hp = 0;
			eq_pet__at = 0;
			eq_pet__hl = 0;
		}
	}


	/// <summary>
	/// For a type 2 unit with a skill, each "$" in the description becomes the formatted value base
	/// + skill_level * levelModifier, and skill_id is 1-based into skillList. For example, base 10,
	/// level 3 and modifier 2 give 16.
	/// </summary>
	private void loadSelectedStatus(){
		
		if(selected_unit_id != -1){
			
			selected_uD=loadUnitData(selected_unit_id);

			selected_hp = selected_uD.hp;
			selected_at = selected_uD.attack;
			selected_hl = selected_uD.heal;
						
			if(selected_uD.type==2 && selected_uD.skill_id>0){
				float effValue = Singleton<Manager>.Instance.skillData.skillList[selected_uD.skill_id-1].effects[0].param.GetValue();
				effValue += selected_uD.skill_level * Singleton<Manager>.Instance.skillData.skillList[selected_uD.skill_id-1].levelModifier;
				selected_sk = selected_uD.description.Replace ("$", SkillParameterDescriptor.GetDisplay(effValue,Singleton<Manager>.Instance.skillData.skillList[selected_uD.skill_id-1].effects[0].param.type));
			}else{
				selected_sk = selected_uD.description;
			}
			
			lbl_skl.text = selected_sk;

			yu.switchDisp(img_skl_bg,true);
			img_skl_bg.spriteName = yu.getImageName_skillExplain_listUnit(selected_uD.type);


			// The weapon-type icon shows for types 1 and 2; the attribute icon shows for types 2
			// and 3.
			if(selected_uD.type==1 || selected_uD.type==2){
				yu.switchDisp(img_weaponType,true);
				img_weaponType.spriteName = yu.getWeaponTypeImageNamge_l(selected_uD.weapon_type);
			}else{
				yu.switchDisp(img_weaponType,false);
			}

			if(selected_uD.type==2 || selected_uD.type==3){
				yu.switchDisp(img_attrb,true);
				img_attrb.spriteName = yu.getPrtAttributeIconImage(selected_uD.attribute);
			}else{
				yu.switchDisp(img_attrb,false);
			}


			yu.switchDisp(btn_skl_explain, true);

			MenuPage.instance.showtitleAndSet(selected_uD.name);

			//ここで選択した人物を表示してる
			lst_selected.SendMessage("FillData",selected_unit_seq);



		}else{

			yu.switchDisp(img_attrb,false);
			yu.switchDisp(img_weaponType,false);
			yu.switchDisp(btn_skl_explain, false);
			yu.switchDisp(img_skl_bg,false);
		}
	}



	/// <summary>
	/// typ 1 is HP, 2 is attack and 4 is heal; any other code gives 0. For example, character HP
	/// 100, weapon 20 and pet 5 sum to 125.
	/// </summary>
	private int calcSummaryBefore(int typ){
		int total_val=0;

		switch(typ){
		case 1:
			total_val=eq_Char_hp+eq_Weap_hp+eq_pet__hp;
			break;
		case 2:
			total_val=eq_Char_at+eq_Weap_at+eq_pet__at;
			break;
		case 4:
			total_val=eq_Char_hl+eq_Weap_hl+eq_pet__hl;
			break;
		}
		return total_val;
	}

	/// <summary>
	/// The slot chosen by selected_unit_type takes the selected unit's stat in place of the
	/// equipped one. For example, with type 2, character HP 100, selected HP 35 and pet 5, the
	/// total is 140. Against a before total of 125, that is a diff of +15.
	/// </summary>
	private int calcSummaryAfter(int typ){
		int total_val=0;
		switch(selected_unit_type){
		case 1:
			switch(typ){
			case 1:
				total_val=selected_hp+eq_Weap_hp+eq_pet__hp;
				break;
			case 2:
				total_val=selected_at+eq_Weap_at+eq_pet__at;
				break;
			case 4:
				total_val=selected_hl+eq_Weap_hl+eq_pet__hl;
				break;
			}
			break;
		case 2:
			switch(typ){
			case 1:
				total_val=eq_Char_hp+selected_hp+eq_pet__hp;
				break;
			case 2:
				total_val=eq_Char_at+selected_at+eq_pet__at;
				break;
			case 4:
				total_val=eq_Char_hl+selected_hl+eq_pet__hl;
				break;
			}
			break;
		case 3:
			switch(typ){
			case 1:
				total_val=eq_Char_hp+eq_Weap_hp+selected_hp;
				break;
			case 2:
				total_val=eq_Char_at+eq_Weap_at+selected_at;
				break;
			case 4:
				total_val=eq_Char_hl+eq_Weap_hl+selected_hl;
				break;
			}
			break;
		}

		return total_val;
	}


	private int calcDiff(int type){
		int diff_val=0;
		diff_val = calcSummaryAfter(type) - calcSummaryBefore(type);
		return diff_val;

	}


	private void displayBefore(){
		lbl_bf_hp.text = string.Empty+Convert.ToInt32(calcSummaryBefore(1));
		lbl_bf_at.text = string.Empty+Convert.ToInt32(calcSummaryBefore(2));
		lbl_bf_hl.text = string.Empty+Convert.ToInt32(calcSummaryBefore(4));
	}


	/// <summary>
	/// Writes the three diffs and then replaces the bf label texts with the after totals.
	/// </summary>
	private void displayAfter(){
		writeLblDiff(calcDiff(1),lbl_af_hp);
		writeLblDiff(calcDiff(2),lbl_af_at);
		writeLblDiff(calcDiff(4),lbl_af_hl);
		writeLblNow(calcSummaryAfter(1),lbl_bf_hp);
		writeLblNow(calcSummaryAfter(2),lbl_bf_at);
		writeLblNow(calcSummaryAfter(4),lbl_bf_hl);
	}




	/// <summary>
	/// A zero diff clears the label. A positive diff is tinted [66ccff] with a plus sign, and a
	/// negative one [FF0066]. For example, 15 gives "[66ccff](+ 15)[66ccff]" and -8 gives
	/// "[FF0066]( -8)[FF0066]".
	/// </summary>
	private void writeLblDiff(int val, UILabel lbl){
		string plusTag = string.Empty;
		string colorCd = "[000000]";

		if(val==0){
			lbl.text=string.Empty;
		}else{
			if(0<val){
				plusTag="+";
				colorCd="[66ccff]";
			}else{
				plusTag=string.Empty;
				colorCd="[FF0066]";
			}

			lbl.text = colorCd+"("+plusTag+" "+Convert.ToInt32(val)+")"+colorCd;
		}

	}

	private void writeLblNow(int val, UILabel lbl){
		lbl.text = string.Empty+val;
	}


	/// <summary>
	/// Enabling the button and showing its image and label are kept together.
	/// </summary>
	private void switch_btnOkAvailable(bool b){
		btn_select_ok.SetAvailable(b);
		yu.switchDisp(img_select_ok,b);
		yu.switchDisp(lbl_select_ok, b);
	}

	/// <summary>
	/// act_type is the customMessage set in Start. With no selection, it only runs
	/// BUTTON_ACTION.NONE. Otherwise it flags a transition, stores the type and id in EquipMenu and
	/// goes back to the equip screen.
	/// </summary>
	public virtual void OnPressBtn(string act_type) {
		switch(UnityScript.Lang.UnityBuiltins.parseInt(act_type)) {
			case 0:
			if(selected_unit_id==-1){
				Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.NONE);
			}else{
				Singleton<HudManager>.Instance.transition = true;
				EquipMenu.setSelectedUnit(selected_unit_type,selected_unit_id);
				Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.LIB_BACK_EQUIP);
			}
			break;
		}
	}

	/// <summary>
	/// Indexes db.units() by selected_unit_seq, not by the id.
	/// </summary>
	public virtual void OnPressDetailSkill(){
		Debug.Log(" * OnPressDetailSkill _cahr:"+selected_unit_seq);
		if(0 <= selected_unit_seq){
			BinaryLoader.db_units_struct1 selectedCharacter = Singleton<NetManager>.Instance.db.units()[selected_unit_seq];
			N_Skill_explain.Call_SkillExplain_window(selectedCharacter);
		}
	}
	
}
