using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The scene tint: every sprite renderer that carries this component shows one shared colour.
/// Colorize fades that colour to a target over a time, Uncolorize fades it from a colour back to
/// the default, and Manager calls UpdateAll each frame to advance the fade and apply it. boss is
/// set while a boss wave runs, for the Hider objects that show only then.
/// </summary>
[System.Serializable]
public class Colorizer : MonoBehaviour
{
	[System.NonSerialized]
	public static bool boss;

	private static List<Colorizer> all = new List<Colorizer>();
	private static Color from = Color.white;
	private static Color to = Color.white;
	private static Color current = Color.white;
	private static float timer;
	private static float duration;

	public virtual void OnEnable()
	{
		all.Add(this);
	}

	public virtual void OnDisable()
	{
		all.Remove(this);
	}

	public static Color DefaultColor()
	{
		return Color.white;
	}

	public static void Colorize(Color c, float time)
	{
		from = current;
		to = c;
		timer = 0;
		duration = time;
	}

	public static void Uncolorize(Color c, float time)
	{
		from = c;
		to = DefaultColor();
		timer = 0;
		duration = time;
	}

	public static void UpdateAll()
	{
		// A zero time applies the target at once.
		timer += Time.deltaTime;
		current = (timer < duration) ? Color.Lerp(from, to, timer / duration) : to;
		foreach (Colorizer c in all)
		{
			(c.GetComponent("SpriteRenderer") as SpriteRenderer).color = current;
		}
	}
}
