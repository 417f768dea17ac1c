/*
 * Shows a localized text entry on a UILabel, optionally filling in a placeholder. Start caches the
 * label and calls SetText, which passes text and specialCharType to Parse. Parse looks up the
 * string through Text.Get, so the text table must already be loaded.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class StaticText : MonoBehaviour
{
	public TEXT text;

	private UILabel lbl;

	public MODAL_TYPE specialCharType;

	public StaticText()
	{
		this.specialCharType = MODAL_TYPE.NONE;
	}

	public virtual void Start()
	{
		this.lbl = (UILabel)this.GetComponent("UILabel");
		this.SetText();
	}

	public virtual void SetText()
	{
		this.lbl.text = StaticText.Parse(this.text, this.specialCharType);
	}

	public static string Parse(TEXT t, MODAL_TYPE m)
	{
		string result;
		// For modal types, a substitution string is chosen from network, present, friend or
		// settings state. Types not listed here leave it empty.
		if (m != MODAL_TYPE.NONE)
		{
			string text = string.Empty;
			bool flag = false;
			MODAL_TYPE mODAL_TYPE = m;
			if (mODAL_TYPE == MODAL_TYPE.ERROR_CONNECTION)
			{
				text = NetManager.error;
			}
			else if (mODAL_TYPE == MODAL_TYPE.MAINTENANCE)
			{
				text = Singleton<NetManager>.Instance.GetMaintenanceInfo();
			}
			else if (mODAL_TYPE == MODAL_TYPE.NOTIFICATION_INHERIT_CAUTION)
			{
				// output[0] must hold a DateTime, which is formatted as month/day and 24-hour
				// time.
				text = ((DateTime)Singleton<NetManager>.Instance.output[0]).ToString("MM/dd HH:mm");
			}
			else if (mODAL_TYPE == MODAL_TYPE.NOTIFICATION_PRESENT_ACCEPTED || mODAL_TYPE == MODAL_TYPE.NOTIFICATION_PRESENT_CONFIRM)
			{
				text = Present.presentName;
			}
			else if (mODAL_TYPE == MODAL_TYPE.NOTIFICATION_PRESENT_ERROR)
			{
				// The present error shows the present name alone and ignores the text entry.
				text = Present.presentName;
				flag = true;
			}
			else if (mODAL_TYPE == MODAL_TYPE.NOTIFICATION_FRIENDSEARCH_RESULT)
			{
				text = FriendSearch.key;
			}
			else if (mODAL_TYPE == MODAL_TYPE.OVERLIMIT)
			{
				text = RuntimeServices.op_Addition(string.Empty, (object)Singleton<NetManager>.Instance.db.status().jewel);
			}
			else if (mODAL_TYPE == MODAL_TYPE.N_GAMEOVER)
			{
				text = RuntimeServices.op_Addition(string.Empty, (object)Settings.continueCost);
			}
			else if (mODAL_TYPE == MODAL_TYPE.N_FRIEND_TODAY_CHALLENGE)
			{
				text = FriendsMenu.todayChallengeName;
			}
			if (!flag)
			{
				// Every $ in the entry is replaced by the substitution string.
				result = Text.Get((int)t).Replace("$", text);
			}
			else
			{
				result = text;
			}
		}
		else
		{
			result = Text.Get((int)t);
		}
		return result;
	}
}
