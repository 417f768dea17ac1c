// Stand-in for NGUI 2.x's tweens: UITweener and TweenPosition, TweenScale, TweenRotation and
// TweenColor, running on the engine loop's frames.
using System;
using UnityEngine;

/// <summary>
/// Runs while enabled: after delay it moves its factor from 0 to 1 (or back, when played in
/// reverse) over duration, eased by method, and applies the value each frame. At the end it
/// applies the end value, disables itself and sends callWhenFinished to eventReceiver. Like
/// NGUI's, it runs on the unscaled frame step, so it goes on while Time.timeScale is 0.
/// </summary>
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

	private float factor;
	private bool forward = true;
	private float waited = -1f;

	public void Play(bool forward)
	{
		this.forward = forward;
		enabled = true;
	}

	/// <summary>Back to the start of the current direction, with the delay to wait again.</summary>
	public void Reset()
	{
		waited = -1f;
		factor = forward ? 0f : 1f;
		Sample(factor, false);
	}

	public void Sample(float factor, bool isFinished)
	{
		float f = Mathf.Clamp01(factor);
		switch (method)
		{
			case Method.EaseIn: f = 1f - Mathf.Cos(f * Mathf.PI * 0.5f); break;
			case Method.EaseOut: f = Mathf.Sin(f * Mathf.PI * 0.5f); break;
			case Method.EaseInOut: f = f - Mathf.Sin(f * Mathf.PI * 2f) / (Mathf.PI * 2f); break;
			case Method.BounceIn: f = 1f - Bounce(1f - f); break;
			case Method.BounceOut: f = Bounce(f); break;
		}
		OnUpdate(f);
	}

	public virtual void Update()
	{
		if (waited < 0f) waited = 0f;
		else waited += EngineLoop.step;
		if (waited < delay) return;
		factor += (forward ? 1f : -1f) * EngineLoop.step / Mathf.Max(duration, 0.0001f);
		bool finished = forward ? factor >= 1f : factor <= 0f;
		if (finished) factor = forward ? 1f : 0f;
		Sample(factor, finished);
		if (!finished) return;
		enabled = false;
		waited = -1f;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
	}

	// Applies the eased factor to the object.
	protected virtual void OnUpdate(float f) { }

	// A ball dropped from 1 bouncing to rest at 0, read upside down.
	private static float Bounce(float x)
	{
		if (x < 0.363636f) return 7.5625f * x * x;
		if (x < 0.727272f) { x -= 0.545454f; return 7.5625f * x * x + 0.75f; }
		if (x < 0.909090f) { x -= 0.818181f; return 7.5625f * x * x + 0.9375f; }
		x -= 0.954545f;
		return 7.5625f * x * x + 0.984375f;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float f) { transform.localPosition = from * (1f - f) + to * f; }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float f) { transform.localScale = from * (1f - f) + to * f; }
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float f) { transform.localRotation = Quaternion.Euler(from * (1f - f) + to * f); }
}

/// <summary>The colour of the widget on the object, or else of its renderer's material.</summary>
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void OnUpdate(float f)
	{
		Color c = from * (1f - f) + to * f;
		UIWidget widget = (UIWidget)GetComponent(typeof(UIWidget));
		if (widget != null) widget.color = c;
		else if (renderer != null && renderer.material != null) renderer.material.color = c;
	}
}
