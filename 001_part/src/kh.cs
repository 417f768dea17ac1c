/*
 * Shakes this object for a set time. Shake, which is ignored while a shake runs, and ReShake,
 * which always restarts, store the world position, duration and amplitude. Update counts the timer
 * down and offsets the local position each frame by a sine of timer times frequency in one
 * direction, or by two Randomizer values for RANDOM. When the timer ends or Stop is called, the
 * stored position is restored if resetToPos is set.
 */
using System;
using UnityEngine;

[Serializable]
public class kh : MonoBehaviour
{
	public float amplitude;
	private float amplitudeMax;
	private float timer;
	private float timerMax;
	private bool decrease;
	public float frequency = 50f;
	public bool staticObject = true;
	public bool resetToPos = true;
	private Vector3 staticObjectPos;
	public bool shakeAtStart;
	public float amplitudeAtStart;
	public float durationAtStart;
	
	private Randomizer xRd;
	private Randomizer yRd;
	
	public SHAKE_DIRECTION direction;
	
	public virtual void Start ()
	{
		if (direction == SHAKE_DIRECTION.RANDOM)
		{
			xRd = new Randomizer();
			yRd = new Randomizer();
			
			// The Randomizers exist only for the RANDOM direction and get frequency divided by
			// 1000.
			xRd.Init(frequency / 1000);
			yRd.Init(frequency / 1000);
		}
		
		if (shakeAtStart) Shake(amplitudeAtStart, durationAtStart, false);
	}

	public virtual void Update ()
	{
		if ((timer <= 0)) return;
		
		if (Time.deltaTime <= 0) return;
		timer -= Time.deltaTime;
		// Delay added by DelayedShake holds timer above timerMax, so nothing moves yet; for
		// example, 1 s with a 0.5 s delay waits until the timer falls to 1.
		if (!(timer <= timerMax)) return;
		if (decrease)
		{
			// SmoothStep of timer/timerMax fades the amplitude from its start value to 0 as the
			// timer runs out.
			amplitude = Mathf.SmoothStep(0, amplitudeMax, timer / timerMax);
		} if (staticObject)
		{
			// Snapping back each frame stops offsets from adding up; without staticObject, the
			// sine offsets add to the previous frame's position.
			this.transform.position = staticObjectPos;
		}
		
		switch (direction)
		{
			case SHAKE_DIRECTION.BOTTOM:
			{
				transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + (Mathf.Sin((timer * frequency)) * amplitude), transform.localPosition.z);
				break;
			}
			case SHAKE_DIRECTION.TOP:
			{
				transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - (Mathf.Sin((timer * frequency)) * amplitude), transform.localPosition.z);
				break;
			}
			case SHAKE_DIRECTION.LEFT:
			{
				transform.localPosition = new Vector3(transform.localPosition.x - (Mathf.Sin((timer * frequency)) * amplitude), transform.localPosition.y, transform.localPosition.z);
				break;
			}
			case SHAKE_DIRECTION.RIGHT:
			{
				transform.localPosition = new Vector3(transform.localPosition.x + (Mathf.Sin((timer * frequency)) * amplitude), transform.localPosition.y, transform.localPosition.z);
				break;
			}
			case SHAKE_DIRECTION.RANDOM:
			{
				// RANDOM sets local x and y outright instead of adding to them.
				transform.localPosition = new Vector3(xRd.Lerp() * amplitude, transform.localPosition.y, transform.localPosition.z);
				transform.localPosition = new Vector3(transform.localPosition.x, yRd.Lerp() * amplitude, transform.localPosition.z);
				break;		
			}
		}
				
		// The last frame's offset is applied before this reset.
		if ((timer <= 0))
		{
			timer = 0;
			if (resetToPos) this.transform.position = staticObjectPos;
		}
	}
	
	public virtual void DelayedShake (float amp, float time, bool dec, float delay)
	{
		Shake(amp, time, dec);
		timer += delay;
	}
	
	public virtual void Shake (float amp, float time, bool dec)
	{
		if ((timer > 0)) return;
		{
			staticObjectPos = this.transform.position;
			timer = time;
			timerMax = time;
			amplitude = amp;
			amplitudeMax = amp;
			decrease = dec;
		}
	}
	
	public virtual void Stop ()
	{
		timer = 0;
		if (resetToPos) this.transform.position = staticObjectPos;
	}
	
	public virtual void ReShake (float amp, float time, bool dec)
	{
		staticObjectPos = this.transform.position;
		timer = time;
		timerMax = time;
		amplitude = amp;
		amplitudeMax = amp;
		decrease = dec;
	}
}
