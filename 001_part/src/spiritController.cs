using UnityEngine;
using System;
using System.Collections;

// This script defines methods used to trigger attacks on the enemy, it is included
// on both the leader spirit & the friend's.
[Serializable]
public class SpiritController : MonoBehaviour
{
	private float posY = -0.1f;							// default y position modifier
	private float friendY = 0.6f;						// friend's default y position modifier

	private float spawnPosX = 6.0f;						// spawn position modifier

	private float friendX = 1.2f;						// friend's x position modifier
	private float idlePosX = 3.2f;						// normal x position modifier for the leader

	public Transform centerOfMass;						// center of mass of the spirit, used to
														// align the particle system

	public Transform hitTarget;							// position of the hand used to launch projectiles

	public String avatarPrefab = String.Empty;			// prefab's name of the character who gets instantiated

/* PRIVATE VARIABLES */
	private Vector2 from;								// origin of the spirit when calling MoveTo()
	private Vector2 to;									// destination of the spirit when calling MoveTo()
	
	private float timer = 0;							// timer used to perform MoveTo() movements
	private float timerMax = 0;							// maximum time of the timer
	private int action = -1;							// changes behavior based on the action currently about to be executed,
														// used within the context of MoveFromTo()

	private int actionAfterMove = -1;					// will be called right after the completion of the movement phase
														// carried on by MoveTo()/MoveFromTo()

	private string delayedAnim = String.Empty;			// animation to be played after the delayedTimer has been completed

	private float delayedTimer = 0;						// timer used to delay the animation of the spirit

	private bool noEase = false;						// toggles between ease in and out on MoveTo() movements
	private bool easeOut = true;

/* ACCESSORS */
	public int summonPhase = 0;							// identifies the current phase in the summon sequence

	public bool summonExec = false;						// toggles the execution of the phases in the summon sequence

	public Animator anim = null;						// access to the animator component

	public Transform summonAvatar = null;				// character who will be summoned

	public String summonEffect = String.Empty;			// indicates the name of the effect that will fire after being summoned

	public EFFECT_POSITION_TYPE summonEffectPos = EFFECT_POSITION_TYPE.SPIRIT;

	public bool friend = false;							// indicates if the spirit is being controlled by the player

	public AttackDescriptor attackParam = null;			// stores information about each attack done using this animation graph

/* PRIVATE VARIABLES */
	private int turn = 0;								// stores the spirit's current turn, used to determine if an
														// immediate attack will happen or not

	private int[] attackProbabilities = new int[] {
		10,		// There is a 10% chance that the spirit will attack on its 1st turn
		25,		// Here 25%
		55,
		80,
		100		// 100% on the 5th turn, guaranteed 
	};

	private float hitTimer = 0;							// delay between the animation and the unleashing of an attack

	private ENEMY_STATE state = ENEMY_STATE.NONE;		// represents the current state of the spirit

	private ENEMY_STATE next_state = ENEMY_STATE.NONE;	// state to be applied

	private STATE_PHASE phase = STATE_PHASE.IDLE;		// current phase of the spirit's current state,
														// states last until a certain amount of time has passed
														// or certain animation ends


/* ACCESSORS */
	public ATTRIBUTE_TYPE attribute = ATTRIBUTE_TYPE.FIRE;	// element of the spirit

	public float attack = 0;							// base attack power of the spirit, eventually
														// increased by the level up process

	public float summon = 100.0f;						// maximum amount of summon points required
														// to summon the spirit for battle

	public float summonAmount = 0;						// current amount of summon points

	public float summonDisplay = 0;						// used as replacement for the summonAmount,
														// but with transition with the last amount

/* PRIVATE VARIABLES */
	private float summonLast;							// the last recorded amount of summon points

	private float summonTimer = 0;						// determines the transition of summon points
														// by the use of Mathf.Lerp();

	private float summonTimerMax = 0.5f;				// maximum amount of time used for Mathf.Lerp();

	public int summonSkill = 0;							// relationship between the spirit and the skill

	private Transform flashHandle = null;

	public float skillAttackModifier = 1.0f;
	public int attackCharacterCount = 0;


