/*
 * Holds the story selection state in statics. Init and OnEnable clear isPlayStory. On "0",
 * OnPressBtn remembers the current menu page, stops the background music, flashes the screen,
 * turns on the prologue demo mode, sets isPlayStory and hides the parent object. On "1" it opens
 * the chapter page.
 */
using UnityEngine;

[System.Serializable]
public class StoryMenu : MonoBehaviour
{
    public static int select_type;
    public static int select_chapter;
    public static int select_episode;
    public static int episode_length = 0;
    public static UnityScript.Lang.Array select_story;
    public static MENU_PAGE last_menu;
    
	public static bool isPlayStory;

	public StoryMenu()
	{
	}

	/// <summary>
	/// Lets other pages such as StoryEpisode clear the flag without holding an instance.
	/// </summary>
	public static void resetIsPlayStory()
	{
		isPlayStory = false;
	}
	
	public void Start()
	{
		Init();
	}
	
	public void OnEnable()
	{
		isPlayStory = false;
	} 

	/// <summary>
	/// Resets all selection statics and replaces select_story with a new empty array.
	/// </summary>
	public  void Init()
	{
		select_type 	= 0;
		select_chapter	= 0;
		select_episode	= 0;
		episode_length	= 0;
		select_story	= new UnityScript.Lang.Array();
		isPlayStory 	= false;
	}

	public void OnPressBtn(string act_type)
	{
		int item = UnityScript.Lang.UnityBuiltins.parseInt(act_type);
		int num = item;
		if (num == 0)
		{
			// Saved before the menu object is hidden below.
			last_menu = Singleton<HudManager>.Instance.menuPage;
			Singleton<SoundManager>.Instance.StopBGM();
			Singleton<HudManager>.Instance.Flash(2, Utils.FLASH_LAYER_FRONT, Color.black, (FLASH_TYPE)11);
			Singleton<PrologueManager>.Instance.demoMode = true;
			isPlayStory = true;
			// Disables the parent, so this component's Update and further presses stop with it.
			transform.parent.gameObject.SetActive(false);
		}
		else if (num == 1)
		{
			MenuPage.Instantiate(MENUPAGE_TYPE.STORY_CHAPTER);
		}
	}
}
