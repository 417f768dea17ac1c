/*
 * Pushes screenSize to Init on this object and its children during Awake.
 */
using System;
using UnityEngine;

[Serializable]
public class ScreenAnchorController : MonoBehaviour
{
	public Vector2 screenSize = new Vector2(1f, 1f);
	
	public virtual void Awake ()
	{
		BroadcastMessage("Init", screenSize);
	}
}
