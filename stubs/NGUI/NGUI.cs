// Stand-in for the NGUI 2.x user-interface library: widgets, panels, tables and the UI camera,
// as the game's scripts use them. Nothing is drawn: widgets keep their values, and the screen
// is a text dump of them. The tweens are in Tweens.cs.
using System;
using System.Collections.Generic;
using System.Text;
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

	public Color color { get; set; } = Color.white;
	public float alpha { get { return color.a; } set { Color c = color; c.a = value; color = c; } }
	public int depth { get; set; }
	private Pivot mPivot;

	/// <summary>
	/// As in NGUI, a new pivot on a widget in the scene leaves it where it is drawn: the object
	/// moves by as much as the pivot's move would shift its corner.
	/// </summary>
	public Pivot pivot
	{
		get { return mPivot; }
		set
		{
			Vector3 before = Corner();
			mPivot = value;
			if (gameObject.scene) transform.position += before - Corner();
		}
	}

	// Nothing is drawn, so there are no pixels to snap to.
	public virtual void MakePixelPerfect() { }

	// The bottom left corner of the unit square the pivot places, in the world.
	private Vector3 Corner()
	{
		return transform.TransformPoint(new Vector3(-((int)mPivot % 3) * 0.5f, ((int)mPivot / 3) * 0.5f - 1f, 0f));
	}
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

	/// <summary>
	/// A plain measure in font units: each character one unit wide, each line one unit high.
	/// </summary>
	public Vector2 CalculatePrintedSize(string text, bool encoding, SymbolStyle symbolStyle)
	{
		string[] lines = (text ?? "").Split('\n');
		int widest = 0;
		foreach (string line in lines) widest = Math.Max(widest, line.Length);
		return new Vector2(widest, lines.Length);
	}
}

public class UISprite : UIWidget
{
	public string spriteName { get; set; }
	public UIAtlas atlas { get; set; }
	private float mFillAmount = 1f;

	// As NGUI's, kept within 0..1.
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UIFilledSprite : UISprite
{
}

public class UILabel : UIWidget
{
	public string text { get; set; } = "";
	public UIFont font { get; set; }
	public Color effectColor { get; set; }
}

public class UITexture : UIWidget
{
	public Texture mainTexture { get; set; }
}

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange { get; set; }

	public float alpha { get; set; } = 1f;

	/// <summary>The alpha of this panel and of every panel under it.</summary>
	public void SetAlphaRecursive(float val, bool rebuildList)
	{
		foreach (Component p in GetComponentsInChildren(typeof(UIPanel), true)) ((UIPanel)p).alpha = val;
	}
}

/// <summary>
/// Lays its active children out in a column, sorted by name, each row as high as its widgets.
/// </summary>
public class UITable : MonoBehaviour
{
	public List<Transform> children
	{
		get
		{
			List<Transform> list = new List<Transform>();
			foreach (Transform t in transform) list.Add(t);
			list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
			return list;
		}
	}

	public void Reposition()
	{
		float y = 0f;
		foreach (Transform t in children)
		{
			if (!t.gameObject.activeSelf) continue;
			t.localPosition = new Vector3(t.localPosition.x, y, t.localPosition.z);
			y -= NGUIMath.CalculateRelativeWidgetBounds(transform, t).size.y;
		}
	}
}

/// <summary>
/// Lays its active children out in a row, sorted by name, one every cellWidth.
/// </summary>
public class UIGrid : MonoBehaviour
{
	public float cellWidth;

	public void Reposition()
	{
		List<Transform> list = new List<Transform>();
		foreach (Transform t in transform)
			if (t.gameObject.activeSelf) list.Add(t);
		list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		for (int i = 0; i < list.Count; i++)
			list[i].localPosition = new Vector3(i * cellWidth, 0f, list[i].localPosition.z);
	}
}

