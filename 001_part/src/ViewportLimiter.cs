using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Moves the widget back on screen horizontally, keeping margin from the edge.
/// </summary>
[System.Serializable]
public class ViewportLimiter : MonoBehaviour
{
	public int margin;

	private int halfWidth;

	public ViewportLimiter()
	{
		this.margin = 2;
	}

	public virtual void Start()
	{
		// The half width is read once at Start, so later screen size changes are not picked up.
		this.halfWidth = (int)(Utils.ScreenWidth() / 2f);
	}

	public virtual void Update()
	{
		Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(this.transform);
		// The left check scales bounds by SCREEN_RATIO. The right check scales them the same
		// way.
		if (!((float)this.transform.localPosition.x + bounds.min.x * Utils.SCREEN_RATIO() >= (float)(-this.halfWidth)))
		{
			float num = (float)this.transform.localPosition.x + -((float)this.transform.localPosition.x + bounds.min.x * Utils.SCREEN_RATIO()) - (float)this.halfWidth + (float)this.margin;
			Vector3 localPosition = this.transform.localPosition;
			float num2 = num;
			Vector3 vector = localPosition;
			Vector3 vector2 = vector;
			vector2.x = num2;
			Vector3 vector3;
			Vector3 vector4 = vector3 = vector2;
			this.transform.localPosition = vector3;
		}
		else if (!((float)this.transform.localPosition.x + bounds.max.x * Utils.SCREEN_RATIO() <= (float)this.halfWidth))
		{
			float num3 = (float)this.transform.localPosition.x - ((float)this.transform.localPosition.x + bounds.max.x * Utils.SCREEN_RATIO() - (float)this.halfWidth + (float)this.margin);
			Vector3 localPosition2 = this.transform.localPosition;
			float num4 = num3;
			Vector3 vector5 = localPosition2;
			Vector3 vector6 = vector5;
			vector6.x = num4;
			Vector3 vector7;
			Vector3 vector8 = vector7 = vector6;
			this.transform.localPosition = vector7;
		}
	}
}
