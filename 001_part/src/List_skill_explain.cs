/*
 * Fills one row of a skill-level list with level, name and explanation labels, greying the row
 * when its level is above N_Skill_explain.skill_lv. FillData shows the entry's word and
 * description, while FillDataWeapon and FillDataSpirit show a before and after value carried
 * between rows in the static total. Each row starts where the previous one left total, so rows
 * have to be filled in ascending order with total reset to 0 first, since 0 is read as not
 * started.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class List_skill_explain : MonoBehaviour
{
	public UILabel lbl_lv;
	
	public UILabel lbl_name;
	
	public UILabel lbl_explain;
	
	public bool isActive;
	
	private YuGUI yu;
	
	private BinaryLoader.equip_wordlist_struct0 data;
	
	/// <summary>
	/// Running value shared by all rows: each weapon or spirit fill reads it as its before value
	/// and leaves its after value here for the next row.
	/// </summary>
	[NonSerialized]
	public static float total;
	
	public virtual void Awake()
	{
		yu = (YuGUI)(object)((Component)((Component)this).transform).GetComponent("YuGUI");
	}

	public virtual void FillData(BinaryLoader.equip_wordlist_struct0 dt)
	{
		string lvColor = "[ffffff]";
		string textColor = "[000000]";
		string word = "??????";
		string description = "??????";
		data = dt;
		if (data.word != null && data.word != string.Empty)
		{
			word = data.word;
		}
		if (data.description != null && data.description != string.Empty)
		{
			description = data.description;
		}
		// Rows above the current skill level get grey tags in place of the default colours.
		if (data.lv <= N_Skill_explain.skill_lv)
		{
			isActive = true;
		}
		else
		{
			isActive = true;
			lvColor = textColor = "[666666]";
		}
		// Each value is wrapped between two copies of the same colour tag, e.g. an unlocked level
		// 3 gives [ffffff]3[ffffff].
		lbl_lv.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(lvColor, string.Empty), Convert.ToInt32(data.lv)), lvColor);
		lbl_name.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(textColor, string.Empty), word), textColor);
		lbl_explain.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(textColor, string.Empty), description), textColor);
	}

	public virtual void FillDataWeapon(BinaryLoader.equip_wordlist_struct0 dt, int skillId)
	{
		string lvColor = "[ffffff]";
		string nameColor = string.Empty;
		float before;
		float after;
		string beforeText;
		string afterText;
		// skillId is 1-based, so skill 1 is element 0 of skillList.
		var skill = Singleton<Manager>.Instance.skillData.skillList[skillId - 1];
		// A nonzero levelModifier means the row shows the first effect's parameter stepping up;
		// otherwise it shows the first condition's parameter as a percentage stepping by
		// probaModifier.
		if (skill.levelModifier != 0)
		{
			if (total == 0)
			{
				// Example: an effect value of 10 and levelModifier 5 give rows 10 to 15, then 15
				// to 20, as total carries 15 into the next call.
				total = skill.effects[0].param.GetValue();
			}
			before = total;
			after = total + skill.levelModifier;
			total = after;
			beforeText = SkillParameterDescriptor.GetDisplay(before, skill.effects[0].param.type);
			afterText = SkillParameterDescriptor.GetDisplay(after, skill.effects[0].param.type);
		}
		else
		{
			if (total == 0)
			{
				total = skill.conditions[0].param;
			}
			before = total;
			after = total + skill.probaModifier;
			total = after;
			beforeText = RuntimeServices.op_Addition(before, "%");
			afterText = RuntimeServices.op_Addition(after, "%");
		}
		data = dt;
		if (data.lv <= N_Skill_explain.skill_lv)
		{
			isActive = true;
			afterText = RuntimeServices.op_Addition("[990024]", afterText);
		}
		else
		{
			isActive = true;
			lvColor = nameColor = "[666666]";
			afterText = RuntimeServices.op_Addition("[ff0042]", afterText);
		}
		lbl_lv.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(lvColor, string.Empty), Convert.ToInt32(data.lv)), lvColor);
		lbl_name.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(nameColor, string.Empty), beforeText), nameColor);
		lbl_explain.text = RuntimeServices.op_Addition(string.Empty, afterText);
	}

	public virtual void FillDataSpirit(BinaryLoader.equip_wordlist_struct0 dt, int skillId)
	{
		string lvColor = "[ffffff]";
		string nameColor = string.Empty;
		var skill = Singleton<Manager>.Instance.skillData.skillList[skillId - 1];
		if (total == 0)
		{
			// Spirit rows count the cost down: cost 20 and levelModifier 2 give 20 to 18, then 18
			// to 16 on the next row.
			total = skill.cost;
		}
		float before = total;
		float after = total - skill.levelModifier;
		total = after;
		string beforeText = RuntimeServices.op_Addition(before, string.Empty);
		string afterText = RuntimeServices.op_Addition(string.Empty, after);
		data = dt;
		if (data.lv <= N_Skill_explain.skill_lv)
		{
			isActive = true;
			afterText = RuntimeServices.op_Addition("[990024]", afterText);
		}
		else
		{
			isActive = true;
			lvColor = nameColor = "[666666]";
			afterText = RuntimeServices.op_Addition("[ff0042]", afterText);
		}
		lbl_lv.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(lvColor, string.Empty), Convert.ToInt32(data.lv)), lvColor);
		lbl_name.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(nameColor, string.Empty), beforeText), nameColor);
		lbl_explain.text = RuntimeServices.op_Addition(string.Empty, afterText);
	}

	public virtual void Main()
	{
	}
}