	// Triggers the initialization of the summon system
	public void InitSummon(float val)
	{
		summon = val;
	}

		
	// Resets the amount of summon points available
	public void ResetSummon()
	{
		summonAmount = 0;
		summonDisplay = 0;
	}

	
	// Sets the amount of summon points available
	public void SetSummon()
	{
		summonLast = summonAmount;
		// The display is taken from the current amount before it changes, so the transition starts
		// from what is shown now.
		summonDisplay = summonAmount / summon;
		summonAmount = summon;
		summonTimer = summonTimerMax;
	}

	
	// Sets the amount of summon points available
	public void SetSummon(float val)
	{
		// The tutorial multiplier is applied before clamping, so the stored amount always stays
		// within 0..summon.
		val *= TutorialManager.SummonMultiplier();

		summonLast = summonAmount;
		summonDisplay = summonAmount / summon;
		summonAmount += val;
		summonTimer = summonTimerMax;

		if (summonAmount > summon)
			summonAmount = summon;

		if (summonAmount < 0)
			summonAmount = 0;
	}


	// Sets the amount of summon points available with a certain delay
	public void SetDelayedSummon(float val, float delay)
	{
		SetSummon(val);
		// The delay is added on top of summonTimerMax. Example: a delay of 1.0 with a max of 0.5
		// gives 1.5. The ratio summonTimer / summonTimerMax then stays above 1 until the delay has
		// run out, so SmoothStep holds the display at the old amount, and only the last 0.5 s
		// animates.
		summonTimer += delay;
	}


	// Unity engine initialization member function
	public void Start()
	{
		int lvl = 0;

		foreach (SpriteRenderer sp in GetComponentsInChildren(typeof(SpriteRenderer)))
			sp.sortingLayerName = "CHARA";

		if (friend)
		{
			posY = friendY;
			idlePosX = friendX;

			SetSortOrder(-50);
			attribute = NetManager.Instance.friendData.attribute;
			attack = NetManager.Instance.friendData.attack;
			summonSkill = NetManager.Instance.friendData.skill_id - 1;
			lvl = NetManager.Instance.friendData.level;
		}
		else
		{
			var unit = NetManager.Instance.db.units()[(int)NetManager.Instance.db.sets()[HudManager.Instance.selectedSet].spirit_unit_id];
			attribute = (ATTRIBUTE_TYPE)unit.attribute;
			attack = unit.attack;
			summonSkill = unit.skill_id - 1;
			lvl = unit.skill_level;
		}

		// The summon cost shrinks by levelModifier for each level. Example: a cost of 100, a
		// levelModifier of 5 and level 3 give 85. summonSkill is skill_id - 1, so skill ids are
		// taken to start at 1.
		InitSummon(Manager.Instance.skillData.skillList[summonSkill].cost - (lvl * Manager.Instance.skillData.skillList[summonSkill].levelModifier));

		if (NetManager.Instance.CheckFlag((int)FLAGS.INSTANT_SUMMON))
		{
			summonAmount = summon;
			summonDisplay = 1.0f;
		}

		if (StateRecorder.ReloadNeeded())
		{
			if (friend)
				summonAmount = StateRecorder.friendSpiritSummon;
			else
				summonAmount = StateRecorder.spiritSummon;

			// The display is a 0..1 fraction of summon, not raw points.
			summonDisplay = summonAmount / summon;

			transform.position = new Vector3(idlePosX, transform.position.y, transform.position.z);
		}
		else
			transform.position = new Vector3(spawnPosX, transform.position.y, transform.position.z);

		// This runs after the x placement in both branches. y is always forced to posY, which is
		// the friend's value when friend is set.
		transform.position = new Vector3(transform.position.x, posY, transform.position.z);
		transform.localScale = Vector3.one;

		Shadow script = GetComponent("Shadow") as Shadow;
		script.enabled = true;
	}
	
