/*
 * Builds a scrollable notification by cloning a text, banner or button template into a table
 * container, one call per item. Each clone gets a sequential name from GetID and is passed to
 * Resize, which repositions the table and grows the container's box collider down to the lowest
 * item seen so far, so the scroll area only expands. InitNotification shows the Close child for
 * types 0 to 4. OnHandleButton either scrolls back to the top or opens a browser.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ScriptedNotification : MonoBehaviour
{
	public UITable container;
	public UIDraggablePanel scroller;
	public  UILabel labelTemplate;
	public UITexture bannerTemplate;
	public  GenericButton buttonTemplate;
	public  UILabel title;
	
	private string content;
	private int itemId;
	private float height;
	
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
	}
	
	public virtual string GetID ()
	{
		// The counter is incremented before use, so the first ID is "01". Values 1 to 9 get a
		// leading zero; 10 and above come back unpadded, e.g. 12 gives "12".
		itemId++;
		return ((itemId < 10) ? "0" : "") + itemId;
	}
	
	public virtual void InitNotification (int type)
	{
		// Every type from 0 to 4 falls through to the Close activation below; any other value
		// returns without showing it.
		switch(type)
		{
		case 0:
			break;
		case 1:
			break;
		case 2:
			break;
		case 3:
			break;
		case 4:
			break;
		default:
			return;
		}
		transform.FindChild("Close").gameObject.SetActive(true);
	}
	
	public virtual void Resize (Transform clone)
	{
		container.Reposition();
		// Items stack downward with negative local y. For example, localPosition.y = -120 and
		// localScale.y = 40 give a bottom edge 160 units below the origin.
		float newHeight = -clone.localPosition.y + clone.localScale.y;
		// Height only ever grows, so an item that ends above the current bottom leaves the
		// collider unchanged.
		if (newHeight > height)
		{
			height = newHeight;
			// Centering at -newHeight/2 makes the collider span from 0 down to -newHeight, e.g.
			// centre -80 for a height of 160.
			float pos = -newHeight / 2;
			(container.collider as BoxCollider).center = new Vector3((container.collider as BoxCollider).center.x, pos, (container.collider as BoxCollider).center.z);
			(container.collider as BoxCollider).size = new Vector3((container.collider as BoxCollider).size.x, newHeight, (container.collider as BoxCollider).size.z);
		}
	}
	
	public virtual void SetString (string content, float size, string color, string link)
	{
		UILabel copy = (UILabel)((UILabel)Instantiate(labelTemplate)).GetComponent("UILabel");
		copy.gameObject.name = GetID();
		// The color string is wrapped in brackets as an inline color tag, so color "ff0000" and
		// content "Hi" give "[ff0000]Hi".
		copy.text = "[" + color + "]" + content;
		copy.transform.parent = container.transform;
		copy.transform.localPosition = new Vector3(copy.transform.localPosition.x, copy.transform.localPosition.y, 0);
		// size is a multiplier on the template's scale, so 1 keeps the template size.
		copy.transform.localScale = labelTemplate.transform.localScale * size;
		// "#none" means no link. Otherwise the label's collider is enabled, sized to the printed
		// text with depth 2, then shifted right by half its width so its left side sits at the
		// label's origin.
		if (link != "#none")
		{
			copy.collider.enabled = true;
			((NotificationLink)copy.GetComponent("NotificationLink")).url = link;
			(copy.GetComponent("BoxCollider") as BoxCollider).size = copy.font.CalculatePrintedSize(content, true, UIFont.SymbolStyle.None);
			(copy.GetComponent("BoxCollider") as BoxCollider).size = new Vector3((copy.GetComponent("BoxCollider") as BoxCollider).size.x, (copy.GetComponent("BoxCollider") as BoxCollider).size.y, 2);
			(copy.GetComponent("BoxCollider") as BoxCollider).center = new Vector3((copy.GetComponent("BoxCollider") as BoxCollider).size.x/2, (copy.GetComponent("BoxCollider") as BoxCollider).center.y, (copy.GetComponent("BoxCollider") as BoxCollider).center.z);
		}
		Resize(copy.transform);
	}
	
	public virtual  IEnumerator SetImage (string url, int width, int height, string link)
	{
		UITexture clone = (UITexture)((UITexture)Instantiate(bannerTemplate)).GetComponent("UITexture");
		clone.gameObject.name = GetID();
		clone.transform.parent = container.transform;
		int zValue = 0;
		Vector3 v1 = clone.transform.localPosition;
		v1.z = zValue;
		clone.transform.localPosition = v1;
		// The requested pixel size is applied before the download starts, so Resize reserves the
		// banner's space immediately.
		clone.transform.localScale = new Vector3((float)width, (float)height, 1);
		clone.enabled = true;
		if (link != "#none")
		{
			clone.collider.enabled = true;
			((NotificationLink)clone.GetComponent("NotificationLink")).url = link;
			int bcValue = 2;
			Vector3 v3 = (clone.GetComponent("BoxCollider") as BoxCollider).size;
			v3.z = bcValue;
			(clone.GetComponent("BoxCollider") as BoxCollider).size = v3;
		}
		Resize(clone.transform);
		WWW www = new WWW(url);
		// The download yields across frames, and the clone may be destroyed in the meantime, so
		// the texture is applied only if it still exists.
		yield return www;
		if (clone != null)
		{
			clone.mainTexture = www.textureNonReadable;
			clone.mainTexture.wrapMode = TextureWrapMode.Clamp;
		}
	}
	
	public virtual void SetLink (string label, string url, int type)
	{
		GenericButton clone = (GenericButton)((GenericButton)Instantiate(buttonTemplate)).GetComponent("GenericButton");
		clone.gameObject.name = GetID();
		clone.SetText(label);
		clone.transform.parent = container.transform;
		clone.transform.localScale = buttonTemplate.transform.localScale;
		// The link target is carried on the button as its custom message.
		clone.customMessage = url;
		clone.gameObject.SetActive(true);
		Resize(clone.transform);
		int zValue = 0;
		Vector3 v1 = clone.transform.localPosition;
		v1.z = zValue;
		clone.transform.localPosition = v1;
		int bcValue = 2;
		// The button's collider lives on its "BG" child and gets the same depth of 2 as the other
		// link colliders.
		Vector3 v3 = (clone.transform.FindChild ("BG").collider as BoxCollider).size;
		v3.z = bcValue;
		(clone.transform.FindChild ("BG").collider as BoxCollider).size = v3;
	}
	
	public virtual void SetTitle(string titleStr)
	{
		title.text = titleStr;
	}
	
	public virtual void OnHandleButton (string msg)
	{
		// Messages starting with "#" scroll the panel back to its start; anything else is passed
		// to NetManager to open in a browser.
		if (msg.Substring(0,1) == "#")
			scroller.ResetPosition();
		else
			Singleton<NetManager>.Instance.OpenBrowser(msg);
	}
	
	public virtual void Main ()
	{
	}
}
