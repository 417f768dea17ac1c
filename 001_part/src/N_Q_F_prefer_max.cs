/*
 * Shows a static message, which setMessage can replace before the object wakes, in both Awake and
 * OnStart; the red button hides the modal and sets RewardMenu.didQuestEnd.
 */
using System;
using UnityEngine;

[Serializable]
public class N_Q_F_prefer_max : MonoBehaviour
{
	public UILabel lbl_message;

	[NonSerialized]
	public static string message = "さんのフレンドが上限のため申請を送れません。";

	public static void setMessage(string txt)
	{
		message = txt;
	}

	public virtual void OnStart()
	{
		lbl_message.text = message;
	}

	public virtual void Awake()
	{
		lbl_message.text = message;
	}

	public virtual void OnPressRed()
	{
		Singleton<ModalManager>.Instance.Hide();
		RewardMenu.didQuestEnd = true;
	}

	public virtual void Main()
	{
	}
}