	// Unity engine update member function
	public void Update()
	{
		float elapsedTime = Time.deltaTime;

		if (timer > 0)			// Moving
		{
			timer -= elapsedTime;

			if (noEase)
				transform.position = new Vector3(Utils.Interpolate(from.x, to.x, 1.0f - (timer / timerMax)), transform.position.y, transform.position.z);
			else
			{
				if (easeOut)
					transform.position = new Vector3(Mathf.SmoothStep(from.x, to.x, 1.0f - (timer / timerMax)), transform.position.y, transform.position.z);
				else
					transform.position = new Vector3(Mathf.SmoothStep(to.x, from.x, timer / timerMax), transform.position.y, transform.position.z);
			}

			// The y position is always interpolated linearly, whatever the x easing.
			transform.position = new Vector3(transform.position.x, Mathf.Lerp(from.y, to.y, 1.0f - (timer / timerMax)), transform.position.z);

			if (timer <= 0)
			{
				timer = 0;

			/* -------- RETURN THE DEFAULT VALUES -------- */
				easeOut = true;
				noEase = false;

				if (action == 0)
					anim.SetBool("walk", false);
				else
				{
					if (action == 1)
					{
						anim.SetBool("walk", false);

						// Action 1 marks a summon walk. Reaching the destination advances the
						// summon sequence to its next phase.
						StartCoroutine(UpdateSummon());
					}
				}

				// This is the attack chain. State 1 means the approach has ended: lunge for
				// attackDuration, or retreat at once. State 2 means the lunge has ended: retreat.
				// State 3 means the retreat has ended: attacks are allowed again.
				if (actionAfterMove == 1)
				{
					if (attackParam.attackDuration > 0)
					{
						actionAfterMove = 2;

						// Attack towards the enemy with a defined duration
						Vector2 vec = new Vector2();

						if (attackParam.attackPosX == 0)
						{
							vec.x = idlePosX;
							vec.y = posY;
						}
						else
						{
							vec.x = Manager.Instance.enemy.hitTarget.position.x;
							vec.y = Manager.Instance.enemy.transform.position.y;
						}

						MoveTo(vec, attackParam.attackDuration);
					}
					else
					{
						actionAfterMove = 3;

						MoveTo(new Vector2(idlePosX, posY), attackParam.retreatSpeed);
					}
				}
				else
				{
					if (actionAfterMove == 2)
					{
						actionAfterMove = 3;

						MoveTo(new Vector2(idlePosX, posY), attackParam.retreatSpeed);
					}
					else
					{
						// actionAfterMove is never cleared here. It stays 3 until a later call
						// sets it, so a bare MoveTo reaching this point would call
						// SetAttackAvailable again.
						if (actionAfterMove == 3)
							Manager.Instance.SetAttackAvailable(true);
					}
				}
			}
		}


		if (delayedTimer > 0)	// Delayed anim
		{
			delayedTimer -= elapsedTime;

			if (delayedTimer <= 0)
			{
				delayedTimer = 0;

				if (delayedAnim == "idle")
					anim.SetBool("walk", false);
				else
					PlayAnim(delayedAnim);
			}
		}

		if (hitTimer > 0)
		{
			hitTimer -= elapsedTime;

			if (hitTimer <= 0)
			{
				hitTimer = 0;
				ExecuteDamage();
			}
		}

		if (summonTimer > 0)	// Summon transition
		{
			// The gauge transition is frozen while Parameters.pending is set. summonTimer is kept,
			// so the transition resumes afterwards.
			if (!Parameters.pending)
			{
				summonTimer -= elapsedTime;
				// SmoothStep runs from summonLast to summonAmount as summonTimer falls to zero, in
				// raw points. It is divided by summon below to give a 0..1 fraction.
				summonDisplay = Mathf.SmoothStep(summonAmount, summonLast, summonTimer / summonTimerMax);

				summonDisplay /= summon;

				// Pins the display to the exact final fraction, because the last frame can
				// overshoot summonTimer below zero.
				if (summonTimer <= 0)
					summonDisplay = summonAmount / summon;
			}
		}

		// A state change requested by SetState only takes effect at the start of the next Update.
		// The new state then starts in the IDLE phase.
		if (phase == STATE_PHASE.RELEASE)				// New state to apply
		{
			state = next_state;
			phase = STATE_PHASE.IDLE;
		}

		switch (state)
		{
			case ENEMY_STATE.NONE: { if (phase == STATE_PHASE.IDLE) phase = STATE_PHASE.PERSIST; } break;
			case ENEMY_STATE.ATTACK:
			{
				// The IDLE phase of ATTACK runs its setup only once, because SetState(NONE) below
				// moves it to RELEASE. The hit then lands after hitTiming, on its own, from the
				// hitTimer block.
				if (phase == STATE_PHASE.IDLE)
				{
					PlayAnim(attackParam.stateName);

					hitTimer = attackParam.hitTiming;

					Vector2 vec = new Vector2();

					if (attackParam.attackPosX == 0)
					{
						vec.x = idlePosX;
						vec.y = posY;
					}
					else
					{
						vec.x = Manager.Instance.enemy.hitTarget.position.x;
						vec.y = Manager.Instance.enemy.transform.position.y;
					}

					MoveTo(vec, attackParam.attackSpeed);

					// This is set after MoveTo, and MoveTo does not touch actionAfterMove.
					actionAfterMove = 1;

					SetState(ENEMY_STATE.NONE);
				}
			}
			break;
		}
	}
	


