/*
 * Drives its own x position, either eased between two values by MoveFromTo or MoveDistance, or
 * scrolled at defaultSpeed. It then places each layer at its recorded start position plus this
 * object's position times per-layer factors. It can also tint the layers toward targetColor by
 * colorRatio and scale them between one and this object's scale. Start registers the component
 * with Manager and records anchors. factors, verticalFactors and scaleFactors are indexed per
 * layer and must be at least as long as layers. The static moving flag is true while an eased move
 * runs.
 */
using System;
using UnityEngine;

[Serializable]
public class Parallax : MonoBehaviour
{
	public Transform[] layers;

	public float[] factors;

	public float[] verticalFactors;

	public float defaultSpeed;

	public bool useColor;

	public Color targetColor;

	public float colorRatio;

	public bool useScale;

	public float[] scaleFactors;

	private Color[] defaultColors;

	private Vector2[] anchors;

	private float from;

	private float to;

	private float timer;

	private float timerMax;

	[NonSerialized]
	public static bool moving;

	public Parallax()
	{
		targetColor = Color.white;
	}

	public virtual void Start()
	{
		Singleton<Manager>.Instance.parallax = this;
		// Anchors are taken once, and Update sets the layers as offsets from them each frame, so
		// the offsets do not accumulate.
		anchors = new Vector2[layers.Length];
		int index = 0;
		Transform[] array = layers;
		int i = 0;
		int count = array.Length;
		while (i < count)
		{
			Transform layer = array[i];
			anchors[index] = layer.localPosition;
			index++;
			i++;
		}
		if (!useColor)
		{
			return;
		}
		defaultColors = new Color[layers.Length];
		index = 0;
		Transform[] array2 = layers;
		int j = 0;
		int count2 = array2.Length;
		while (j < count2)
		{
			Transform colorLayer = array2[j];
			// Built only when useColor is set, which is the same flag Update checks before reading
			// it; every layer then needs a SpriteRenderer.
			defaultColors[index] = ((SpriteRenderer)colorLayer.GetComponent("SpriteRenderer")).color;
			index++;
			j++;
		}
	}

	public virtual void Update()
	{
		int index;
		Vector2 position;
		if (!(timer <= 0f))
		{
			timer -= Time.deltaTime;
			// 1 - timer/timerMax rises from 0 to 1; for from 0 and to 100, halfway through gives x
			// = 50.
			float movedX = Mathf.SmoothStep(from, to, 1f - timer / timerMax);
			Vector3 movedPosition = transform.localPosition;
			movedPosition.x = movedX;
			transform.localPosition = movedPosition;
			if (!(timer > 0f))
			{
				timer = 0f;
				moving = false;
			}
		}
		else if (defaultSpeed != 0f)
		{
			// Constant scrolling runs only when no eased move is active.
			float scrolledX = transform.localPosition.x + Time.deltaTime * defaultSpeed;
			Vector3 scrolledPosition = transform.localPosition;
			scrolledPosition.x = scrolledX;
			transform.localPosition = scrolledPosition;
		}
		index = 0;
		position = transform.localPosition;
		int i = 0;
		Transform[] array = layers;
		int count = array.Length;
		while (i < count)
		{
			Transform layer = array[i];
			// A factor of 0 leaves the layer's x alone; otherwise, for anchor x 10, position x -50
			// and factor 0.5, x = 10 - 25 = -15. The vertical position is always written.
			if (factors[index] != 0f)
			{
				float layerX = anchors[index].x + position.x * factors[index];
				Vector3 horizontalPosition = layer.localPosition;
				horizontalPosition.x = layerX;
				layer.localPosition = horizontalPosition;
			}
			float layerY = anchors[index].y + position.y * verticalFactors[index];
			Vector3 verticalPosition = layer.localPosition;
			verticalPosition.y = layerY;
			layer.localPosition = verticalPosition;
			index++;
			i++;
		}
		if (useColor)
		{
			index = 0;
			int j = 0;
			Transform[] array2 = layers;
			int count2 = array2.Length;
			while (j < count2)
			{
				Transform colorLayer = array2[j];
				((SpriteRenderer)colorLayer.GetComponent("SpriteRenderer")).color = Color.Lerp(defaultColors[index], targetColor, colorRatio);
				index++;
				j++;
			}
		}
		if (!useScale)
		{
			return;
		}
		index = 0;
		// Copies the x scale into y and z so the root scales uniformly. Each layer then lerps from
		// one toward that by its factor: 0 keeps 1, 1 matches the root, and 0.5 with a root of 2
		// gives 1.5.
		float scaleY = transform.localScale.x;
		Vector3 localScale = transform.localScale;
		localScale.y = scaleY;
		transform.localScale = localScale;
		float scaleZ = transform.localScale.x;
		Vector3 localScale2 = transform.localScale;
		localScale2.z = scaleZ;
		transform.localScale = localScale2;
		int k = 0;
		Transform[] array3 = layers;
		int count3 = array3.Length;
		while (k < count3)
		{
			Transform scaleLayer = array3[k];
			scaleLayer.localScale = Vector3.Lerp(Vector3.one, transform.localScale, scaleFactors[index]);
			index++;
			k++;
		}
	}

	public virtual void MoveFromTo(float f, float t, float time)
	{
		from = f;
		to = t;
		timer = time;
		timerMax = time;
		moving = true;
	}

	public virtual void MoveDistance(float d, float time)
	{
		// The move is relative to the current x, so a call during a move starts from where the
		// object is now.
		from = transform.localPosition.x;
		to = transform.localPosition.x + d;
		timer = time;
		timerMax = time;
		moving = true;
	}

	public virtual void Main()
	{
	}
}
