/*
 * Builds the main-story chapter list with one row per available chapter and sets the title bar
 * text. The static setIconAndName records the chosen chapter's icon and name, which
 * StoryEpisode.setHeadInfo later shows.
 */
using UnityEngine;

[System.Serializable]
public class StoryChapter : MonoBehaviour
{
	public UILabel lbl_title;
	public UITable lst_table;
	public Transform lst_template;

	public static string selected_icon_map;
	public static string selected_title;

	public StoryChapter()
	{
	}

	public static void setIconAndName(string icon, string name)
	{
		selected_icon_map 	= icon;
		selected_title 		= name;
	}
	
	public void Start()
	{
		lbl_title.text 		= "メインストーリー";
		Fill();
		setTitle();
	}
	
	public  void Fill()
	{
		// Row count comes from Settings.availableChapter; zero or less adds no rows.
		int len = Settings.availableChapter;
		for (int i = 0; i < len; i++)
		{
			Transform item 			= (Transform)Object.Instantiate(lst_template);
			item.parent 			= lst_table.transform;
			item.localScale  		= Vector3.one;
			item.localPosition 		= new Vector3(item.localPosition.x,item.localPosition.y,-1);
			item.gameObject.SetActive(true);
			// The two-digit index gives names "00list", "01list", so names sort in numeric order
			// up to 99.
			item.name 				= i.ToString("D2") + "list";
			// Rows get chapter numbers starting at 1: the first row gets 1, not 0.
			item.SendMessage("FillData", i+1);
		}
		lst_table.Reposition();
	}

	public void setTitle()
	{
		MenuPage.instance.switchTitleBarDisp(true);
		MenuPage.instance.setTitleTxt("メインストーリー");
	}
}
