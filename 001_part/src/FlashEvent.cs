/*
 * One flash of kc: timer moves by dir, alpha = timer/duration.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class FlashEvent
{
	public float timer;

	public float duration;

	public FLASH_TYPE action;

	public float alpha;

	public int dir = 1;

	public bool fadeInOut;

	public bool paused;
}
