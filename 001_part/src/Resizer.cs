/*
 * Fits backgrounds to the height of the content's widget bounds. Update runs Init every frame
 * while content is set. Init sets each rescaleList y scale to that height plus two margins and
 * moves each repositionList item down by the same amount. If center is on, it also lifts content
 * by half the height.
 */
using System;
using UnityEngine;

[Serializable]
public class Resizer : MonoBehaviour
{
	
	public Transform content;
	public Transform[] rescaleList;
	public Transform[] repositionList;
	public float margin;
	public bool center;
	
	public Resizer ()
	{
		center = true;
	}
	
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
		if (content != null)
		{
			Init();
		}
	}
	
	public virtual void Init ()
	{
		Bounds cb = NGUIMath.CalculateRelativeWidgetBounds(content);
		
		for (int i = 0; i < rescaleList.Length; i++)
		{
			// Example: a bounds height of 100 with margin 10 gives a y scale of 120 and a
			// reposition y of -120.
			rescaleList[i].localScale = new Vector3(rescaleList[i].localScale.x, cb.size.y + (margin * 2), rescaleList[i].localScale.z);
		}
		for (int j = 0; j < repositionList.Length; j++)
		{
			repositionList[j].localPosition = new Vector3(repositionList[j].localPosition.x, -(cb.size.y + (margin * 2)), repositionList[j].localPosition.z);
		}
		
		if (center)
		{
			content.localPosition = new Vector3(content.localPosition.x, cb.size.y / 2, content.localPosition.z);
			transform.localPosition = new Vector3(transform.localPosition.x, content.localPosition.y + (margin / 2), transform.localPosition.z);
		}
	}
	
	public virtual void SetContent (Transform tr)
	{
		content = tr;
		Init();
	}

}
