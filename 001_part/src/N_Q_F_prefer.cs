/*
 * Fills a dialog from the static fD record when the object starts. It sets the message label and,
 * under grp_friend, a thumbnail sprite name and the level, name and last-active labels. The red
 * button calls RewardMenu.BeforeEnd_PreferFriendCallBack(true) and the blue button calls
 * RewardMenu.serQuestEnd(); when fD.flag is set, only the red button remains and it runs the blue
 * handler.
 */
using System;
using UnityEngine;

[Serializable]
public class N_Q_F_prefer : MonoBehaviour
{
	public UILabel lbl_message;

	public GenericButton btn_Red;

	public GenericButton btn_Blue;

	public Transform grp_friend;

	private string const_message;

	[NonSerialized]
	public static UnitDescriptor fD;

	public virtual void Start()
	{
		wrirteFootSubWin();
	}

	public virtual void OnPressRed()
	{
		RewardMenu.BeforeEnd_PreferFriendCallBack(true);
	}

	public virtual void OnPressBule()
	{
		RewardMenu.serQuestEnd();
	}

	public virtual void wrirteFootSubWin()
	{
		if (fD.flag)
		{
			lbl_message.text = "すでにフレンド申請済みです。";
			// With the blue button hidden, the red button is moved to x = 0 to sit alone, and its
			// callback string is pointed at OnPressBule, so pressing it goes down the
			// RewardMenu.serQuestEnd path instead.
			btn_Blue.gameObject.SetActive(false);
			int centerX = 0;
			Vector3 localPosition = btn_Red.transform.localPosition;
			localPosition.x = centerX;
			btn_Red.transform.localPosition = localPosition;
			btn_Red.callback = "OnPressBule";
		}
		else
		{
			const_message = "さんにフレンド申請をしますか？";
			lbl_message.text = Boo.Lang.Runtime.RuntimeServices.op_Addition(fD.name, const_message);
		}
		Transform friendRoot = grp_friend.transform;
		// The children are found by fixed names, so renaming one in the prefab makes FindChild
		// return null and the next call throws; the sprite name is unit_id as text, e.g. 42 gives
		// "42".
		UISprite thumbnail = friendRoot.transform.FindChild("5_zoom_thm").FindChild("5_img_thm").GetComponent("UISprite") as UISprite;
		thumbnail.spriteName = Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, (object)fD.unit_id);
		UILabel levelLabel = friendRoot.transform.FindChild("4_lbl_2_lvNum").GetComponent("UILabel") as UILabel;
		levelLabel.text = Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, (object)fD.level);
		UILabel nameLabel = friendRoot.transform.FindChild("6_lbl_name").GetComponent("UILabel") as UILabel;
		nameLabel.text = Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, fD.name);
		UILabel lastPlayLabel = friendRoot.transform.FindChild("8_lbl_last_play_time").GetComponent("UILabel") as UILabel;
		lastPlayLabel.text = Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, fD.last_active_at);
	}

	public virtual void Main()
	{
	}
}
