/*
 * Sways an object using its TweenRotation. Each finished tween calls OnAnimOver, which alternates
 * between playing back in reverse and playing forward with a new random delay and strength. Start
 * fetches the tween, randomizes it once and enables it.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class WindReceiver : MonoBehaviour
{
	public float minStrength;

	public float maxStrength;

	public float minDelay;

	public float maxDelay;

	private float strength;

	private float delay;

	private TweenRotation tween;

	private bool pingpong;

	public WindReceiver()
	{
	}

	public virtual void Randomize()
	{
		this.tween.delay = UnityEngine.Random.Range(this.minDelay, this.maxDelay);
		// The target z rotation is the negated random strength, chosen between minStrength and
		// maxStrength.
		this.tween.to.z = -UnityEngine.Random.Range(this.minStrength, this.maxStrength);
		this.tween.eventReceiver = this.gameObject;
		this.tween.callWhenFinished = "OnAnimOver";
	}

	public virtual void Start()
	{
		this.tween = (TweenRotation)this.GetComponent("TweenRotation");
		this.Randomize();
		this.tween.enabled = true;
	}

	public virtual void OnAnimOver()
	{
		if (this.pingpong)
		{
			this.Randomize();
			this.tween.Play(true);
		}
		else
		{
			this.tween.Play(false);
		}
		// pingpong starts false, so the first finish plays in reverse, and the next one randomizes
		// and plays forward.
		this.pingpong = !this.pingpong;
	}
}
