/*
 * Shows the selected stage name as the title and fires the quest-list tutorial trigger. Escape
 * returns to the season partner menu only when no modal window, HUD transition or tutorial is
 * active.
 */
using UnityEngine;

[System.Serializable]
public class QuestList : MonoBehaviour {
    
	public UILabel title;
	
	public virtual void Start () {
		
		title.text = MapHandler.selectedStageName;
		TutorialManager.Trigger(TUTO_TRIGGER.QUEST_LIST_LOADED);
	}
	
	public virtual void Update () {
		if (
		    Singleton<ModalManager>.Instance.window == null
		    && !Singleton<HudManager>.Instance.transition
		    && !TutorialManager.activated
		    && Input.GetKeyDown(KeyCode.Escape)
		)
			Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.QUESTLIST_TO_SELECT_SEASON_PARTNER_MENU);
	}
	
	public virtual void Main () {}
}
