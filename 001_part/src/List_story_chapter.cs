/*
 * Fills one chapter entry in a story list with a 第N章 label and the chapter's map icon. On press it
 * queues the chapter number on NetManager's input, starts the STORY_ICON_BTN connection request
 * and records the icon and name in StoryChapter.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class List_story_chapter : MonoBehaviour
{
	public UILabel lbl_name;
	
	public GenericButton lst_btn;
	
	public UISprite icon_map;
	
	private int list_sequence;
	
	private string title;
	
	private YuGUI yu;
	
	public virtual void Awake()
	{
		yu = (YuGUI)(object)((Component)((Component)this).transform).GetComponent("YuGUI");
	}

	public virtual void Start()
	{
	}

	public virtual void FillData(int sequence)
	{
		list_sequence = sequence;
		// The button's message carries the chapter number as text.
		lst_btn.customMessage = list_sequence.ToString();
		lbl_name.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("第", sequence), "章");
		icon_map.spriteName = yu.getStoryIconImage(sequence);
	}

	public virtual void OnPressBtn()
	{
		Singleton<NetManager>.Instance.input.Add(list_sequence);
		StartCoroutine_Auto(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.STORY_ICON_BTN, HUD_STATE.INGAME, LOADING_TYPE.NONE));
		StoryChapter.setIconAndName(icon_map.spriteName, lbl_name.text);
	}

	public virtual void Main()
	{
	}
}
