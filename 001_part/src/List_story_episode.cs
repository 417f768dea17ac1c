/*
 * Lists one story episode and plays it as a chain of scenes. Pressing the button splits the
 * episode's story string on '|' into StoryMenu.select_story, and each PlayStory call takes the
 * first scene off that list, hands it to StoryManager, stops the music and flashes to black. When
 * the list is enabled again with scenes still queued, OnEnable plays the next one.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class List_story_episode : MonoBehaviour
{
	public UILabel lbl_name;
	
	public GenericButton lst_btn;
	
	private int list_sequence;
	
	[NonSerialized]
	public static bool activated;
	
	public virtual void Start()
	{
		activated = true;
	}

	public virtual void OnDestroy()
	{
		activated = false;
	}

	public virtual void Awake()
	{
		StoryMenu.isPlayStory = false;
	}

	public virtual void OnEnable()
	{
		if (StoryMenu.select_story.length > 0)
		{
			PlayStory();
		}
	}

	public virtual void FillData(int sequence)
	{
		list_sequence = sequence;
		lst_btn.customMessage = list_sequence.ToString();
		// sequence is a 0-based index into the story table but is shown 1-based, e.g. 0 becomes 1話
		// followed by the title.
		lbl_name.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(sequence + 1, "話 "), Singleton<NetManager>.Instance.db.story()[list_sequence].title);
	}

	public virtual void OnPressBtn()
	{
		StoryMenu.select_episode = list_sequence;
		StoryMenu.select_story = new UnityScript.Lang.Array((System.Collections.IEnumerable)Singleton<NetManager>.Instance.db.story()[list_sequence].story.Split(new char[1] { '|' }));
		StoryMenu.last_menu = Singleton<HudManager>.Instance.menuPage;
		StoryMenu.isPlayStory = true;
		PlayStory();
	}

	public virtual void PlayStory()
	{
		((Component)Singleton<ModalManager>.Instance.window).gameObject.SetActive(false);
		object obj = StoryMenu.select_story.Shift();
		if (!(obj is string))
		{
			obj = RuntimeServices.Coerce(obj, typeof(string));
		}
		StoryManager.storyName = (string)obj;
		StoryManager.callback = STORY_CALLBACK.MENU;
		Singleton<SoundManager>.Instance.StopBGM();
		Singleton<HudManager>.Instance.Flash(2f, Utils.FLASH_LAYER_FRONT, Color.black, FLASH_TYPE.FLASH_TO_NONE_AND_WAIT_TO_FINISH, 1);
	}

	public virtual void Main()
	{
	}
}
