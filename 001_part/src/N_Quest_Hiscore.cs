/*
 * Fills a quest high-score window from the static headIndex and data, which callers set before the
 * window starts. Start fills nothing when data is null. Fill shows the quest name and the player's
 * name, net score and avatar, then the world best's name, score and avatar. It then clones the row
 * template once per friend entry under the table and lays them out. Each row receives only its
 * index through a FillData message.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class N_Quest_Hiscore : MonoBehaviour
{
	public UILabel lbl_quest_name;
	public UILabel lbl_name_yours;
	public UILabel lbl_score_yours;
	public UISprite spr_ava_yours;
	public UILabel lbl_name_world;
	public UILabel lbl_score_world;
	public UISprite spr_ava_world;
	public UITable lst_table;
	public Transform lst_template;
	public GenericButton btn_close;
	[NonSerialized]
	public static int headIndex;
	[NonSerialized]
	public static BinaryLoader.quest_scores_data data;
	public virtual void Start()
	{
		// Without data the labels keep whatever the prefab holds.
		if (!RuntimeServices.EqualityOperator(data, null))
		{
			Fill();
		}
	}

	public virtual void Fill()
	{
		lbl_quest_name.text = Stage.headers[headIndex].name;
		lbl_name_yours.text = Singleton<NetManager>.Instance.userName;
		// The player's own score is the one quest/highscore gave for the quest.
		lbl_score_yours.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, Convert.ToInt32(Stage.GetNetScore(headIndex))), "pt");
		var current_set = Singleton<NetManager>.Instance.db._status.status.current_set;
		// The player's avatar is the unit id of the current set's chara, used directly as a sprite
		// name.
		spr_ava_yours.spriteName = RuntimeServices.op_Addition(string.Empty, Singleton<NetManager>.Instance.db.units()[(int)Singleton<NetManager>.Instance.db.sets()[current_set].chara_unit_id].unit_id);
		lbl_name_world.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, data.best.name), "さん");
		lbl_score_world.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, Convert.ToInt32(data.best.highscore)), "pt");
		spr_ava_world.spriteName = RuntimeServices.op_Addition(string.Empty, Convert.ToInt32(data.best.avatar));
		var num = data.friends.Length;
		for (var i = 0; i < num; i = i + 1)
		{
			var transform = (Transform)UnityEngine.Object.Instantiate(lst_template);
			// Assigning parent keeps the world transform, so scale is reset to one and z is nudged
			// to -0.1 in the table's space.
			transform.parent = lst_table.transform;
			transform.localScale = Vector3.one;
			var localPosition = transform.localPosition;
			localPosition.z = -0.1f;
			transform.localPosition = localPosition;
			transform.gameObject.SetActive(true);
			// Rows are named by index, such as "0item" and "1item".
			transform.name = RuntimeServices.op_Addition(i, "item");
			transform.SendMessage("FillData", i);
		}
		// Layout runs once, after every row exists.
		lst_table.Reposition();
	}

	public virtual void OnPressBtn(string act_type)
	{
		var act = UnityBuiltins.parseInt(act_type);
		if (act == 1)
		{
		}
	}

	public virtual void Main()
	{
	}
}
