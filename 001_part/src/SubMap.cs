/*
 * On start, shows the selected area's name and hides the best-score panel two levels above
 * bestName. Each frame, Escape closes the modal only when no modal window, HUD transition or
 * tutorial is active.
 */
using UnityEngine;

[System.Serializable]
public class SubMap : MonoBehaviour
{
	public UILabel title;
	public UILabel bestName;
	public UISprite bestAvatar;
	public UILabel bestScore;
	
	public virtual void Start ()
	{
		title.text = MapHandler.selectedAreaName;
		bestName.transform.parent.parent.gameObject.SetActive(false);
	}
	
	public virtual void Update ()
	{
		if (Singleton<ModalManager>.Instance.window == null && !Singleton<HudManager>.Instance.transition && !TutorialManager.activated && Input.GetKeyDown(KeyCode.Escape))
			Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.MODAL_CLOSE);
	}
	
	public virtual void Main ()
	{
	}
}
