/*
 * Fits a three-part box around a label. Resize takes the label's printed width times its local x
 * scale, minus margin. It places left pieces at minus half that width and right pieces at plus
 * half, and stretches center pieces to the width plus 2. SetText resizes straight away.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class ResizableTextBox : MonoBehaviour
{
	
	public UILabel label;
	
	public Transform[] boxLeft;
	public Transform[] boxCenter;
	public Transform[] boxRight;
	
	public float margin;
	
	public bool resizeAtStart;
	
	public virtual void Start ()
	{
		if (resizeAtStart)
		{
			Resize();
		}
	}
	
	public virtual void Resize ()
	{
		float newSize = label.font.CalculatePrintedSize(label.text, true, UIFont.SymbolStyle.None).x * label.transform.localScale.x;
		// Example: a printed width of 100 at scale 1 with margin 10 gives 90, so the sides sit at
		// ±45 and the center scale is 92.
		newSize -= margin;
		
		Transform elem = null;
		foreach (object leftItem in boxLeft)
		{
			elem = (Transform)RuntimeServices.Coerce(leftItem, typeof(Transform));
			elem.localPosition = new Vector3(-newSize / 2, elem.localPosition.y, elem.localPosition.z);
		}
		foreach (object centerItem in boxCenter)
		{
			elem = (Transform)RuntimeServices.Coerce(centerItem, typeof(Transform));
			elem.localScale = new Vector3(newSize + 2, elem.localScale.y, elem.localScale.z);
		}
		foreach (object rightItem in boxRight)
		{
			elem = (Transform)RuntimeServices.Coerce(rightItem, typeof(Transform));
			elem.localPosition = new Vector3(newSize / 2, elem.localPosition.y, elem.localPosition.z);
		}
	}
	
	public virtual void SetText (string msg)
	{
		label.text = msg;
		Resize();
	}

}
