/*
 * One timed step of an EffectInfo: time is the fraction of its duration, paramPtr indexes its
 * params.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class EffectEvent
{
	public float time;

	public EFFECT_EVENT_TYPE @event;

	public ATTRIBUTE_TYPE attribute;

	public int id;

	public int paramPtr;

	public float param1;

	public float param2;
}