/// <summary>
/// Takes taps for the objects on the layers of eventReceiverMask (all by default), and gives
/// them OnPress and OnClick. Also dumps the screen.
/// </summary>
public class UICamera : MonoBehaviour
{
	public static bool stickyPress;
	public static GameObject hoveredObject;
	private static GameObject selectedObject;
	public static Vector2 lastTouchPosition;

	public LayerMask eventReceiverMask = -1;

	internal static bool Tap(string name)
	{
		GameObject go = GameObject.Find(name) ?? Under(name);
		if (go == null || !Array.Exists(Cameras(), c => (c.eventReceiverMask & (1 << go.layer)) != 0)) return false;
		// NGUI presses nothing whose colliders are all disabled.
		if (go.components.Exists(c => c is Collider) && !go.components.Exists(c => c is Collider && ((Collider)c).enabled)) return false;
		Vector3 p = go.transform.position;
		lastTouchPosition = new Vector2(Screen.width / 2f + p.x, Screen.height / 2f + p.y);
		hoveredObject = go;
		EngineLoop.SetPointer(lastTouchPosition, true);
		// As NGUI does, the pressed object becomes the selected one (an input takes the typing).
		if (selectedObject != go)
		{
			if (selectedObject) selectedObject.SendMessage("OnSelect", false, SendMessageOptions.DontRequireReceiver);
			selectedObject = go;
			go.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
		}
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		EngineLoop.Step();
		EngineLoop.SetPointer(lastTouchPosition, false);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		EngineLoop.Step();
		hoveredObject = null;
		return true;
	}

	// A name no object has may be the text of a label: the tap goes where it is drawn, to the
	// first active object with an enabled collider at that point (a letter tile's).
	private static GameObject Under(string text)
	{
		foreach (GameObject l in EngineLoop.objects.ToArray())
		{
			if (!l || !l.activeInHierarchy || !l.components.Exists(c => c is UILabel && ((UILabel)c).text == text)) continue;
			Vector3 p = l.transform.position;
			foreach (GameObject go in EngineLoop.objects.ToArray())
				if (go && go.activeInHierarchy && go.components.Exists(c => c is Collider && ((Collider)c).enabled)
					&& Mathf.Abs(go.transform.position.x - p.x) < 0.01f && Mathf.Abs(go.transform.position.y - p.y) < 0.01f) return go;
		}
		return null;
	}

	// As NGUI does, the keys pressed this frame go to the selected object as OnKey (a slider
	// steps with the arrows).
	void Update()
	{
		// As NGUI's, the first UI camera takes the keys.
		if (selectedObject && Cameras()[0] == this)
			foreach (KeyCode key in Input.keys) selectedObject.SendMessage("OnKey", key, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// The scene's root objects and the active objects under them, indented, with "label text"
	/// and [sprite name].
	/// </summary>
	internal static string Dump()
	{
		StringBuilder screen = new StringBuilder();
		foreach (GameObject go in EngineLoop.objects.ToArray())
			if (go && go.transform.parent == null) Dump(go.transform, 0, screen);
		return screen.ToString();
	}

	// An active object shows with what it draws: a label's text, a sprite's name. Objects that
	// draw nothing, and hold nothing that draws, are left out.
	private static bool Dump(Transform t, int depth, StringBuilder screen)
	{
		if (!t.gameObject.activeSelf) return false;
		StringBuilder line = new StringBuilder();
		line.Append(' ', depth * 2).Append(t.name);
		bool draws = false;
		foreach (Component c in t.GetComponents(typeof(UIWidget)))
		{
			UILabel label = c as UILabel;
			UISprite sprite = c as UISprite;
			// A disabled widget, or a wholly transparent one, draws nothing.
			if (!((UIWidget)c).enabled || ((UIWidget)c).color.a <= 0f) continue;
			if (label != null && label.text != null && label.text.Trim('\0', ' ') != "")
			{
				line.Append(" \"").Append(label.text.Replace("\n", "\\n")).Append('"');
				draws = true;
			}
			if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName))
			{
				// A filled sprite (a gauge), or one partly filled, shows how full it is.
				line.Append(" [").Append(sprite.spriteName).Append(c is UIFilledSprite || sprite.fillAmount < 1f ? " " + Mathf.Round(sprite.fillAmount * 100) + "%" : "").Append(']');
				draws = true;
			}
		}
		int at = screen.Length;
		screen.Append(line).Append('\n');
		bool below = false;
		foreach (Transform child in t) below |= Dump(child, depth + 1, screen);
		if (!draws && !below) screen.Length = at;
		return draws || below;
	}

