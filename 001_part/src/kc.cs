using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Screen flash sprite. Its alpha is the product of all active flash events and is 0 when none are
/// active. It sits on the flash template that HudManager.Flash copies, and is driven by the
/// messages Flash sends: Init, SetRegister, SetCallback and StartSequence, then Release.
/// </summary>
[Serializable]
public class kc : MonoBehaviour
{
	public UnityScript.Lang.Array events;

	private float alpha;

	private UISprite sprite;

	private float[] register = new float[2];

	private string callback = "OnFlashAction";

	private bool released;

	/// <summary>
	/// Sent by HudManager.Flash before anything else, since the copy's Start would come too late.
	/// </summary>
	public virtual void Init()
	{
		events = new UnityScript.Lang.Array();
		sprite = (UISprite)(object)GetComponent("UISprite");
	}

	public virtual void Update()
	{
		if (events.length > 0)
		{
			alpha = 1f;
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(new UnityScript.Lang.Array(events));
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				object obj = (FlashEvent)((!(current is FlashEvent)) ? RuntimeServices.Coerce(current, typeof(FlashEvent)) : current);
				((FlashEvent)obj).timer += (float)((FlashEvent)obj).dir * TimeManager.deltaTime;
				UnityRuntimeServices.Update(enumerator, (FlashEvent)obj);
				((FlashEvent)obj).alpha = ((FlashEvent)obj).timer / ((FlashEvent)obj).duration;
				UnityRuntimeServices.Update(enumerator, (FlashEvent)obj);
				alpha *= ((FlashEvent)obj).alpha;
				UnityRuntimeServices.Update(enumerator, (FlashEvent)obj);
				// Once a rising flash reaches full, this transform and its action go once to the
				// callback on HudManager, and the flash holds until Release. The event is removed
				// only after it has fallen back to 0.
				if (((FlashEvent)obj).dir > 0 && !(((FlashEvent)obj).timer < ((FlashEvent)obj).duration))
				{
					((FlashEvent)obj).dir = 0;
					ArrayList arrayList = new ArrayList();
					arrayList.Add(base.transform);
					arrayList.Add(((FlashEvent)obj).action);
					UnityRuntimeServices.Update(enumerator, (FlashEvent)obj);
					Singleton<HudManager>.Instance.SendMessage(callback, arrayList);
				}
				else
				{
					if (((FlashEvent)obj).dir >= 0 || !(((FlashEvent)obj).timer <= 0f))
					{
						continue;
					}
					// The loop runs over a copy, so removing from events does not disturb it.
					events.Remove(obj);
					UnityRuntimeServices.Update(enumerator, (FlashEvent)obj);
				}
			}
		}
		else
		{
			// A released flash is done once its last event has faded out.
			if (released)
			{
				Destroy(gameObject);
			}
			alpha = 0f;
			Color color = sprite.color;
			color.a = alpha;
			sprite.color = color;
		}
		// With no events, the sprite alpha was set to 0 above. Otherwise it is written only when
		// the product is greater than 0.
		if (alpha > 0f)
		{
			Color color = sprite.color;
			color.a = alpha;
			sprite.color = color;
		}
	}

	public virtual void Flash(float duration, FLASH_TYPE type, int fadetype)
	{
		FlashEvent flashEvent = new FlashEvent();
		// Half the duration is used for each direction, so the whole flash lasts the given
		// duration.
		flashEvent.duration = duration / 2f;
		flashEvent.action = type;
		if (fadetype == 1)
		{
			flashEvent.fadeInOut = false;
		}
		events.Add(flashEvent);
	}

	public virtual void SetRegister(float[] reg)
	{
		// reg is (index, value); register 0 holds the action of the next flash.
		register[(int)reg[0]] = reg[1];
	}

	public virtual void SetCallback(string name)
	{
		callback = name;
	}

	/// <summary>
	/// Flashes for the time and in the colour that HudManager.Flash set on the TweenColor.
	/// </summary>
	public virtual void StartSequence(int fadetype)
	{
		TweenColor tween = (TweenColor)(object)GetComponent("TweenColor");
		((UIWidget)sprite).color = tween.to;
		Flash(tween.duration * 2f, (FLASH_TYPE)(int)register[0], fadetype);
	}

	/// <summary>
	/// Every event fades back out from where it is, and the flash is destroyed after.
	/// </summary>
	public virtual void Release()
	{
		released = true;
		foreach (FlashEvent e in events)
		{
			e.dir = -1;
		}
	}

	public virtual void Main()
	{
	}
}