	// Changes the state of the enemy
	public void SetState(ENEMY_STATE nextState)
	{
		next_state = nextState;
		phase = STATE_PHASE.RELEASE;
	}
	
	// Starts playing an animation
	public void PlayAnim(String label)
	{
		anim.Play(label);
	}


	// Starts playing an animation with a certain delay
	public void PlayDelayedAnim(String label, float delay)
	{
		delayedAnim = label;
		delayedTimer = delay;
	}


	// Returns the spirit to its idle position
	public void GoToIdle()
	{
		actionAfterMove = 0;
		// The walk always starts from spawnPosX, not from the current position.
		MoveFromTo(new Vector2(spawnPosX, posY), new Vector2(idlePosX, posY), Utils.WALK_PHASE_SPEED - 0.2f, 0);
		anim.SetBool("walk", true);
	}

	public void GoToIdleAfterSummon()
	{
		actionAfterMove = 0;
		MoveFromTo(new Vector2(spawnPosX, posY), new Vector2(idlePosX, posY), 0.8f, 1);
		anim.SetBool("walk", true);
	}


	// Triggers a summon by procedure, not by direct input
	public void GoToSummon()
	{
		actionAfterMove = 0;
		MoveFromTo(new Vector2(idlePosX, posY), new Vector2(0.25f, posY), 0.8f, 1);
		anim.SetBool("walk", true);
	}

	// Pushes the spirit around its scene
	public void MoveFromTo(Vector2 f, Vector2 t, float time, int a)
	{
		from = f;
		to = t;
		timer = time;
		timerMax = time;
		action = a;
	}
	
	// Navigates towards a direction
	public void MoveTo(Vector2 t, float time)
	{
		// The current position is used as the start. action is left unchanged, so the action from
		// an earlier MoveFromTo still applies when this move ends.
		from = transform.position;
		to = t;
		timer = time;
		timerMax = time;
	}

	// Resets everything back into its original state
	public void Reset()
	{
		transform.position = new Vector3(spawnPosX, transform.position.y, transform.position.z);
	}


	// Changes the layer of the spirit and of its children
	public void SetLayer(int newLayer)
	{
		SetLayerRecursively(gameObject, newLayer);
	}

	// Applies a layer to an object and its children, skipping the effects
	public void SetLayerRecursively(GameObject obj, int newLayer)
	{
		if (null == obj)
			return;

		obj.layer = newLayer;

		foreach (Transform child in obj.transform)
		{
			if (null == child)
				continue;

			// Children named "Effects", and their whole subtree, keep their own layer.
			if (child.gameObject.name != "Effects")
				SetLayerRecursively(child.gameObject, newLayer);
		}
	}


	// Shifts the sorting order of the spirit and of its children
	public void SetSortOrder(int offset)
	{
		SetSortOrderRecursively(gameObject, offset);
	}

	// Shifts the sorting order of an object and its children, skipping the effects
	public void SetSortOrderRecursively(GameObject obj, int offset)
	{
		if (null == obj)
			return;

		// The offset is added to the existing order rather than replacing it, so calling this
		// twice shifts the order twice.
		if (obj.renderer != null)
			obj.renderer.sortingOrder = obj.renderer.sortingOrder + offset;

		foreach (Transform child in obj.transform)
		{
			if (null == child)
				continue;

			if (child.gameObject.name != "Effects")
				SetSortOrderRecursively(child.gameObject, offset);
		}
	}


	// Initiates the display of the avatar
	public void Summon()
	{
		summonPhase = 0;
		summonExec = true;

		StartCoroutine(UpdateSummon());
	}


