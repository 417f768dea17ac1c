/*
 * Flies a sprite to the hit point of the player or the enemy, chosen by target. After that it
 * shows a hit phase and either returns to its rest slot for reuse or is destroyed. Shoot picks the
 * hit point, randomises the angle and computes the flight time and a curve control point. Update
 * moves the sprite along the curve, handles arrival, and runs the recycle and fade timers. Recycle
 * waits recycleTime, restores the rest pose and starts the recycleTimer countdown, which ends with
 * available set to true. IsAvailable lets callers pick an idle instance.
 */
using System;
using UnityEngine;

[Serializable]
public class Projectile : MonoBehaviour
{
	public PROJECTILE_TARGET target;

	public float flightTime;

	public float recycleTime;

	public bool playerAttack;

	public bool stickOnTarget;

	public bool continueAfterHit;

	public float continueSpeed;

	public Vector3 initialDirection;

	public float randomAngle;

	public float strength;

	public bool fadeIn;

	public bool fadeOut;

	public bool useAngleAttenuation;

	public TailOrient tailOrient;

	public bool noCurve;

	public bool noTarget;

	public bool fallOnEnemy;

	public Transform impact;

	private float timer;

	private float fadeInTimer;

	private bool available;

	private Vector2 targetAtStart;

	private Vector2 targetAtEnd;

	private Vector2 posAtStart;

	private Transform oldParent;

	private Vector3 defaultPosition;

	private Quaternion defaultRotation;

	private float recycleTimer;

	private float showTime;

	private SpriteRenderer sprite;

	private float fadeInDuration;

	public Projectile()
	{
		continueSpeed = 1f;
		initialDirection = Vector3.right;
		strength = 1f;
		available = true;
		showTime = 1f;
		fadeInDuration = 0.5f;
	}

	public virtual void Start()
	{
		// The rest pose and parent must be captured before the first Shoot reparents the object,
		// because Recycle restores them.
		defaultPosition = transform.localPosition;
		defaultRotation = transform.localRotation;
		oldParent = transform.parent;
		sprite = (SpriteRenderer)GetComponent("SpriteRenderer");
		if (fadeIn)
		{
			// Fade-in starts at alpha 0, so a SpriteRenderer is required when fadeIn is set.
			int startAlpha = 0;
			Color color = sprite.color;
			color.a = startAlpha;
			sprite.color = color;
			fadeInTimer = fadeInDuration;
		}
	}

	public virtual void Update()
	{
		if (!(timer <= 0f))
		{
			timer -= Time.deltaTime;
			// Progress rises linearly toward 1; the curved path blends toward targetAtStart as its
			// control point, while noCurve or noTarget gives a straight line.
			float progress = 1f - timer / flightTime;
			if (!noCurve && !noTarget)
			{
				transform.position = Vector2.Lerp(posAtStart, Vector2.Lerp(targetAtStart, targetAtEnd, progress), progress);
			}
			else
			{
				transform.position = Vector2.Lerp(posAtStart, targetAtEnd, progress);
			}
			if (!(timer > 0f))
			{
				if (impact != null)
				{
					Transform impactInstance = (Transform)UnityEngine.Object.Instantiate(impact);
					impactInstance.position = base.transform.position;
				}
				if (playerAttack)
				{
					// A fallOnEnemy projectile flies twice: on the first arrival it clears the
					// flag and noTarget and shoots again from where it is, so SlashDown and Impact
					// run only on the second arrival.
					if (fallOnEnemy)
					{
						fallOnEnemy = false;
						noTarget = false;
						Shoot();
						return;
					}
					Singleton<Manager>.Instance.chara.SlashDown();
					Singleton<Manager>.Instance.chara.Impact();
				}
				if (stickOnTarget)
				{
					Transform hitTarget = null;
					if (target == PROJECTILE_TARGET.PLAYER)
					{
						hitTarget = Singleton<Manager>.Instance.chara.hitTarget;
					}
					else if (target == PROJECTILE_TARGET.ENEMY)
					{
						hitTarget = Singleton<Manager>.Instance.enemy.hitTarget;
					}
					// If the hit target is gone, the projectile is destroyed instead of being
					// attached.
					if (!hitTarget)
					{
						UnityEngine.Object.Destroy(base.gameObject);
						return;
					}
					base.transform.parent = hitTarget;
					if (tailOrient != null)
					{
						tailOrient.enabled = false;
					}
				}
				timer = 0f;
				// Without fadeOut the sprite is hidden on arrival and faded back in during the
				// countdown; with fadeOut it stays visible and then fades to zero.
				if (!fadeOut && !(sprite == null))
				{
					int hiddenAlpha = 0;
					Color hitColor = sprite.color;
					hitColor.a = hiddenAlpha;
					sprite.color = hitColor;
				}
				if (base.gameObject.particleSystem != null)
				{
					base.gameObject.particleSystem.Play();
				}
				// A negative recycleTime destroys the object at once; zero or more schedules
				// Recycle.
				if (!(recycleTime < 0f))
				{
					StartCoroutine_Auto(Recycle(recycleTime));
				}
				else
				{
					UnityEngine.Object.Destroy(gameObject);
				}
			}
		}
		if (!(recycleTimer <= 0f))
		{
			recycleTimer -= Time.deltaTime;
			if (fadeOut)
			{
				if (sprite != null)
				{
					// With showTime 1 and 0.5 seconds left, the alpha is 0.5.
					float fadeOutAlpha = Mathf.SmoothStep(0f, 1f, recycleTimer / showTime);
					Color fadeOutColor = sprite.color;
					fadeOutColor.a = fadeOutAlpha;
					sprite.color = fadeOutColor;
				}
			}
			else if (sprite != null)
			{
				float showAlpha = Mathf.SmoothStep(0f, 1f, 1f - recycleTimer / showTime);
				Color showColor = sprite.color;
				showColor.a = showAlpha;
				sprite.color = showColor;
			}
			if (continueAfterHit)
			{
				transform.Translate(initialDirection * continueSpeed * Time.deltaTime);
			}
			if (!(recycleTimer > 0f))
			{
				// At the end of the countdown a fading projectile is destroyed; any other is
				// marked available for the next Shoot.
				if (fadeOut)
				{
					UnityEngine.Object.Destroy(gameObject);
				}
				else
				{
					recycleTimer = 0f;
					available = true;
				}
			}
		}
		if (!(fadeInTimer <= 0f))
		{
			fadeInTimer -= Time.deltaTime;
			// Eases alpha from 0 to 1 over fadeInDuration, then pins it at exactly 1.
			float fadeInAlpha = Mathf.SmoothStep(0f, 1f, 1f - fadeInTimer / fadeInDuration);
			Color fadeInColor = sprite.color;
			fadeInColor.a = fadeInAlpha;
			sprite.color = fadeInColor;
			if (!(fadeInTimer > 0f))
			{
				fadeInTimer = 0f;
				float fullAlpha = 1f;
				Color fullColor = sprite.color;
				fullColor.a = fullAlpha;
				sprite.color = fullColor;
			}
		}
	}

