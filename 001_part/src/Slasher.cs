/*
 * Slides an object vertically with ease-out. Init positions it and starts the timer, and Update
 * moves it each frame until the timer runs out. Update does nothing before Init because the timer
 * starts at zero.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class Slasher : MonoBehaviour
{
	private int direction;

	public float duration;

	public float distance;

	private float timer;

	private float startPos;

	public Slasher()
	{
		this.direction = 1;
		this.duration = 0.3f;
		this.distance = 4f;
	}

	public virtual void Update()
	{
		if (!((double)this.timer <= 0.0))
		{
			this.timer -= TimeManager.deltaTime;
			Vector3 position = this.transform.position;
			// Progress runs from 0 to 1 as timer counts down from duration.
			position.y = Utils.EaseOut(this.startPos, this.startPos + (float)this.direction * this.distance, 1f - this.timer / this.duration);
			this.transform.position = position;
		}
	}

	public virtual void Init(int dir)
	{
		this.direction = dir;
		this.timer = this.duration;
		// Starts half the distance behind the current y, so the slide is centred on it. With y 0,
		// dir 1 and distance 4, the object moves from -2 to 2.
		this.startPos = this.transform.position.y - (float)this.direction * this.distance * 0.5f;
		Vector3 position = this.transform.position;
		position.y = this.startPos;
		this.transform.position = position;
	}
}
