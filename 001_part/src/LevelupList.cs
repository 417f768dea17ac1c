/*
 * Drives a unit list screen with three tabs, types 1 to 3. Each tab is a UITable of rows built
 * from the unit database held by NetManager, next to a panel showing the selected unit's stats and
 * skill text. Selection lives in static fields so other objects can call setSelectedId. Update
 * sees updatedFlag on the next frame, reloads the panel and the current list, and one frame later
 * enables the OK button, which Start leaves disabled. drowList is the single path for tab changes,
 * and Validate passes the chosen unit on and requests the team editing connection.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class LevelupList : MonoBehaviour
{
	[System.NonSerialized]
	public static int filter = 1;
	public UITable lst_table;
	public Transform template;
	public Transform dummy;
	public UILabel crystalAmount;
	public UILabel labelHp;
	public UILabel labelAttack;
	public UILabel labelHeal;
	public UISprite img_attrb;
	public UISprite img_weaponType;
	public UILabel lbl_skl;
	public UISprite img_skl_bg;
	public GenericButton btn_skl_explain;
	public Transform lst_selected;
	public GenericButton btn_select_ok;
	public UILabel lbl_select_ok;
	public UISprite img_select_ok;
	[System.NonSerialized]
	public static bool btnOkAvailableFlg;
	public GenericButton btn_char;
	public GenericButton btn_weapon;
	public GenericButton btn_pet;
	public Transform lst_content_c;
	public Transform lst_content_w;
	public Transform lst_content_p;
	public UITable lst_table_c;
	public UITable lst_table_w;
	public UITable lst_table_p;
	public bool isFirstStart;
	private YuGUI yu;
	public BinaryLoader.db_units_data uniD;
	[System.NonSerialized]
	public static BinaryLoader.encyclopedia_data libD;
	[System.NonSerialized]
	public static int select_unit_type;
	[System.NonSerialized]
	public static int selected_unit_id;
	[System.NonSerialized]
	public static int selected_unit_seq;
	[System.NonSerialized]
	public static bool updatedFlag;
	private Array handles;
	private BinaryLoader.db_units_struct1 selectUnit;
	/// <summary>
	/// This only flags the change; the refresh happens in the next Update.
	/// </summary>
	public static void setSelectedId(int uId, int uSeq)
	{
		selected_unit_id = uId;
		selected_unit_seq = uSeq;
		updatedFlag = true;
	}
	public virtual void Awake()
	{
		yu = (YuGUI)transform.GetComponent("YuGUI");
	}
	public virtual void Start()
	{
		LevelupList _ = this;
		uniD = Singleton<NetManager>.Instance.db._units;
		// A type of 0 means nothing has been chosen yet, so the first tab and the first unit in
		// the database are used.
		if (select_unit_type == 0)
		{
			select_unit_type = 1;
			selected_unit_id = uniD.units[0].id;
			selected_unit_seq = 0;
		}
		btnOkAvailableFlg = false;
		_.switch_btnOkAvailable(btnOkAvailableFlg);
		_.loadSelectedStatus();
		drowList((string.Empty + (((object)select_unit_type))));
	}
	public virtual void Update()
	{
		LevelupList _ = this;
		// The two branches run on separate frames: a pending selection refreshes the screen and
		// sets btnOkAvailableFlg, and the next frame consumes that flag to enable the OK button.
		if (updatedFlag)
		{
			updatedFlag = false;
			btnOkAvailableFlg = true;
			_.loadSelectedStatus();
			drowList((string.Empty + (((object)select_unit_type))));
		}
		else if (btnOkAvailableFlg)
		{
			btnOkAvailableFlg = false;
			_.switch_btnOkAvailable(true);
		}
	}
	private void switch_btnOkAvailable(bool b)
	{
		btn_select_ok.SetAvailable(b);
		yu.switchDisp(img_select_ok, b);
		yu.switchDisp(lbl_select_ok, b);
	}
	public virtual void drowList(string act_type)
	{
		LevelupList _ = this;
		// act_type arrives from a button as a string such as "2". Values outside 1 to 3 are still
		// stored as select_unit_type but leave tabs, buttons and rows unchanged.
		int type = UnityBuiltins.parseInt(act_type);
		select_unit_type = type;
		_.switchButtons(type);
		_.switchTab(type);
		_.switchFill(type);
	}
	public virtual void OnPressBtn(string act_type)
	{
		drowList(act_type);
	}
	public virtual void OnPressDetailSkill()
	{
		N_Skill_explain.Call_SkillExplain_window(selectUnit);
	}
	private void switchTab(int type)
	{
		switch (type)
		{
			case 1:
			{
				yu.switchDisp(lst_content_c, true);
				yu.switchDisp(lst_content_w, false);
				yu.switchDisp(lst_content_p, false);
				break;
			}
			case 2:
			{
				yu.switchDisp(lst_content_c, false);
				yu.switchDisp(lst_content_w, true);
				yu.switchDisp(lst_content_p, false);
				break;
			}
			case 3:
			{
				yu.switchDisp(lst_content_c, false);
				yu.switchDisp(lst_content_w, false);
				yu.switchDisp(lst_content_p, true);
				break;
			}
		}
	}
	private void switchButtons(int type)
	{
		// The button for the tab already shown is both disabled and hidden, so only the other two
		// can be pressed.
		switch (type)
		{
			case 1:
			{
				btn_char.SetAvailable(false);
				btn_weapon.SetAvailable(true);
				btn_pet.SetAvailable(true);
				btn_char.gameObject.SetActive(false);
				btn_weapon.gameObject.SetActive(true);
				btn_pet.gameObject.SetActive(true);
				break;
			}
			case 2:
			{
				btn_char.SetAvailable(true);
				btn_weapon.SetAvailable(false);
				btn_pet.SetAvailable(true);
				btn_char.gameObject.SetActive(true);
				btn_weapon.gameObject.SetActive(false);
				btn_pet.gameObject.SetActive(true);
				break;
			}
			case 3:
			{
				btn_char.SetAvailable(true);
				btn_weapon.SetAvailable(true);
				btn_pet.SetAvailable(false);
				btn_char.gameObject.SetActive(true);
				btn_weapon.gameObject.SetActive(true);
				btn_pet.gameObject.SetActive(false);
				break;
			}
		}
	}
	private void switchFill(int type)
	{
		LevelupList _ = this;
		switch (type)
		{
			case 1:
			{
				_.RefillWithData(lst_table_c, 1);
				break;
			}
			case 2:
			{
				_.RefillWithData(lst_table_w, 2);
				break;
			}
			case 3:
			{
				_.RefillWithData(lst_table_p, 3);
				break;
			}
		}
	}
	private void RefillWithData(UITable lst_table, int lst_type)
	{
		LevelupList _ = this;
		// The row template is the table's child named List, and it is looked up before the table's
		// children are cleared.
		Transform tmp = (Transform)((Transform)lst_table.transform.FindChild("List")).GetComponent("Transform");
		yu.destroyChildren(lst_table);
		_.createChildren(lst_table, tmp, uniD, lst_type);
	}
	private void createChildren(UITable tbl, Transform tmp, BinaryLoader.db_units_data uniD, int lst_type)
	{
		int Count = ((System.Array)uniD.units).Length;
		// Every database unit whose type equals lst_type gets one row. The row name and the
		// FillData argument are the database index, so unit 7 becomes 007List.
		for (int i = 0; i < Count; i++)
		{
			BinaryLoader.db_units_struct1 tD = Singleton<NetManager>.Instance.db._units.units[i];
			if (tD.type == lst_type)
			{
				Transform pfb = (Transform)Object.Instantiate(tmp);
				pfb.parent = tbl.transform;
				pfb.localScale = Vector3.one;
				pfb.localPosition = new Vector3(pfb.localPosition.x, pfb.localPosition.y, -0.1f);
				pfb.gameObject.SetActive(true);
				pfb.name = i.ToString("D3") + "List";
				pfb.SendMessage("setTypeParent", 5);
				pfb.SendMessage("FillData", i);
			}
		}
		// Reposition lays the rows out once all of them are added.
		tbl.Reposition();
	}
	public virtual void Validate(string act_type)
	{
		DetailUnit.setDetail(selectUnit);
		// The selected unit id is added to NetManager's input before the team editing request is
		// started as a coroutine.
		Singleton<NetManager>.Instance.input.Add(selectUnit.id);
		StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.TEAM_EDITING, HUD_STATE.HIDE, LOADING_TYPE.NONE));
	}
	private BinaryLoader.db_units_struct1 loadUnitData(int uId)
	{
		LevelupList _ = this;
		int Count = ((System.Array)uniD.units).Length;
		BinaryLoader.db_units_struct1 tD = default(BinaryLoader.db_units_struct1);
		bool unitFlg = false;
		{
			// Linear search by id. With no match, the result is a placeholder with id -1, zero
			// stats, an empty name and the type taken from the static filter.
			for (int i = 0; i < Count; ++i)
			{
				tD = Singleton<NetManager>.Instance.db._units.units[i];
				if (uId == tD.id)
				{
					unitFlg = true;
					break;
				}
			}
		}
		if (!unitFlg)
		{
			tD = _.getEmptyUnit_struct();
		}
		return tD;
	}
	private BinaryLoader.db_units_struct1 getEmptyUnit_struct()
	{
		return new BinaryLoader.db_units_struct1() {
			id = -1, unit_id = 0, type = (byte)filter, skill_id = 0, hp = 0, attack = 0, heal = 0, name = string.Empty
		};
	}
	private void loadSelectedStatus()
	{
		LevelupList _ = this;
		if (selected_unit_id != -1)
		{
			selectUnit = _.loadUnitData(selected_unit_id);
			// Type 2 units with a skill show the first effect's value plus skill_level times
			// levelModifier in place of $ in the description. Skill ids are 1-based, so skill 4
			// reads skillList[3], and a base of 10 at level 3 with modifier 2 shows 16.
			if (selectUnit.type == 2 && selectUnit.skill_id > 0)
			{
				float val = Singleton<Manager>.Instance.skillData.skillList[selectUnit.skill_id - 1].effects[0].param.GetValue();
				val += selectUnit.skill_level * Singleton<Manager>.Instance.skillData.skillList[selectUnit.skill_id - 1].levelModifier;
				lbl_skl.text = selectUnit.description.Replace("$", SkillParameterDescriptor.GetDisplay(val, Singleton<Manager>.Instance.skillData.skillList[selectUnit.skill_id - 1].effects[0].param.type));
			}
			else
			{
				lbl_skl.text = string.Empty + (selectUnit.description);
			}
			img_skl_bg.spriteName = yu.getImageName_skillExplain_listUnit(selectUnit.type);
			// The attribute icon is shown for types 2 and 3; the weapon-type icon is shown for
			// types 1 and 2.
			if (selectUnit.type == 2 || selectUnit.type == 3)
			{
				yu.switchDisp(img_attrb, true);
				img_attrb.spriteName = yu.getPrtAttributeIconImage(selectUnit.attribute);
			}
			else
			{
				yu.switchDisp(img_attrb, false);
			}
			if (selectUnit.type == 1 || selectUnit.type == 2)
			{
				yu.switchDisp(img_weaponType, true);
				img_weaponType.spriteName = yu.getWeaponTypeImageNamge_l(selectUnit.weapon_type);
			}
			else
			{
				yu.switchDisp(img_weaponType, false);
			}
			yu.switchDisp(btn_skl_explain, true);
			// The row under lst_selected is filled by sequence number, not by unit id.
			lst_selected.SendMessage("FillData", selected_unit_seq);
			labelHp.text = string.Empty + (selectUnit.hp);
			labelAttack.text = string.Empty + (selectUnit.attack);
			labelHeal.text = string.Empty + (selectUnit.heal);
		}
		else
		{
			// With no selection only the attribute icon is hidden; the labels keep their earlier
			// text.
			img_attrb.gameObject.SetActive(false);
		}
	}
	public virtual void Main()
	{
	}
}
