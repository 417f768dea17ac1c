/*
 * Fills one equip set panel from the set at a given index: stat labels, a numbered title, three
 * detail children driven by SendMessage, the attribute and weapon type icons, and skill texts for
 * the character, weapon and pet. Unit ids below zero mark an empty slot and blank or hide the
 * matching parts. The chosen character id is kept so OnPressDetailSkill can open its skill
 * explanation.
 */
using UnityEngine;

[System.Serializable]
public class EquipSetView : MonoBehaviour {
	public UILabel title;
	
	public UILabel lbl_hp;
	public UILabel lbl_at;
	public UILabel lbl_hl;
	public UILabel lbl_skl_cha;
	public UILabel lbl_skl_wep;
	public UILabel lbl_skl_pet;

	public UILabel lbl_hp_add;
	public UILabel lbl_at_add;
	public UILabel lbl_hl_add;

	public UISprite img_attribute;
	public UISprite img_weaponType;

	public Transform charDetail;
	public Transform weponDetail;
	public Transform petDetail;
	public GenericButton charSkillD;

	private BinaryLoader.db_units_struct0 mSet;		//Set
	private BinaryLoader.db_units_struct1 mUnit_chara;//Chara
	private BinaryLoader.db_units_struct1 mUnit_wepon;//Wepon
	private BinaryLoader.db_units_struct1 mUnit_pet;	//Pet
	private int charId;
	private int weponId;
	private int petId;

	/// <summary>
	/// Supplies the sprite names for the attribute and weapon type icons.
	/// </summary>
	private YuGUI yu;

	public void Awake(){
		yu = this.transform.GetComponent<YuGUI>();
	}

	public void FillData(int seq){
		int len = Singleton<NetManager>.Instance.db._units.sets.Length;
		// Only seq values below the set count are filled.
		if(seq < len){

		mSet = Singleton<NetManager>.Instance.db.sets()[seq];
		charId	= mSet.chara_unit_id;	// Charaid
		weponId = mSet.weapon_unit_id;	// weponId
		petId	= mSet.spirit_unit_id;	// petId
		if(0 < mSet.chara_unit_id)  mUnit_chara = Singleton<NetManager>.Instance.db.units()[ mSet.chara_unit_id ];
		if(0 <= mSet.weapon_unit_id) mUnit_wepon = Singleton<NetManager>.Instance.db.units()[ mSet.weapon_unit_id ];
		if(0 < mSet.spirit_unit_id) mUnit_pet	= Singleton<NetManager>.Instance.db.units()[mSet.spirit_unit_id ];

		// Titles are 1-based: seq 0 gets text 56 followed by "1".
		title.text = Text.Get( 56 ) + "" + (seq+1);
		
		// Local z pos adjust
		float adjust = -0.55f;
		Vector3 v3 = title.transform.localPosition;
		v3.z = adjust;
		title.transform.localPosition = v3;
		
		// 合体パラメータ表示
		lbl_hp.text = ""+ mSet.hp;
		lbl_at.text = ""+ mSet.attack;
		lbl_hl.text = ""+ mSet.heal;
		
		// 合体ボーナス分
		int bonus_hp=0;
		int bonus_at=0;
		int bonus_hl=0;
		
		// The bonus labels show "(+n)" only for a positive bonus and are blank otherwise.
		if(0 < bonus_hp) lbl_hp_add.text = "(+"+ bonus_hp +")"; else lbl_hp_add.text = "";
		if(0 < bonus_at) lbl_at_add.text = "(+"+ bonus_at +")"; else lbl_at_add.text = "";
		if(0 < bonus_hl) lbl_hl_add.text = "(+"+ bonus_hl +")"; else lbl_hl_add.text = "";
		
		// Each detail child gets the parent type first, then its unit type, then the id to show.
		charDetail.SendMessage("setTypeParent",1);// 1:EquipMenu 2:CharSetSelection 3:SupportMenu 4:BattleIntroUnit
		charDetail.SendMessage("setUnitType", 1);// 1:Chara 2:Weapon 3:SkillCristal
		charDetail.SendMessage("FillData", charId);

		weponDetail.SendMessage("setTypeParent",1);
		weponDetail.SendMessage("setUnitType", 2);// 1:Chara 2:Weapon 3:SkillCristal
		weponDetail.SendMessage("FillData", weponId);

		petDetail.SendMessage("setTypeParent",1);
		petDetail.SendMessage("setUnitType", 3);
		petDetail.SendMessage("FillData", petId);

		// 属性
		if(0 <= weponId){
			img_attribute.gameObject.SetActive(true);
			img_attribute.spriteName = yu.getPrtAttributeIconImage(mSet.attribute);

			img_weaponType.gameObject.SetActive(true);
			img_weaponType.spriteName = yu.getWeaponTypeImageNamge_l(mUnit_wepon.weapon_type);
		}else{
			img_attribute.gameObject.SetActive(false);
			img_weaponType.gameObject.SetActive(false);
		}

		// キャラスキル
		if(0 <= charId){
			string charaSkill = Singleton<NetManager>.Instance.db.units()[ charId ].description;
			lbl_skl_cha.text = charaSkill;
		}else lbl_skl_cha.text = "";
		
		// 武器スキル
		if(0 <= weponId){
			string weponSkill;
			// skill_id is 1-based, so skill_id 1 reads skillList[0]; zero or less means there is
			// no parameter to insert.
			if(0 < Singleton<NetManager>.Instance.db.units()[weponId].skill_id){
				float skillValue = Singleton<Manager>.Instance.skillData.skillList[Singleton<NetManager>.Instance.db.units()[weponId].skill_id -1].effects[0].param.GetValue();
				// The shown value is the first effect's base value plus skill level times
				// levelModifier; base 10, level 3 and modifier 2 give 16, which replaces each "$"
				// in the description.
				skillValue += Singleton<NetManager>.Instance.db.units()[weponId].skill_level * Singleton<Manager>.Instance.skillData.skillList[Singleton<NetManager>.Instance.db.units()[weponId].skill_id -1].levelModifier;
				weponSkill = Singleton<NetManager>.Instance.db.units()[weponId].description.Replace("$", SkillParameterDescriptor.GetDisplay(
					skillValue,
					Singleton<Manager>.Instance.skillData.skillList[Singleton<NetManager>.Instance.db.units()[weponId].skill_id -1].effects[0].param.type
				));
			}
			// 武器特殊スキル情報表示
			else weponSkill = Singleton<NetManager>.Instance.db.units()[weponId].description;
			lbl_skl_wep.text = weponSkill;
		}else lbl_skl_wep.text = "";

		// ペットスキル
		if(0 <= petId){
			string petSkill = Singleton<NetManager>.Instance.db.units()[petId].description;
			lbl_skl_pet.text = petSkill;
		}else lbl_skl_pet.text = "";

		// ON/OFF
		if(0 <= charId) charSkillD.gameObject.SetActive(true);
		else charSkillD.gameObject.SetActive(false);
		}
	}

	public void OnPressDetailSkill () {
		Debug.Log(" * OnPressDetailSkill _cahr:" + charId);
		// Nothing opens when the last filled set had no character.
		if(0 <= charId){
			BinaryLoader.db_units_struct1 data = Singleton<NetManager>.Instance.db.units()[charId];
			N_Skill_explain.Call_SkillExplain_window(data);
		}
		
	}
}