	public virtual void Shoot()
	{
		Transform hitTarget = null;
		if (target == PROJECTILE_TARGET.PLAYER)
		{
			hitTarget = Singleton<Manager>.Instance.chara.hitTarget;
		}
		else if (target == PROJECTILE_TARGET.ENEMY)
		{
			hitTarget = Singleton<Manager>.Instance.enemy.hitTarget;
		}
		// With no target, Shoot returns without changing anything, so available stays true.
		if (!hitTarget)
		{
			return;
		}
		base.transform.parent = Singleton<Manager>.Instance.gameRoot;
		base.transform.localScale = Vector3.one;
		Vector3 rhs = default(Vector3);
		if (target == PROJECTILE_TARGET.PLAYER)
		{
			// When aimed at the player, the x scale is mirrored to -1.
			int mirrorX = -1;
			Vector3 localScale = base.transform.localScale;
			localScale.x = mirrorX;
			base.transform.localScale = localScale;
		}
		available = false;
		float angle = base.transform.localRotation.eulerAngles.z + UnityEngine.Random.Range(-1f * randomAngle, randomAngle);
		Quaternion localRotation = base.transform.localRotation;
		Vector3 eulerAngles = localRotation.eulerAngles;
		eulerAngles.z = angle;
		localRotation.eulerAngles = eulerAngles;
		base.transform.localRotation = localRotation;
		float attenuation;
		// The attenuation is the angle between the facing direction and the target divided by 90.
		// At 45 degrees it is 0.5 and the timer is 0.75 of flightTime; facing the target gives
		// half of flightTime, and facing away gives 1.5 times. When this branch is skipped rhs
		// stays zero, so targetAtStart collapses onto the start position and the path is straight.
		if (useAngleAttenuation && !noTarget)
		{
			rhs = base.transform.TransformDirection(initialDirection);
			Vector3 from = hitTarget.position - base.transform.position;
			float angleToTarget = Vector3.Angle(rhs, from);
			attenuation = angleToTarget / 90f;
		}
		else
		{
			attenuation = 1f;
		}
		timer = flightTime * (attenuation * 0.5f + 0.5f);
		if (!noTarget)
		{
			// The control point lies along the facing direction, at the distance to the target
			// times strength times attenuation.
			targetAtStart = base.transform.position + rhs * (base.transform.position - hitTarget.position).magnitude * (strength * attenuation);
			targetAtEnd = hitTarget.position;
		}
		else
		{
			targetAtStart = base.transform.position;
			// With no target, the end point is the current position offset by the world-space
			// direction scaled by strength.
			targetAtEnd = base.transform.position + base.transform.TransformDirection(initialDirection) * strength;
		}
		posAtStart = base.transform.position;
	}

	public virtual bool IsAvailable()
	{
		return available;
	}

	public virtual System.Collections.IEnumerator Recycle(float delay)
	{
		yield return new WaitForSeconds(delay);
		// With no original parent to return to, the projectile is destroyed.
		if (oldParent == null)
		{
			UnityEngine.Object.Destroy(base.gameObject);
			yield break;
		}
		// Only projectiles that neither stick nor keep moving go back to their rest pose; the
		// others stay where they are but still run the countdown.
		if (!stickOnTarget && !continueAfterHit)
		{
			base.transform.parent = oldParent;
			base.transform.localPosition = defaultPosition;
			base.transform.localRotation = defaultRotation;
		}
		recycleTimer = showTime;
	}

	public virtual void SetEnemy()
	{
		// Aims at the player, marks this as a non-player attack and sets the facing x to 1.
		target = PROJECTILE_TARGET.PLAYER;
		playerAttack = false;
		initialDirection.x = 1f;
	}

	public virtual void Main()
	{
	}
}