	// Executes the current phase of the summon sequence
	public IEnumerator UpdateSummon()
	{
		// Each call runs only the current phase and then increments summonPhase. Later phases are
		// started from outside, for example by a finished move or other scripts.
		if (!summonExec)
			yield break;

		switch (summonPhase)
		{
			case 0:
			{
				Manager.Instance.chara.Summon(true);
				Colorizer.Colorize(new Color(0.4f, 0.4f, 0.4f), 0.5f);

				yield return new WaitForSeconds(0.5f);

				// If the battle has not started, the sequence is cancelled. The dimming is undone
				// and the gauge shown again, and summonExec is cleared.
				if (!Manager.Instance.started)
				{
					summonExec = false;
					Manager.Instance.chara.Summon(false);
					Colorizer.Colorize(Colorizer.DefaultColor(), 0.5f);
					HudManager.Instance.summonButton.parent.BroadcastMessage("ShowSummonGauge", friend);
				}
				else
					GoToSummon();
			}
			break;

			case 1:
			{
				HudManager.Instance.Hide();
				SoundManager.Instance.PlaySoundLoop(19);
				EffectManager.Instance.SummonGeneric(friend);
				Manager.Instance.shaker.Shake(0.1f, 1000.0f, false);

				yield return new WaitForSeconds(1.5f);

				flashHandle = HudManager.Instance.Flash(1.0f, Utils.FLASH_LAYER_BACK, Color.white, FLASH_TYPE.SUMMON);
			}
			break;

			case 2:
			{
				// A Vector2 is assigned, so z becomes 0.
				transform.position = new Vector2(1.5f, posY);

				Manager.Instance.chara.gameObject.SetActive(false);

				if (friend)
					Manager.Instance.spirit.gameObject.SetActive(false);
				else
					Manager.Instance.friendSpirit.gameObject.SetActive(false);

				HudManager.Instance.grid.Reset();
				SoundManager.Instance.StopSoundLoop();
				Manager.Instance.shaker.Stop();

				anim.gameObject.SetActive(false);
				summonAvatar.gameObject.SetActive(true);

				Shadow shadow = summonAvatar.GetComponent("Shadow") as Shadow;
				shadow.enabled = true;

				// This releases the flash started in phase 1. Reaching this phase without phase 1
				// would leave flashHandle null.
				flashHandle.SendMessage("Release");

				Animator avatarAnim = summonAvatar.GetComponent("Animator") as Animator;
				avatarAnim.Play("Summon", 0, 0.0f);
			}
			break;

			case 3:
			{
				Manager.Instance.skillData.Execute(summonSkill, SKILL_EXECUTE_FILTERS.ON_SUMMON, 0);
				Manager.Instance.wave.Broadcast("StartSkill", this);
			}
			break;

			case 4:
				flashHandle = HudManager.Instance.Flash(0.8f, Utils.FLASH_LAYER_BACK, Color.white, FLASH_TYPE.SUMMON);
			break;

			case 5:
			{
				Manager.Instance.chara.gameObject.SetActive(true);

				if (friend)
					Manager.Instance.spirit.gameObject.SetActive(true);
				else
					Manager.Instance.friendSpirit.gameObject.SetActive(true);

				if (!(Manager.Instance.wave.IsAboutToEnd() || Manager.Instance.wave.IsOver()))
					HudManager.Instance.QuickShow();

				HudManager.Instance.SetState(HUD_STATE.FEVER);
				Manager.Instance.StartFever();

				Shadow shadow = summonAvatar.GetComponent("Shadow") as Shadow;
				shadow.DestroyShadow();

				summonAvatar.gameObject.SetActive(false);
				anim.gameObject.SetActive(true);

				GoToIdleAfterSummon();

				flashHandle.SendMessage("Release");

				Manager.Instance.chara.Summon(false);
				Colorizer.Colorize(Colorizer.DefaultColor(), 0.5f);

				SkillEffectDescriptor.effect = summonEffect;
				Manager.Instance.skillData.Execute(summonSkill, SKILL_EXECUTE_FILTERS.AFTER_SUMMON, 0);

				Manager.Instance.SetAttackAvailable(true);
				TimeManager.Instance.StartTimer();

				HudManager.Instance.summonButton.parent.BroadcastMessage("ShowSummonGauge", friend);

				// It is set to -1 so that the increment below leaves summonPhase at 0 for the next
				// summon.
				summonPhase = -1;
				summonExec = false;
				StateRecorder.lockDuringSummon = false;

				StartCoroutine(Manager.Instance.CheckWaveEnd());
			}
			break;
		}

		summonPhase++;
	}


