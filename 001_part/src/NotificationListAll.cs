/*
 * Builds a list of news buttons under a table. Each button stores its notification id as text, and
 * clicking it fetches that scripted notification. Each button is named from a per-instance
 * counter, and the table is repositioned after every new entry.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;

[Serializable]
public class NotificationListAll : MonoBehaviour
{
	public UITable container;

	public GenericButton buttonTemplate;

	public UISprite typeSprite;

	private int itemCounter;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual string GetID()
	{
		itemCounter++;
		// The counter is incremented before use, so names run "01", "02" and so on, and stay two
		// digits up to 99.
		return (itemCounter < 10) ? RuntimeServices.op_Addition("0", itemCounter) : RuntimeServices.op_Addition(string.Empty, itemCounter);
	}

	public virtual void SetNews(int id, string title, DateTime day, int type)
	{
		// The shared type sprite reflects only the most recent item; type 0 becomes "info-icon1".
		typeSprite.spriteName = RuntimeServices.op_Addition("info-icon", type + 1);
		GenericButton genericButton = (GenericButton)((GenericButton)UnityEngine.Object.Instantiate(buttonTemplate)).GetComponent("GenericButton");
		genericButton.gameObject.name = GetID();
		genericButton.SetText(day.ToString("M/dd") + "  " + title);
		genericButton.transform.parent = container.transform;
		genericButton.transform.localScale = buttonTemplate.transform.localScale;
		genericButton.customMessage = RuntimeServices.op_Addition(string.Empty, id);
		genericButton.gameObject.SetActive(true);
		container.Reposition();
		// The z position is reset after the table repositions the button, so it ends at 0.
		int z = 0;
		Vector3 localPosition = genericButton.transform.localPosition;
		Vector3 newLocalPosition = genericButton.transform.localPosition = new Vector3(localPosition.x, localPosition.y, z);
	}

	public virtual void OnHandleButton(string msg)
	{
		// The message is the id stored in customMessage by SetNews, parsed back to an int.
		StartCoroutine_Auto(Singleton<NetManager>.Instance.GetScriptedNotification(Convert.ToInt32(msg)));
	}

	public virtual void Main()
	{
	}
}
