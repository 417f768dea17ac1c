/*
 * Moves a HUD element over a set duration from a start point to either a fixed point or a tracked
 * transform, along a curve bent through a random control point. When the move ends it reports to
 * HudManager.OnOrbOver and may destroy itself. Init and InitObject set up a run and both finish by
 * calling InitDir, which picks the random point. Update advances the timer with
 * TimeManager.deltaTime.
 */
using System;
using UnityEngine;

[Serializable]
public class Orb : MonoBehaviour
{
	public Vector2 startPosition;

	public Vector2 endPosition;

	public Transform endObject;

	public Vector2 offset;

	public float widthInPixel;

	public float timerMax;

	public ORB_TYPE orbId;

	public bool useScale;

	public bool useRotation;

	public float rotationAngle;

	public bool destroy;

	public float startStrength;

	public bool randomStrength;

	public Transform owner;

	private Vector2 direction;

	private float timer;

	private bool useObject;

	private float rotInc;

	public Orb()
	{
		useScale = true;
		rotationAngle = 180f;
		destroy = true;
		startStrength = 1f;
	}

	public virtual void Init(Vector2 start, Vector2 end, float duration, int id, Color color)
	{
		startPosition = start;
		endPosition = end;
		timerMax = duration;
		timer = duration;
		orbId = (ORB_TYPE)id;
		timer = timerMax;
		// Init always sets the scale, while InitObject does so only when useScale is set; the
		// tween's target is this computed size of widthInPixel times the screen ratio.
		transform.localScale = Vector3.one * (widthInPixel * Utils.SCREEN_RATIO());
		useObject = false;
		transform.localPosition = startPosition;
		if (useScale)
		{
			TweenScale tweenScale = (TweenScale)transform.GetComponent("TweenScale");
			tweenScale.duration = duration;
			tweenScale.to = transform.localScale;
		}
		UISprite uISprite = (UISprite)transform.GetComponent("UISprite");
		if (uISprite != null)
		{
			uISprite.color = color;
		}
		if (randomStrength)
		{
			// This multiplies the stored value, so a second Init on the same orb scales the
			// already scaled strength again.
			startStrength *= UnityEngine.Random.Range(0f, 2f);
		}
		InitDir();
	}

	public virtual void InitObject(Vector2 start, Transform end, float duration, int id, Color color, Vector2 off)
	{
		startPosition = start;
		endObject = end;
		offset = off;
		timerMax = duration;
		timer = duration;
		orbId = (ORB_TYPE)id;
		timer = timerMax;
		if (useScale)
		{
			transform.localScale = Vector3.one * (widthInPixel * Utils.SCREEN_RATIO());
		}
		useObject = true;
		transform.localPosition = startPosition;
		if (useScale)
		{
			TweenScale tweenScale = (TweenScale)transform.GetComponent("TweenScale");
			if ((bool)(UnityEngine.Object)tweenScale)
			{
				tweenScale.duration = duration;
				tweenScale.to = transform.localScale;
			}
		}
		UISprite uISprite = (UISprite)transform.GetComponent("UISprite");
		if (uISprite != null)
		{
			uISprite.color = color;
		}
		UILabel uILabel = (UILabel)transform.GetComponent("UILabel");
		if (uILabel != null)
		{
			uILabel.color = color;
		}
		if (useRotation)
		{
			// Degrees per second applied in Update; with rotationAngle 180 the spin rate is
			// between -180 and 180. When useRotation is off, rotInc keeps its previous value,
			// which starts at zero.
			rotInc = UnityEngine.Random.Range(0f - rotationAngle, rotationAngle);
		}
		InitDir();
	}

	public virtual void InitDir()
	{
		// The control point is a random unit vector times the start-to-end distance times
		// startStrength, in absolute coordinates, not relative to start; for a distance of 200 and
		// a strength of 1 it lies 200 units from the origin.
		direction = UnityEngine.Random.insideUnitCircle.normalized;
		if (useObject)
		{
			endPosition = Utils.WorldToHUD(endObject, offset);
		}
		direction *= Vector2.Distance(startPosition, endPosition) * startStrength;
	}

	public virtual void Update()
	{
		if (!(timer <= 0f))
		{
			timer = (float)((double)timer - TimeManager.deltaTime);
			// timer/timerMax falls from 1 to 0, so t rises from 0 to 1 with easing; at t = 0 the
			// position is startPosition and at t = 1 it is endPosition.
			float t = Mathf.SmoothStep(1f, 0f, timer / timerMax);
			if (useObject)
			{
				// The end point is recomputed every frame so the orb follows a target that moves.
				endPosition = Utils.WorldToHUD(endObject, offset);
			}
			transform.localPosition = Vector2.Lerp(startPosition, Vector2.Lerp(direction, endPosition, t), t);
			double angle = transform.localRotation.eulerAngles.z + rotInc * TimeManager.deltaTime;
			Quaternion rotation = transform.localRotation;
			Vector3 eulerAngles = rotation.eulerAngles;
			eulerAngles.z = (float)angle;
			rotation.eulerAngles = eulerAngles;
			transform.localRotation = rotation;
			// This runs on the frame the timer reaches zero; the outer check then blocks later
			// frames, so OnOrbOver is called once per run.
			if (!(timer > 0f))
			{
				Singleton<HudManager>.Instance.OnOrbOver((int)orbId, this);
				if (destroy)
				{
					UnityEngine.Object.Destroy(gameObject);
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
