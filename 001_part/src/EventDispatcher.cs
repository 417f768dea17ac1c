/*
 * Forwards press and drag input on this object to target via SendMessage, each only when its flag
 * is on and target is set. With useInit, Init sets target to the passed Transform, or to null for
 * anything else.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class EventDispatcher : MonoBehaviour
{
	public Transform target;

	public bool usePress = true;

	public bool useDrag;

	public bool useInit;

	public virtual void OnPress(bool isPressed)
	{
		if (target != null)
		{
			if (usePress)
			{
				target.SendMessage("OnPress", isPressed, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public virtual void OnDrag(Vector2 delta)
	{
		if (target != null)
		{
			if (useDrag)
			{
				target.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public virtual void Init(object obj)
	{
		if (useInit)
		{
			target = obj as Transform;
		}
	}

	public virtual void Main()
	{
	}
}
