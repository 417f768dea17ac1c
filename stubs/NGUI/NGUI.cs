// Stand-in for the NGUI 2.x user-interface library: widgets, panels, tables, tweens and the UI
// camera, declared as the game's scripts use them.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight
	}

	public Color color { get; set; }
	public float alpha { get; set; }
	public int depth { get; set; }
	public Pivot pivot { get; set; }

	public virtual void MakePixelPerfect() { }
}

public class UIAtlas : MonoBehaviour
{
	public UIAtlas replacement { get; set; }
}

public class UIFont : MonoBehaviour
{
	public enum SymbolStyle
	{
		None,
		Uncolored,
		Colored
	}

	public Vector2 CalculatePrintedSize(string text, bool encoding, SymbolStyle symbolStyle) { return Vector2.zero; }
}

public class UISprite : UIWidget
{
	public string spriteName { get; set; }
	public UIAtlas atlas { get; set; }
	public float fillAmount { get; set; }
}

public class UIFilledSprite : UISprite
{
}

public class UILabel : UIWidget
{
	public string text { get; set; }
	public UIFont font { get; set; }
	public Color effectColor { get; set; }
	public int lineWidth { get; set; }
	public float lineHeight { get; set; }
}

public class UITexture : UIWidget
{
	public Texture mainTexture { get; set; }
}

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange { get; set; }

	public float alpha { get; set; }

	public void SetAlphaRecursive(float val, bool rebuildList) { }
}

public class UITable : MonoBehaviour
{
	public List<Transform> children { get { return new List<Transform>(); } }

	public void Reposition() { }
}

public class UIGrid : MonoBehaviour
{
	public float cellWidth;
	public float cellHeight;

	public void Reposition() { }
}

public class UICamera : MonoBehaviour
{
	public static bool stickyPress;
	public static GameObject hoveredObject;
	public static Vector2 lastTouchPosition;

	public LayerMask eventReceiverMask;
}

public class UIInput : MonoBehaviour
{
	public UILabel label;
	public string text { get; set; }
}

public class UISlider : MonoBehaviour
{
	public float sliderValue { get; set; }
}

public class UIDraggablePanel : MonoBehaviour
{
	public enum DragEffect
	{
		None,
		Momentum,
		MomentumAndSpring
	}

	public Vector3 scale;
	public DragEffect dragEffect;
	public bool disableDragIfFits;

	public void ResetPosition() { }
}

public class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut,
		BounceIn,
		BounceOut
	}

	public Method method;
	public float duration = 1f;
	public float delay;
	public GameObject eventReceiver;
	public string callWhenFinished;

	public void Play(bool forward) { }
	public void Reset() { }
	public void Sample(float factor, bool isFinished) { }
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
}

public class TweenScale : UITweener
{
	public Vector3 from;
	public Vector3 to;
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;
}

public class TweenColor : UITweener
{
	public Color from;
	public Color to;
}

public static class NGUIMath
{
	public static Bounds CalculateRelativeWidgetBounds(Transform root, Transform child) { return new Bounds(); }
	public static Bounds CalculateRelativeWidgetBounds(Transform trans) { return new Bounds(); }
}
