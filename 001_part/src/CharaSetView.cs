/*
 * Fills one card of the set slider: stats, attribute and weapon-type icons and skill texts for a
 * set, plus a panel for the current friend spirit taken from NetManager.friendData. FillData must
 * run before OnPressDetailSkill, which reuses the set it stored.
 */
using UnityEngine;

public class CharaSetView : MonoBehaviour {

	public UILabel title;
	public UILabel lbl_hp;
	public UILabel lbl_at;
	public UILabel lbl_hl;
	public UILabel lbl_hp_add;
	public UILabel lbl_at_add;
	public UILabel lbl_hl_add;
	public UILabel lbl_skl_cha;
	public UILabel lbl_skl_wep;
	public UILabel lbl_skl_pet;
	public UISprite img_attribute;
	public UISprite img_typeWeapon;
	
	public UILabel h_title;
	public UILabel h_name;
	public UILabel h_lv;
	public UILabel h_explain;
	public UISprite h_img_pet;
	public UISprite h_img_isFriend;
	public UISprite h_img_attrib_icon;
	public UISprite h_img_attrib_ring;

	BinaryLoader.db_units_struct0 mSet;
	BinaryLoader.db_units_struct1 mUnit_chara;
	BinaryLoader.db_units_struct1 mUnit_wepon;
	BinaryLoader.db_units_struct1 mUnit_pet;

	UnitDescriptor friendD;

	YuGUI yu;
/// <summary>
/// Awake this instance.
/// </summary>
	public virtual void Awake (){
		// yu supplies the sprite names and the switchDisp toggle that FillData uses.
		yu = (YuGUI)this.transform.GetComponent("YuGUI");
	}
	
	public virtual void Start (  ){
	}
	
	public virtual void FillData ( int seq ){
		
		friendD = Singleton< NetManager >.Instance.friendData;
		
		// seq indexes sets(), and the set's three unit ids then index units().
		mSet = Singleton< NetManager >.Instance.db.sets()[seq];
		mUnit_chara = Singleton< NetManager >.Instance.db.units()[(int)mSet.chara_unit_id];
		mUnit_wepon = Singleton< NetManager >.Instance.db.units()[(int)mSet.weapon_unit_id];
		mUnit_pet = Singleton< NetManager >.Instance.db.units()[(int)mSet.spirit_unit_id];
		
		// The title shows a 1-based number, so seq 0 displays 1.
		title.text = Text.Get(56)+string.Empty+(seq + 1);
		lbl_hp.text = string.Empty+mSet.hp;
		lbl_at.text = string.Empty+mSet.attack;
		lbl_hl.text = string.Empty+mSet.heal;
		
		img_attribute.gameObject.SetActive(true);
		img_attribute.spriteName = yu.getPrtAttributeIconImage(System.Convert.ToInt32(Singleton< NetManager >.Instance.db.sets()[seq].attribute));
		img_typeWeapon.gameObject.SetActive(true);
		img_typeWeapon.spriteName = yu.getWeaponTypeImageNamge_l(System.Convert.ToInt32(mUnit_wepon.weapon_type));
		
		lbl_skl_cha.text = mUnit_chara.description;
		
		// A skill_id of 0 means no weapon skill; otherwise the skill list is indexed from skill_id
		// - 1. The value is the first effect's base plus skill_level times levelModifier (base 10,
		// level 2, modifier 1.5 gives 13), and it replaces each "$" in the description.
		if(mUnit_wepon.skill_id > 0){
			float addp = Singleton< Manager >.Instance.skillData.skillList[mUnit_wepon.skill_id -1].effects[0].param.GetValue();
			addp += mUnit_wepon.skill_level * Singleton< Manager >.Instance.skillData.skillList[mUnit_wepon.skill_id -1].levelModifier;
			lbl_skl_wep.text = mUnit_wepon.description.Replace("$",SkillParameterDescriptor.GetDisplay(addp,Singleton< Manager >.Instance.skillData.skillList[mUnit_wepon.skill_id -1].effects[0].param.type));
		}else lbl_skl_wep.text = mUnit_wepon.description;
		
		lbl_skl_pet.text = mUnit_pet.description;
		
		// The title suffix differs depending on whether the friend flag is set.
		if(friendD.friend)h_title.text = friendD.name + "のFriend式神";
		else h_title.text = friendD.name + "の式神";
		h_name.text = friendD.spirit_name;
		// The level is shown one higher than stored, so a stored 0 shows as 1.
		h_lv.text = string.Empty+(1+friendD.level);
		
		// The description is shown only when the friend spirit has a positive skill id.
		if(0<friendD.skill_id)
			h_explain.text = friendD.spirit_description;
		else h_explain.text = string.Empty;
		
		yu.switchDisp(h_img_isFriend,friendD.friend);
		h_img_pet.spriteName = string.Empty+friendD.unit_id;
		
		h_img_attrib_icon.spriteName = yu.getPrtAttributeIconImage((int)friendD.attribute);
		h_img_attrib_ring.spriteName = yu.getPrtAttributeRingImage((int)friendD.attribute);
		
		// These messages go to the card and all of its children.
		gameObject.BroadcastMessage("ColorizeSprite",Color.white);
		gameObject.BroadcastMessage("ColorizeFlat", new Color(203/255.0f,146/255.0f,55/255.0f));
	}

	public virtual void OnPressDetailSkill(){
		BinaryLoader.db_units_struct1 unitData = Singleton< NetManager >.Instance.db.units()[(int)mSet.chara_unit_id];
		N_Skill_explain.Call_SkillExplain_window( unitData );
	}
	
	public virtual void Main (  ){}
}
