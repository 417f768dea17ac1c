/*
 * Fades alpha in or out with a smoothstep curve, either on the renderer's material up to
 * defaultAlpha or on every child UISprite up to 1. FadeIn, FadeOut and FadeInOut set timer,
 * timerMax, direction and an optional notification, which Update sends to Manager when the fade
 * ends. A zero duration applies the end state at once, and FadeInOut makes Update reverse into a
 * fade-out after the fade-in.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Fade : MonoBehaviour
{
	public bool useMaterialAlpha;

	private float timer;

	private float timerMax;

	private bool direction = true;

	private int notificationId = -1;

	private int action;

	public float defaultAlpha = 1f;

	public virtual void Update()
	{
		if (!(timer <= 0f))
		{
			timer -= Time.deltaTime;
			if (useMaterialAlpha)
			{
				Color color;
				if (direction)
				{
					color = base.renderer.material.color;
					// Progress 1 - timer/timerMax runs from 0 to 1: a 2 s fade with 0.5 s left
					// gives 0.75, which smoothstep turns into 0.84 of defaultAlpha.
					color.a = Mathf.SmoothStep(0f, defaultAlpha, 1f - timer / timerMax);
					base.renderer.material.color = color;
				}
				else
				{
					color = base.renderer.material.color;
					color.a = Mathf.SmoothStep(defaultAlpha, 0f, 1f - timer / timerMax);
					base.renderer.material.color = color;
				}
			}
			else
			{
				Component[] componentsInChildren = GetComponentsInChildren(typeof(UISprite));
				int i = 0;
				for (int length = componentsInChildren.Length; i < length; i++)
				{
					Color color;
					if (direction)
					{
						color = ((UISprite)componentsInChildren[i]).color;
						color.a = Mathf.SmoothStep(0f, 1f, 1f - timer / timerMax);
						((UISprite)componentsInChildren[i]).color = color;
					}
					else
					{
						color = ((UISprite)componentsInChildren[i]).color;
						color.a = Mathf.SmoothStep(1f, 0f, 1f - timer / timerMax);
						((UISprite)componentsInChildren[i]).color = color;
					}
				}
			}
			if (!(timer <= 0f))
			{
				return;
			}
			// Clamping to 0 stops Update from doing work on later frames unless action 1 below
			// starts the timer again.
			timer = 0f;
			if (notificationId > -1)
			{
				Singleton<Manager>.Instance.OnNotify((NOTIFICATION)notificationId);
			}
			if (useMaterialAlpha && !direction)
			{
				base.renderer.enabled = false;
			}
			// For FadeInOut the notification was already sent at the end of the fade-in; clearing
			// notificationId keeps the fade-out silent.
			if (action == 1)
			{
				timer = timerMax;
				direction = !direction;
				notificationId = -1;
				action = 0;
			}
		}
	}

	public virtual void FadeIn(float duration, int notification)
	{
		action = 0;
		// Zero duration sets full alpha and notifies at once, and leaves any running timer
		// untouched.
		if (duration == 0f)
		{
			if (useMaterialAlpha)
			{
				Color color = base.renderer.material.color;
				color.a = defaultAlpha;
				base.renderer.material.color = color;
			}
			else
			{
				Component[] componentsInChildren = GetComponentsInChildren(typeof(UISprite));
				for (int i = 0; i < componentsInChildren.Length; i++)
				{
					Color color = ((UISprite)componentsInChildren[i]).color;
					color.a = 1f;
					((UISprite)componentsInChildren[i]).color = color;
				}
			}
			base.renderer.enabled = true;
			if (notification > -1)
			{
				Singleton<Manager>.Instance.OnNotify((NOTIFICATION)notification);
			}
			return;
		}
		timer = duration;
		timerMax = duration;
		direction = true;
		notificationId = notification;
		if (useMaterialAlpha)
		{
			base.renderer.enabled = true;
		}
	}

	public virtual void FadeOut(float duration, int notification)
	{
		action = 0;
		if (duration == 0f)
		{
			// An instant fade-out only disables the renderer and leaves sprite alphas as they are.
			base.renderer.enabled = false;
			if (notification > -1)
			{
				Singleton<Manager>.Instance.OnNotify((NOTIFICATION)notification);
			}
			return;
		}
		timer = duration;
		timerMax = duration;
		direction = false;
		notificationId = notification;
		if (useMaterialAlpha)
		{
			base.renderer.enabled = true;
		}
	}

	public virtual void FadeInOut(float duration, int notification)
	{
		FadeIn(duration, notification);
		if (duration != 0f)
		{
			// Set after FadeIn because FadeIn resets action to 0; with zero duration there is
			// nothing to reverse.
			action = 1;
		}
	}

	public virtual void SetColor(Color param)
	{
		// Keeps the current alpha, so a colour change does not disturb a running fade.
		param.a = base.renderer.material.color.a;
		base.renderer.material.color = param;
	}

	public virtual void Reset()
	{
		// Stops any running fade without sending its notification, and leaves the material white,
		// fully transparent and hidden.
		timer = 0f;
		timerMax = 0f;
		base.renderer.material.color = Color.white;
		Color color = base.renderer.material.color;
		color.a = 0f;
		base.renderer.material.color = color;
		base.renderer.enabled = false;
	}

	public virtual void Main()
	{
	}
}
