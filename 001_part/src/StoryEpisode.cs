/*
 * Shows the episode list for the chosen chapter. Start fills the rows, copies the icon and title
 * stored by StoryChapter.setIconAndName into the header, and clears StoryMenu.isPlayStory.
 */
using System;
using UnityEngine;

[System.Serializable]
public class StoryEpisode : MonoBehaviour
{
	public UILabel lbl_title;
	public UISprite icn_title;
	public UITable lst_table;
	public Transform lst_template;
	private YuGUI yu;

	public StoryEpisode()
	{
	}
	
	public void Awake()
	{
		yu = transform.GetComponent("YuGUI") as YuGUI;
	}
	
	public void Start()
	{
		lbl_title.text = String.Empty;
		Fill();
		setHeadInfo();
		StoryMenu.resetIsPlayStory();
		Debug.Log("StoryMenu.resetIsPlayStory();");
	}

	public void setHeadInfo()
	{
		Debug.Log(StoryChapter.selected_title);
		// Prefixing String.Empty turns a null static into an empty string before it is assigned.
		icn_title.spriteName = String.Empty + StoryChapter.selected_icon_map;
		lbl_title.text = String.Empty + StoryChapter.selected_title;
	}
	
	public  void Fill()
	{
		// One row per entry in the story table of NetManager's db.
		int len = Singleton<NetManager>.Instance.db.story().Length;
		for (int i = 0; i < len; i++)
		{
			Transform item			= (Transform)UnityEngine.Object.Instantiate(lst_template);
			item.parent 			= lst_table.transform;
			item.localScale  		= Vector3.one;
			item.localPosition 		= new Vector3(item.localPosition.x,item.localPosition.y,-1);
			item.gameObject.SetActive(true);
			item.name 				= i.ToString("D2") + "list";
			// Unlike StoryChapter, rows here get a 0-based index.
			item.SendMessage("FillData", i);
		}
		lst_table.Reposition();
	}
}
