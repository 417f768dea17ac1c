/*
 * Keeps a widget horizontally inside the screen. Each frame, its bounds are compared with half the
 * screen width and, if it crosses an edge, it is pushed back in with margin. The left edge is
 * checked first, so a widget wider than the screen is only aligned to the left.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityScript.Lang;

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
		// Computed once in Start, so later changes to the screen width are not picked up.
		this.halfWidth = (int)(Utils.ScreenWidth() / 2f);
	}

	public virtual void Update()
	{
		Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(this.transform);
		// The left check scales bounds by SCREEN_RATIO. The right check scales them the same
		// way.
		if (!(this.transform.localPosition.x + bounds.min.x * Utils.SCREEN_RATIO() >= -this.halfWidth))
		{
			Vector3 localPosition = this.transform.localPosition;
			// Places the left edge at -halfWidth + margin.
			localPosition.x = this.transform.localPosition.x + -(this.transform.localPosition.x + bounds.min.x * Utils.SCREEN_RATIO()) - this.halfWidth + this.margin;
			this.transform.localPosition = localPosition;
		}
		else if (!(this.transform.localPosition.x + bounds.max.x * Utils.SCREEN_RATIO() <= this.halfWidth))
		{
			Vector3 localPosition = this.transform.localPosition;
			// Places the right edge at halfWidth - margin. With halfWidth 320, margin 2, x 300 and
			// a scaled right extent of 50, x moves to 268 and the right edge to 318.
			localPosition.x = this.transform.localPosition.x - (this.transform.localPosition.x + bounds.max.x * Utils.SCREEN_RATIO() - this.halfWidth + this.margin);
			this.transform.localPosition = localPosition;
		}
	}
}