	// Loads and prepares the character who will be summoned
	public IEnumerator LoadAvatar()
	{
		yield return StartCoroutine(LoadingManager.Instance.loader.RetrieveData(avatarPrefab));

		summonAvatar = (Transform)Instantiate(LoadingManager.Instance.loader.LoadData(avatarPrefab));
		summonAvatar.parent = transform;
		summonAvatar.localPosition = Vector3.zero;

		if (friend)
			summonAvatar.localPosition = new Vector3(summonAvatar.localPosition.x, summonAvatar.localPosition.y - 1.0f, summonAvatar.localPosition.z);

		summonAvatar.localScale = Vector3.one;
		summonAvatar.gameObject.SetActive(false);

		LoadingManager.Instance.loader.ClosePackage();
	}


	// Advances the spirit's turn and eventually queues an attack
	public void IncrementTurn()
	{
		if (TutorialManager.activated)
		{
			if (TutorialManager.IsSpiritAttacking(friend))
				Manager.Instance.attackBuffer.Add(new AttackBufferCommand(BUFFER_COMMAND_TYPE.SPIRIT_ATTACK, transform, HudManager.Instance.grid.characterCount));
		}
		else
		{
			// turn is capped at 5 so it can index the last of the five entries in
			// attackProbabilities. Example: turns 1, 2 and 3 give chances of 10, 25 and 55
			// percent.
			if (turn < 5)
				turn++;

			// turn was raised to at least 1 above, so turn - 1 stays within 0..4. At turn 5 the
			// chance is 100, and Random.Range(0, 100) never returns 100, so an attack is always
			// queued and turn goes back to 0.
			if (UnityEngine.Random.Range(0, 100) < attackProbabilities[turn - 1])
			{
				Manager.Instance.attackBuffer.Add(new AttackBufferCommand(BUFFER_COMMAND_TYPE.SPIRIT_ATTACK, transform, HudManager.Instance.grid.characterCount));
				turn = 0;
			}
		}
	}


	// Resets the spirit's turn
	public void ResetTurn()
	{
		turn = 0;
	}


	// Computes the damage inflicted to the enemy
	public float GetDamage()
	{
		// Defense is subtracted before the attribute and character modifiers, and rounding happens
		// first. The result is then floored at 1.
		float damage = Mathf.Round(attack * skillAttackModifier - Manager.Instance.enemy.defense * Manager.Instance.enemy.skillDefenseModifier);

		if (Manager.Instance.debugDamage)
		{
			Debug.Log("//---------------DUMP SPIRIT-----------------//");
			Debug.Log("Spirit attack : " + (attack * skillAttackModifier));
			Debug.Log("Enemy defense : " + (Manager.Instance.enemy.defense * Manager.Instance.enemy.skillDefenseModifier));
			Debug.Log("Damage : " + damage);
		}

		damage *= Settings.attributeModifier(attribute, Manager.Instance.enemy.attribute);
		damage *= Settings.charModifier(attackCharacterCount);

		// Damage is always at least 1, so the damage > 0 check in ExecuteDamage always passes.
		damage = Mathf.Max(damage, 1.0f);

		if (Manager.Instance.debugDamage)
			Debug.Log("Final damage: " + damage);

		return damage;
	}


	// Inflicts the damage to the enemy
	public void ExecuteDamage()
	{
		float damage = GetDamage();

		Manager.Instance.enemy.InflictDamage(damage);

		if (damage > 0)
			EffectManager.Instance.Impact(this);
	}


	// Starts an attack requested by the attack buffer
	public void UnleashAttack(AttackBufferCommand command)
	{
		if (command.type == BUFFER_COMMAND_TYPE.SPIRIT_ATTACK)
		{
			if (!Manager.Instance.wave.IsOver())
			{
				// The grid character count recorded when the attack was queued feeds charModifier
				// in GetDamage.
				attackCharacterCount = (int)command.param;
				SetState(ENEMY_STATE.ATTACK);
			}
			else
				Manager.Instance.SetAttackAvailable(true);
		}
		else
			Debug.LogWarning("Spirit cannot handle command of type " + command.type);
	}


	// Throws an attack towards the enemy
	public void Shoot()
	{
		Projectile inst = (Instantiate(attackParam.projectile.transform) as Transform).GetComponent("Projectile") as Projectile;
		inst.transform.position = hitTarget.position;
		inst.Shoot();

		if (inst.tailOrient != null)
			inst.tailOrient.enabled = true;
	}
}
