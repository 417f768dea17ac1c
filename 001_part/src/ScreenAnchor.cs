/*
 * Places and sizes an object relative to the screen. Awake or Start, chosen by initInAwake,
 * captures the x/y scale ratio and a screen ratio from Utils, then runs Exec once. Exec can
 * reparent the object, resets or pixel-perfects its scale and applies the screen ratio. It then
 * rescales TweenPosition endpoints, positions the object at the anchor through Utils, and
 * stretches or reshapes its scale. Init overwrites screenSize when ScreenAnchorController
 * broadcasts, so it only affects an Exec that runs afterwards.
 */
using System;
using UnityEngine;

[Serializable]
public class ScreenAnchor : MonoBehaviour
{
	public bool debug;
	
	public Vector3 anchor;
	public bool makePixelPerfect;
	public bool strechX;
	public bool strechY;
	public bool useScreenSizeX = true;
	public bool useScreenSizeY = true;
	public bool useFlagsForScale;
	/// <summary>
	/// Never changed from true, so x placement and stretching use Utils.GetFrameX and
	/// Utils.ScreenWidth rather than the raw screen.
	/// </summary>
	private bool useViewportFrame = true;
	public Vector2 screenSize = new Vector2(1f, 1f);
	public Vector2 objectSize = new Vector2(1, 1);
	public bool handleParent = true;
	public bool preserveRatio;
	public bool ignoreScale;
	public bool useScreenRatio;
	public bool useVerticalRatio;
	
	public bool updateTweenScale;
	public bool updateTweenPosFX;
	public bool updateTweenPosFY;
	public bool updateTweenPosTX;
	public bool updateTweenPosTY;
	
	public bool initInAwake;
	
	/// <summary>
	/// Captured before Exec changes the scale; preserveRatio uses it to rebuild the x scale from
	/// the y scale.
	/// </summary>
	private float ratio = 1;
	private float screen_ratio;
	
	public bool useXPos = true;
	public bool useYPos = true;
	public bool useZPos = true;
	
	public virtual void Awake ()
	{
		if (initInAwake)
		{
			ratio = (transform.localScale.x / transform.localScale.y);
			screen_ratio = (!useVerticalRatio) ? Utils.SCREEN_RATIO() : Utils.SCREEN_VRATIO;
			
			Exec();
		}
	}
	
	public virtual void Start ()
	{
		if (!initInAwake)
		{
			ratio = (transform.localScale.x / transform.localScale.y);
			screen_ratio = (!useVerticalRatio) ? Utils.SCREEN_RATIO() : Utils.SCREEN_VRATIO;
			Exec();
		}
	}
	
	public virtual void Exec ()
	{
		// Reparents under the last entry of ModalManager.textParent; this happens first, so every
		// local value below is relative to that parent.
		if (handleParent) this.transform.parent = Singleton<ModalManager>.Instance.textParent[Singleton<ModalManager>.Instance.textParent.Length - 1];
		
		if (makePixelPerfect)
			transform.SendMessage("MakePixelPerfect");
		else
			if (!ignoreScale) transform.localScale = Vector3.one;
		
		if (useScreenRatio)
		{
			transform.localScale = transform.localScale * screen_ratio;
			
			if (updateTweenScale)
			{
				TweenScale tsc = (TweenScale)this.transform.GetComponent("TweenScale");
				// Tween endpoints get the same factor, so a running TweenScale does not undo the
				// screen ratio.
				tsc.from *= screen_ratio;
				tsc.to *= screen_ratio;
			}
		}
		
		Component[] components;
		// Each flag multiplies that coordinate of every TweenPosition on this object by the anchor
		// value that the placement below uses.
		if (updateTweenPosFX || updateTweenPosTX || updateTweenPosFY || updateTweenPosTY)
		{
			components = this.transform.GetComponents(typeof(TweenPosition));
			
			if (updateTweenPosFX)
			{
				int i = 0;
				Component[] scomponents = components;
				for (int scomponentsLength = scomponents.Length; i < scomponentsLength; i++)
				{
					((TweenPosition)scomponents[i]).from.x *= ((!useViewportFrame) ? Utils.GetX(anchor.x) : Utils.GetFrameX(anchor.x)) * screenSize.x;
				}
			}
			
			if (updateTweenPosTX)
			{
				int i = 0;
				Component[] scomponents = components;
				for (int scomponentsLength = scomponents.Length; i < scomponentsLength; i++)
				{
					((TweenPosition)scomponents[i]).to.x *= ((!useViewportFrame) ? Utils.GetX(anchor.x) : Utils.GetFrameX(anchor.x)) * screenSize.x;
				}
			}
			
			if (updateTweenPosFY)
			{
				int i = 0;
				Component[] scomponents = components;
				for (int scomponentsLength = scomponents.Length; i < scomponentsLength; i++)
				{
					((TweenPosition)scomponents[i]).from.y *= (Utils.GetY(anchor.y)) * screenSize.y;
				}
			}
			
			if (updateTweenPosTY)
			{
				int i = 0;
				Component[] scomponents = components;
				for (int scomponentsLength = scomponents.Length; i < scomponentsLength; i++)
				{
					((TweenPosition)scomponents[i]).to.y *= (Utils.GetY(anchor.y)) * screenSize.y;
				}
			}
		}
		
		// Each axis is placed only when its use flag is set; z takes anchor.z unconverted.
		if (useXPos) transform.localPosition = new Vector3(((!useViewportFrame) ? Utils.GetX(anchor.x) : Utils.GetFrameX(anchor.x)) * screenSize.x, transform.localPosition.y, transform.localPosition.z);
		if (useYPos) transform.localPosition = new Vector3(transform.localPosition.x, (Utils.GetY(anchor.y)) * screenSize.y, transform.localPosition.z);
		if (useZPos) transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, anchor.z);
		
		if (strechX)
		{
			// Width rounds up: frame width times screenSize.x (or 1 when useScreenSizeX is off)
			// times objectSize.x; for example 1280 × 0.5 × 1 gives 640.
			int nval = (int)Mathf.CeilToInt(((!useViewportFrame) ? Screen.width : Utils.ScreenWidth()) * ((useScreenSizeX) ? screenSize.x : 1f) * objectSize.x);
			transform.localScale = new Vector3(nval, transform.localScale.y, transform.localScale.z);
		}
		if (strechY)
		{
			// Height uses the raw Screen.height, not a frame size.
			int nval = (int)Mathf.CeilToInt(Screen.height * ((useScreenSizeY) ? screenSize.y : 1f) * objectSize.y);
			transform.localScale = new Vector3(transform.localScale.x, nval, transform.localScale.z);
		}
		
		if (preserveRatio)
		{
			// Example: ratio 2 with a y scale of 50 gives an x scale of 100.
			int nval = (int)Mathf.CeilToInt(transform.localScale.y * ratio);
			transform.localScale = new Vector3(nval, transform.localScale.y, transform.localScale.z);
		}
	}
	
	public virtual void Init (Vector2 vec)
	{
			// With useFlagsForScale, an axis is copied only when its useScreenSize flag is set;
			// otherwise both axes are copied.
			if ((!useFlagsForScale) || (useScreenSizeX)) screenSize.x = vec.x;
			if ((!useFlagsForScale) || (useScreenSizeY)) screenSize.y = vec.y;
	}
	
	public virtual void Dbg (object msg)
	{
		if (debug) Debug.Log(msg);
	}
}
