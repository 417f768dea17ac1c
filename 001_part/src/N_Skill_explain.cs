/*
 * Shows a unit's skill explanation. Callers go through Call_SkillExplain_window or
 * Call_SkillExplain_stock, which store the unit in static fields, append its unit_id to
 * NetManager.input and open the matching modal. The word list comes separately through
 * setWordsData. Start falls back to the selected set's chara when no unit was stored. Fill picks
 * the layout by unit type, then clones one row per word entry into the table.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class N_Skill_explain : MonoBehaviour
{
	public GenericButton btn_close;
	public UISprite img_chara;
	public UILabel lbl_name;
	public UISprite img_skill;
	public UILabel lbl_explain;
	public UISprite img_sk_lv;
	public UILabel lbl_sklv;
	public UILabel lbl_sklSura;
	public UILabel lbl_sklvmax;
	public UISprite img_ttl_lv;
	public UISprite img_ttl_name;
	public UISprite img_ttl_explain;
	public UITable lst_table;
	public Transform template;
	public Transform templateOther;
	public Transform headerChara;
	public Transform headerOther;
	private YuGUI yu;
	[NonSerialized]
	public static BinaryLoader.db_units_struct1 uData;
	[NonSerialized]
	public static BinaryLoader.equip_wordlist_data wData;
	[NonSerialized]
	public static int skill_lv;
	[NonSerialized]
	public static string skill_ex_text;
	public static void Call_SkillExplain_window(BinaryLoader.db_units_struct1 uD)
	{
		setConnectData(uD);
		Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.SHOW_UNIT_SKILL_EXPLAIN);
	}

	public static void Call_SkillExplain_stock(BinaryLoader.db_units_struct1 uD)
	{
		setConnectData(uD);
		Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.SHOW_SKILL_EXPLAIN_STOCK);
	}

	public static void setCharaData(BinaryLoader.db_units_struct1 uD)
	{
		uData = uD;
		skill_ex_text = RuntimeServices.op_Addition(string.Empty, uData.description);
	}

	public static void setWordsData(BinaryLoader.equip_wordlist_data wD)
	{
		wData = wD;
	}

	public static void setConnectData(BinaryLoader.db_units_struct1 uD)
	{
		setCharaData(uD);
		// The unit id is appended after whatever NetManager.input already holds.
		Singleton<NetManager>.Instance.input.Add(uD.unit_id);
	}

	public virtual void Awake()
	{
		yu = (YuGUI)transform.GetComponent("YuGUI");
	}

	public virtual void Start()
	{
		// A unit_id of 0 is treated as no unit stored; the fallback also takes skill_lv and the
		// text from that chara.
		if (uData.unit_id == 0)
		{
			uData = Singleton<NetManager>.Instance.db.units()[(int)Singleton<NetManager>.Instance.db.sets()[Singleton<HudManager>.Instance.selectedSet].chara_unit_id];
			skill_ex_text = RuntimeServices.op_Addition(string.Empty, uData.description);
			skill_lv = uData.level;
		}
		Fill();
	}

	public virtual void Fill()
	{
		img_chara.spriteName = RuntimeServices.op_Addition(string.Empty, uData.unit_id);
		lbl_name.text = RuntimeServices.op_Addition(string.Empty, uData.name);
		lbl_explain.text = skill_ex_text;
		lbl_sklvmax.text = RuntimeServices.op_Addition(string.Empty, uData.level_max);
		lbl_sklv.text = RuntimeServices.op_Addition(string.Empty, uData.level);
		skill_lv = uData.level;
		// Type 2 with a skill: the first effect's base value plus skill_level times levelModifier
		// replaces "$" in the text, so base 10, level 2 and modifier 1.5 show 13.
		if (uData.type == 2 && 0 < uData.skill_id)
		{
			img_skill.spriteName = "icon-weapon-skill";
			headerChara.gameObject.SetActive(false);
			headerOther.gameObject.SetActive(true);
			// skill_id is 1-based into skillList.
			float value = Singleton<Manager>.Instance.skillData.skillList[uData.skill_id - 1].effects[0].param.GetValue();
			value += uData.skill_level * Singleton<Manager>.Instance.skillData.skillList[uData.skill_id - 1].levelModifier;
			lbl_explain.text = skill_ex_text.Replace("$", SkillParameterDescriptor.GetDisplay(value, Singleton<Manager>.Instance.skillData.skillList[uData.skill_id - 1].effects[0].param.type));
		}
		else if (uData.type == 3)
		{
			img_skill.enabled = false;
			headerChara.gameObject.SetActive(false);
			headerOther.gameObject.SetActive(true);
			// The shown cost drops by levelModifier per skill level, so cost 20, level 3 and
			// modifier 2 give 14.
			lbl_explain.text = RuntimeServices.op_Addition("変化コスト: ", Singleton<Manager>.Instance.skillData.skillList[uData.skill_id - 1].cost - uData.skill_level * Singleton<Manager>.Instance.skillData.skillList[uData.skill_id - 1].levelModifier);
		}
		else if (headerChara != null)
		{
			headerChara.gameObject.SetActive(true);
			headerOther.gameObject.SetActive(false);
		}
		// The counter is reset before any rows are built.
		List_skill_explain.total = 0;
		var num = wData.wordlist.Length;
		for (var i = 0; i < num; i = i + 1)
		{
			// Types 2 and 3 use the other template; every remaining type uses the chara template.
			var transform = (Transform)UnityEngine.Object.Instantiate(((uData.type != 2 && uData.type != 3) ? template : templateOther));
			transform.parent = lst_table.transform;
			transform.localScale = Vector3.one;
			var localPosition = transform.localPosition;
			localPosition.z = -0.2f;
			transform.localPosition = localPosition;
			transform.gameObject.SetActive(true);
			// Two-digit names such as "00list" and "01list" keep the rows' names in index order.
			transform.name = i.ToString("D2") + "list";
			if (uData.type == 2)
			{
				((List_skill_explain)transform.GetComponent("List_skill_explain")).FillDataWeapon(wData.wordlist[i], uData.skill_id);
			}
			else if (uData.type == 3)
			{
				((List_skill_explain)transform.GetComponent("List_skill_explain")).FillDataSpirit(wData.wordlist[i], uData.skill_id);
			}
			else
			{
				// Other types get the word entry through a FillData message on the row.
				transform.SendMessage("FillData", wData.wordlist[i]);
			}
		}
		lst_table.Reposition();
	}

	public virtual void OnPressBtnClose()
	{
		Singleton<ModalManager>.Instance.Hide();
	}

	public virtual void Main()
	{
	}
}