	// The enabled UI cameras on active objects.
	private static UICamera[] Cameras()
	{
		List<UICamera> found = new List<UICamera>();
		foreach (GameObject go in EngineLoop.objects)
		{
			if (go && go.activeInHierarchy)
				foreach (Component c in go.transform.GetComponents(typeof(UICamera)))
					if (((UICamera)c).enabled) found.Add((UICamera)c);
		}
		return found.ToArray();
	}

	internal static void Reset()
	{
		stickyPress = false;
		hoveredObject = null;
		selectedObject = null;
		UIInput.current = null;
		lastTouchPosition = Vector2.zero;
	}
}

/// <summary>
/// The typed text; setting it shows it on the label.
/// </summary>
public class UIInput : MonoBehaviour
{
	public UILabel label;
	private string mText = "";

	// The input that takes what is typed: the one selected by the last tap.
	internal static UIInput current;

	public string text
	{
		get { return mText; }
		set
		{
			mText = value;
			if (label != null) label.text = value;
		}
	}

	public void OnSelect(bool isSelected)
	{
		if (isSelected) current = this;
		else if (current == this) current = null;
	}

	internal static void Type(string typed)
	{
		if (current) current.text += typed;
	}

	// Selected, it erases its last character with the backspace key, as NGUI's input does.
	void OnKey(KeyCode key)
	{
		if (key == KeyCode.Backspace && mText.Length > 0) text = mText.Substring(0, mText.Length - 1);
	}
}

public class UISlider : MonoBehaviour
{
	public float sliderValue { get; set; }

	// Selected, it steps by an eighth with the arrow keys, as NGUI's slider without steps does.
	void OnKey(KeyCode key)
	{
		float step = key == KeyCode.RightArrow || key == KeyCode.UpArrow ? 0.125f : key == KeyCode.LeftArrow || key == KeyCode.DownArrow ? -0.125f : 0f;
		sliderValue = Mathf.Clamp01(sliderValue + step);
	}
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

	// Nothing is scrolled here, so the panel is always at its start.
	public void ResetPosition() { }
}

/// <summary>
/// Widget bounds as NGUI 2.x has them: a widget is the unit square placed by its pivot and
/// sized by its scale.
/// </summary>
public static class NGUIMath
{
	public static Bounds CalculateRelativeWidgetBounds(Transform trans) { return CalculateRelativeWidgetBounds(trans, trans); }

	/// <summary>The bounds of the widgets under child, in root's space.</summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform root, Transform child)
	{
		Component[] widgets = child.GetComponentsInChildren(typeof(UIWidget));
		if (widgets.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
		Vector3 min = Vector3.one * float.MaxValue, max = Vector3.one * float.MinValue;
		foreach (Component c in widgets)
		{
			int pivot = (int)((UIWidget)c).pivot;
			float left = -(pivot % 3) * 0.5f, bottom = (pivot / 3) * 0.5f - 1f;
			for (int corner = 0; corner < 4; corner++)
			{
				Vector3 p = root.InverseTransformPoint(c.transform.TransformPoint(new Vector3(left + corner % 2, bottom + corner / 2, 0f)));
				min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
				max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
			}
		}
		return new Bounds((min + max) * 0.5f, max - min);
	}
}
