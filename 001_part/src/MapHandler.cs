using UnityEngine;

/// <summary>
/// Sits on each map prefab and keeps, in statics, what the player picked on the maps: a button of
/// the main map picks an area, whose sub map opens next; a button of a sub map picks a stage, whose
/// quest list follows. The buttons (MapButton, named "MapButton" and a 1-based number) send their
/// name here when pressed.
/// </summary>
[System.Serializable]
public class MapHandler : MonoBehaviour
{
	[System.NonSerialized]
	public static string selectedArea = string.Empty;
	[System.NonSerialized]
	public static int selectedAreaId;
	[System.NonSerialized]
	public static string selectedAreaName = string.Empty;
	[System.NonSerialized]
	public static string selectedButton = string.Empty;
	[System.NonSerialized]
	public static string selectedStage = string.Empty;
	[System.NonSerialized]
	public static int selectedStageId;
	[System.NonSerialized]
	public static string selectedStageName = string.Empty;
	[System.NonSerialized]
	public static bool isEvent;
	[System.NonSerialized]
	public static bool forceUnlock;

	// The "you are here" mark that WhereAmI puts on a button.
	public Transform marker;

	/// <summary>
	/// The name shown is the text of the button's child "Label" (the GenericButton keeps no label,
	/// which Start would fill from the text table). A new area forgets the stage button, so its
	/// sub map points at the next stage.
	/// </summary>
	public virtual void OnButtonPressed(string button)
	{
		MapButton b = FindButton(button);
		string name = (b.transform.FindChild("Label").GetComponent("UILabel") as UILabel).text;
		isEvent = false;
		if (b.type == MAP_TYPE.MAIN)
		{
			selectedAreaId = b.id;
			selectedArea = b.load;
			selectedAreaName = name;
			selectedButton = string.Empty;
			Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.MENU1;
		}
		else
		{
			selectedStageId = b.id;
			selectedStage = b.load;
			selectedStageName = name;
			selectedButton = button;
			Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.EVENT_VERIFY;
		}
		TutorialManager.Trigger(TUTO_TRIGGER.MAP_BUTTON_PRESSED);
		Singleton<HudManager>.Instance.HideSubMenu(0);
	}

	/// <summary>
	/// Scrolls the map sideways so the numbered button stands in the middle of the list panel.
	/// </summary>
	public virtual void Center(int number)
	{
		Transform b = FindButton("MapButton" + number).transform;
		transform.localPosition = new Vector3(-b.localPosition.x * transform.localScale.x, transform.localPosition.y, transform.localPosition.z);
	}

	public virtual void WhereAmI(string button)
	{
		marker.parent = FindButton(button).transform;
		marker.localPosition = Vector3.zero;
	}

	private MapButton FindButton(string button)
	{
		foreach (MapButton b in GetComponentsInChildren(typeof(MapButton)))
		{
			if (b.gameObject.name == button) return b;
		}
		return null;
	}
}
