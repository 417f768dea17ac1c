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
	public Pivot pivot { get; set; }

	// Nothing is drawn, so there are no pixels to snap to.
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
	public float fillAmount { get; set; } = 1f;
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
	public static Vector2 lastTouchPosition;

	public LayerMask eventReceiverMask = -1;

	internal static bool Tap(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null || !Array.Exists(Cameras(), c => (c.eventReceiverMask & (1 << go.layer)) != 0)) return false;
		Vector3 p = go.transform.position;
		lastTouchPosition = new Vector2(Screen.width / 2f + p.x, Screen.height / 2f + p.y);
		hoveredObject = go;
		EngineLoop.SetPointer(lastTouchPosition, true);
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		EngineLoop.Step();
		EngineLoop.SetPointer(lastTouchPosition, false);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		EngineLoop.Step();
		hoveredObject = null;
		return true;
	}

	/// <summary>
	/// Each UI root (the top object above a UI camera; all roots when there is none) and the
	/// active objects under it, indented, with "label text" and [sprite name].
	/// </summary>
	internal static string Dump()
	{
		List<Transform> roots = new List<Transform>();
		foreach (UICamera c in Cameras())
		{
			Transform t = c.transform;
			while (t.parent != null) t = t.parent;
			if (!roots.Contains(t)) roots.Add(t);
		}
		if (roots.Count == 0)
			roots = EngineLoop.objects.FindAll(go => go && go.transform.parent == null).ConvertAll(go => go.transform);
		StringBuilder screen = new StringBuilder();
		foreach (Transform root in roots) Dump(root, 0, screen);
		return screen.ToString();
	}

	private static void Dump(Transform t, int depth, StringBuilder screen)
	{
		if (!t.gameObject.activeSelf) return;
		screen.Append(' ', depth * 2).Append(t.name);
		foreach (Component c in t.GetComponents(typeof(UIWidget)))
		{
			if (c is UILabel) screen.Append(" \"").Append(((UILabel)c).text.Replace("\n", "\\n")).Append('"');
			if (c is UISprite) screen.Append(" [").Append(((UISprite)c).spriteName).Append(']');
		}
		screen.Append('\n');
		foreach (Transform child in t) Dump(child, depth + 1, screen);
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

	public string text
	{
		get { return mText; }
		set
		{
			mText = value;
			if (label != null) label.text = value;
		}
	}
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
