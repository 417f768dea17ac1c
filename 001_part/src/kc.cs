using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Screen flash sprite. Its alpha is the product of all active flash events and is 0 when none are
/// active.
/// </summary>
[Serializable]
public class kc : MonoBehaviour
{
	public UnityScript.Lang.Array events;

	private float alpha;

	private UISprite sprite;

	public virtual void Start()
	{
		events = new UnityScript.Lang.Array();
		sprite = (UISprite)(object)GetComponent("UISprite");
	}

	public virtual void Update()
	{
		if (events.length > 0)
		{
			alpha = 1f;
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(events);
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
				// Once a rising flash reaches full, its action goes to HudManager with this
				// transform. The event is removed only after it has fallen back to 0.
				if (((FlashEvent)obj).dir > 0 && !(((FlashEvent)obj).timer < ((FlashEvent)obj).duration))
				{
					ArrayList arrayList = new ArrayList();
					arrayList.Add(((FlashEvent)obj).action);
					UnityRuntimeServices.Update(enumerator, (FlashEvent)obj);
					arrayList.Add(base.transform);
					Singleton<HudManager>.Instance.OnFlashAction(arrayList);
				}
				else
				{
					if (((FlashEvent)obj).dir >= 0 || !(((FlashEvent)obj).timer <= 0f))
					{
						continue;
					}
					// This removes from the list that is being enumerated. The Update calls above
					// write the modified element back into it.
					events.Remove(obj);
					UnityRuntimeServices.Update(enumerator, (FlashEvent)obj);
				}
			}
		}
		else
		{
			alpha = 0f;
			float num = alpha;
			Color color = ((UIWidget)sprite).color;
			float num2 = (color.a = num);
			Color color2 = (((UIWidget)sprite).color = color);
		}
		// With no events, the sprite alpha was set to 0 above. Otherwise it is written only when
		// the product is greater than 0.
		if (alpha > 0f)
		{
			float num3 = alpha;
			Color color3 = ((UIWidget)sprite).color;
			float num4 = (color3.a = num3);
			Color color4 = (((UIWidget)sprite).color = color3);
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

	public virtual void Main()
	{
	}
}
