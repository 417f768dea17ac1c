/*
 * Runs the player character in battle. It loads stats from the selected set, walks the sprite
 * between its spawn, idle and attack positions, plays animations and effects, applies and removes
 * status effects, and scales incoming damage. Movement is one timed tween: MoveFromTo stores the
 * endpoints, a duration and an action code, Update interpolates it every frame, and when the timer
 * runs out the action code decides what follows. Buffered commands arrive through UnleashAttack,
 * which sets the attack counts before the manager's attacker setup. Attack, BackToIdle, Reload and
 * the end of an ATTACK tween all index attackList, so SetWeapon must run before any of them.
 * Per-turn counters tick down in UpdateTurn and UpdateSummonSkill.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class CharaController : MonoBehaviour
{
	// Initial position details
	float posY = 0.2f;
	/// <summary>
	/// X where a fresh battle starts and where Reset puts the character; GoToIdle walks from here
	/// to idlePosX.
	/// </summary>
	float spawnPosX = 6;
	/// <summary>
	/// Resting X. Attacks whose position type is not ENEMY are offset from it, attack tweens start
	/// from it, and retreats return to it.
	/// </summary>
	float idlePosX = 2;

	/// <summary>
	/// Slot holding the current weapon instance, picked from weapons by weapon type in SetWeapon;
	/// its first child must carry the WeaponController.
	/// </summary>
	public Transform weapon;
	/// <summary>
	/// Indexed by (int)WEAPON_TYPE.
	/// </summary>
	public Transform[] weapons;
	/// <summary>
	/// Anchor for the effect icon, heal effect, damage numbers, drain orb and camera focus.
	/// </summary>
	public Transform centerOfMass;
	public Transform hitTarget;
		
	// Movement details
	Vector2 from;
	Vector2 to;
	/// <summary>
	/// Seconds left in the current tween; Update moves the character only while this is positive.
	/// </summary>
	float timer = 0;
	/// <summary>
	/// Full tween duration, used as the divisor for progress.
	/// </summary>
	float timerMax = 0;
	/// <summary>
	/// CHARACTER_ACTION code run when the tween ends; -1 means none.
	/// </summary>
	int action = -1;
	/// <summary>
	/// Label for PlayDelayedAnim; "idle" is handled specially in Update.
	/// </summary>
	string delayedAnim = string.Empty;
	float delayedTimer = 0;
	/// <summary>
	/// Set only when StartSlowMotion actually dimmed the screen, so StopSlowMotion undoes only
	/// that.
	/// </summary>
	bool whitedOut = false;
	/// <summary>
	/// Easing for the X motion only; reset to DEFAULT when a tween ends.
	/// </summary>
	EASING_TYPE easingMethod = EASING_TYPE.DEFAULT;
	
	int characterType = 1;
	
	public Animator anim;
	
	/// <summary>
	/// Aura particle systems indexed by the id given to Energy.
	/// </summary>
	public ParticleSystem[] energy;
	public ParticleSystem poison;
	public ParticleSystem dash;
	public ParticleSystem summonFx;
	
	/// <summary>
	/// Multipliers set by status effects: ATTACK_MODE and DEFENCE_MODE from a percent param,
	/// GUARD_MODE 0.5, BEASTMODE 2; each returns to 1 when its effect is removed.
	/// </summary>
	public float attackModifier = 1f;
	public float beastModifier = 1f;
	public float defenseModifier = 1f;
	public float guardModifier = 1f;
	
	/// <summary>
	/// SaveSkillDefault snapshots these two into the defaults below, and ResetSkill restores them.
	/// </summary>
	public float skillAttackModifier = 1f;
	public float skillDefenseModifier = 1f;
	float skillDefaultAttackModifier = 1f;
	float skillDefaultDefenseModifier = 1f;
	public int skillIgnoreState = -1;

	
	/// <summary>
	/// Index into attackList, chosen by SelectAttack.
	/// </summary>
	int currentAttack;
	AttackDescriptor[] attackList;
	
	AudioClip weaponSound;
	
	/// <summary>
	/// Turns of poison left; UpdateTurn decrements it and clears poisoned once it reaches zero or
	/// below.
	/// </summary>
	int poisonTimer = 0;
	bool poisoned = false;
	/// <summary>
	/// Damage dealt on each poisoned turn, taken from the effect's param.
	/// </summary>
	float poisonDamage = 0;
	
	/// <summary>
	/// While true, CheckCounterAttack queues an attack command.
	/// </summary>
	public bool counterAttack = false;
	
	/// <summary>
	/// Created on first use in AddEffectIcon and shared by every effect.
	/// </summary>
	public Transform icon;
	public Transform curseIcon;
	
	public float attack;
	public float defense;
	public float heal;
	public ATTRIBUTE_TYPE attribute;
	public WEAPON_TYPE weaponType;
	public int skill;
	public int skillLevel;
	/// <summary>
	/// Multiplies the heal in UnleashAttack and is zeroed afterwards.
	/// </summary>
	public int healOrbCount = 0;
	/// <summary>
	/// Added to the next attack's character count, then zeroed.
	/// </summary>
	public int overkill = 0;
	
	/// <summary>
	/// Turns left for the skill attribute modifier; counted down by UpdateSummonSkill.
	/// </summary>
	public int skillTurnCount = 0;
	
	/// <summary>
	/// A single field used both ways: below 1 it reduces damage in GetDamageDecreaser, above 1 it
	/// raises it in GetDamageIncreaser.
	/// </summary>
	public float skillAttributeDamageModifier = 1f;
	public ATTRIBUTE_TYPE skillAttributeDamageTarget = ATTRIBUTE_TYPE.NONE;
	public float skillDamageModifierPercentage = 1f;
	public int skillDamageModifierValue = 0;
	
	/// <summary>
	/// Counted down in UpdateTurn. In the damage methods a NONE target matches every attribute.
	/// </summary>
	public int swDamageTurnCount = 0;
	public float swDamageModifier = 1f;
	public ATTRIBUTE_TYPE swDamageTarget = ATTRIBUTE_TYPE.NONE;
	
	/// <summary>
	/// Applied in the damage methods as player level times the modifier.
	/// </summary>
	public int swDamageLevelTurnCount = 0;
	public float swDamageLevelModifier = 1f;
	public ATTRIBUTE_TYPE swDamageLevelTarget = ATTRIBUTE_TYPE.NONE;
	
	/// <summary>
	/// Decremented once per UpdateTurn.
	/// </summary>
	public int swComboLock = 0;
	/// <summary>
	/// Drain orbs left; Impact spends one when an attack's impacts run out. swDrainMultiplier
	/// scales lastPlayerDamage in Drain.
	/// </summary>
	public int swDrainCount = 0;
	public float swDrainMultiplier = 1f;
	
	public AudioClip[] voices;
	
	/// <summary>
	/// Instance made by Reload or ReloadSpecial and fired by Shoot, so one of them must run before
	/// Shoot.
	/// </summary>
	Transform projectile;
	
	/// <summary>
	/// Index of the aura in energy that is playing, or -1.
	/// </summary>
	int lastEnergy = -1;
	
	/// <summary>
	/// Characters in the current attack: the command param plus overkill. It drives the animator
	/// counter and SelectAttack.
	/// </summary>
	public int attackCharacterCount;
	public bool multipleAttack;
	/// <summary>
	/// Starts at attackCharacterCount - 1 and drops by one per Impact; the drain orb fires at zero,
	/// and Burst passes what is left.
	/// </summary>
	public int impactCount;
	public int chainCount;
	
	/// <summary>
	/// Reads the selected set's stats. The skill is stored zero-based (skill_id - 1), looked up
	/// through the set's weapon unit.
	/// </summary>
	public virtual void Init()
	{
		Parameters.InitHp(NetManager.Instance.db.sets()[HudManager.Instance.selectedSet].hp, StateRecorder.ReloadNeeded());
		attribute = (ATTRIBUTE_TYPE)NetManager.Instance.db.sets()[HudManager.Instance.selectedSet].attribute;
		attack = NetManager.Instance.db.sets()[HudManager.Instance.selectedSet].attack;
		defense = NetManager.Instance.db.sets()[HudManager.Instance.selectedSet].defense;
		heal = NetManager.Instance.db.sets()[HudManager.Instance.selectedSet].heal;
		skill = NetManager.Instance.db.units()[(int)NetManager.Instance.db.sets()[HudManager.Instance.selectedSet].weapon_unit_id].skill_id - 1;
		skillLevel = NetManager.Instance.db.units()[(int)NetManager.Instance.db.sets()[HudManager.Instance.selectedSet].weapon_unit_id].skill_level;
	}
	
	// Use this for initialization
	public virtual void Start ()
	{
		// Puts every sprite on the CHARA sorting layer before positioning.
		Preload();
		
		Vector3 pos;
		
		// On a reload the character appears already at idle; otherwise it starts at spawn so
		// GoToIdle can walk it in.
		if (StateRecorder.ReloadNeeded())
		{
			pos = transform.position;
			pos.x = idlePosX;
			transform.position = pos;
		}
		else
		{
			pos = transform.position;
			pos.x = spawnPosX;
			transform.position = pos;
		}
		
		pos = transform.position;
		pos.y = posY;
		transform.position = pos;
		transform.localScale = Vector3.one;
		(GetComponent("Shadow") as Shadow).enabled = true;
		
		HudManager.Instance.hpGauge.SendMessage("Init", transform);
		
		// The attribute enum value picks the gauge icon; for example, attribute 3 gives
		// "attribute-icon-3".
		int a = (int)attribute;
		
		(HudManager.Instance.hpGauge.FindChild("Attribute").GetComponent("UISprite") as UISprite).spriteName = "attribute-icon-" + a;
						
		// With no walk-in on reload the gauge plays here; otherwise Update plays it when the WALK
		// tween ends.
		if (StateRecorder.ReloadNeeded()) HudManager.Instance.hpGauge.BroadcastMessage("Play", false);
		
		// Each checked flag multiplies a stat by 1.5. HP is re-initialised from the set's base
		// value, so a base of 1000 becomes 1500.
		if (NetManager.Instance.CheckFlag(6)) attack *= 1.5f;
		if (NetManager.Instance.CheckFlag(8)) heal *= 1.5f;
		if (NetManager.Instance.CheckFlag(7)) Parameters.InitHp(NetManager.Instance.db.sets()[HudManager.Instance.selectedSet].hp * 1.5f, StateRecorder.ReloadNeeded());
		// Handicap 1 applies a permanent state (duration -1) whose type is handicap_param; the
		// resist roll in AddStateModifier still applies.
		if (Stage.current.handicap == 1)
		{
			WordEffectDescriptor w = new WordEffectDescriptor();
			w.type = (WORDEFFECT_TYPE)Stage.current.handicap_param;
			w.duration = -1;
			
			AddStateModifier(w, true);
			
		}
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		float elapsed = Time.deltaTime;

		// Move Manager, backward to the idle position.
		if (timer > 0)
		{	
			timer -= elapsed;
			Vector3 pos;
			// X moves only once timer falls to timerMax. While Attack's extra attackDelay is still
			// counting, 1 - timer/timerMax is negative, Lerp clamps it, and the character holds at
			// from. For example, timerMax 0.5 with delay 0.2 starts at 0.7: nothing moves for
			// 0.2s, and at timer 0.25 linear progress is 0.5.
			if (timer <= timerMax)
			{
				// Move position.
				pos = transform.position;
				// Ease turns linear progress into the eased fraction of the X distance.
				pos.x = Mathf.Lerp(from.x, to.x, Utils.Ease(0, 1, 1 - timer / timerMax, easingMethod));
				transform.position = pos;
			}
			
			pos = transform.position;
			pos.y = Mathf.Lerp(from.y, to.y, 1 - timer / timerMax);
			transform.position = pos;
			
			// action is read into a local and cleared before dispatch, so MoveFromTo in the ATTACK
			// branch can set a new action without being wiped.
			if (timer <= 0)
			{
				timer = 0;
				easingMethod = EASING_TYPE.DEFAULT;
				
				int a = action;
				
				action = -1;
				
				if (a == (int)CHARACTER_ACTION.WALK)
				{
					anim.SetBool("walk", false);
					if (Manager.Instance.started) HudManager.Instance.hpGauge.BroadcastMessage("Play", false);
				}
				else if (a == (int)CHARACTER_ACTION.ATTACK)
				{
					// After an attack move, a positive attackDuration holds the current spot with
					// a DELAY tween of that length; DELAY ends with no follow-up.
					if (attackList[currentAttack].attackDuration > 0)
					MoveFromTo(transform.position, transform.position, attackList[currentAttack].attackDuration, (int)CHARACTER_ACTION.DELAY);
				}
				else if (a == (int)CHARACTER_ACTION.RETURN)
				{
					anim.SetBool("walk", false);
					Manager.Instance.OnNotify(NOTIFICATION.WAIT);
				}
				else if (a == (int)CHARACTER_ACTION.DELAY) { }
				else if (a == (int)CHARACTER_ACTION.RETREAT) Manager.Instance.SetAttackAvailable(true);

			}
		}
		
		// Delayed animation
		if (delayedTimer > 0)
		{	
			delayedTimer -= elapsed;
			if (delayedTimer <= 0)
			{
				delayedTimer = 0;
				
				// "idle" only clears the walk flag instead of playing a state.
				if (delayedAnim == "idle") anim.SetBool("walk", false);
				else PlayAnim(delayedAnim);
			}
		}
	}
	
	/// <summary>
	/// End-of-turn coroutine. The poison phase waits about one second in total before the turn
	/// counters tick and attacks are re-enabled.
	/// </summary>
	public virtual IEnumerator UpdateTurn(bool success)
	{
		swComboLock--;

		Manager.Instance.spirit.SetSummon(Settings.bonusSummonTurn);
		Manager.Instance.friendSpirit.SetSummon(Settings.bonusSummonTurn);
		
		if (poisoned)
		{
			poisonTimer--;
			
			// Parsed as (not about to end and not over) or completionDisplay < 1. Poison damage is
			// skipped while a wave finishes, unless completionDisplay is below 1.
			if (!Manager.Instance.wave.IsAboutToEnd() && !Manager.Instance.wave.IsOver() || WaveController.completionDisplay < 1)
			{
				yield return new WaitForSeconds(0.7f);
				
				Manager.Instance.ReceiveAttack(poisonDamage, false);
				Manager.Instance.OnNotify(NOTIFICATION.POISION);
				
			}
			
			if (poisonTimer <= 0) poisoned = false;
			
			yield return new WaitForSeconds(0.3f);
		}
		
		if (icon != null) icon.SendMessage("UpdateTurn");
		
		if (swDamageTurnCount > 0)
		{
			swDamageTurnCount--;
			if (swDamageTurnCount == 0)
			{
				swDamageModifier = 1;
				swDamageTarget = ATTRIBUTE_TYPE.NONE;
			}
		}
		
		if (swDamageLevelTurnCount > 0)
		{
			swDamageLevelTurnCount--;
			if (swDamageLevelTurnCount == 0)
			{
				swDamageLevelModifier = 0;
				swDamageLevelTarget = ATTRIBUTE_TYPE.NONE;
			}
		}

		// Attacks are re-enabled before the wave-end check, which is skipped while
		// lockUntilNextWave is set.
		Manager.Instance.SetAttackAvailable(true);
		if (!Manager.Instance.lockUntilNextWave) StartCoroutine(Manager.Instance.CheckWaveEnd());
	}
		
	public virtual void SelectAttack()
	{
		// Maps the character count to one of three attacks: 2 gives 0, 3 gives 1, and 4 or more
		// give 2.
		currentAttack = attackCharacterCount - 2;
		if (currentAttack > 2) currentAttack = 2;
	}
	
	// Plays character battle anim
	public virtual void PlayAnim(string label)
	{
		// "attack" is turned into animator parameters, and idle is played as the state so the
		// transition comes from those parameters.
		if (label == "attack")
		{
			label = "idle";
			anim.SetInteger("counter", attackCharacterCount);
			anim.SetBool("walk", false);
			anim.SetBool("attack", true);
		}
		
		anim.Play(label);
	}
	
	// Plays a selected animation with a set delay
	public virtual void PlayDelayedAnim(string label, float delay)
	{
		// Only one pending animation; a later call replaces the earlier label and delay.
		delayedAnim = label;
		delayedTimer = delay;
	}
	
	public virtual void Freeze(bool on)
	{
	}
			
	// Move the character to Idle position.
	public virtual void GoToIdle()
	{	
		// The walk lasts WALK_PHASE_SPEED + 0.2 seconds; its WALK end clears the walk flag and may
		// start the HP gauge.
		MoveFromTo(new Vector2(spawnPosX, posY), new Vector2(idlePosX, posY), Utils.WALK_PHASE_SPEED + 0.2f, (int)CHARACTER_ACTION.WALK);
		anim.SetBool("walk", true);
	}
	
	// Move the character back to Idle Position.
	public virtual void BackToIdle()
	{
		// A retreatSpeed of zero means no return move, so attacks are re-enabled at once.
		// Otherwise retreatSpeed is used as the tween's duration in seconds.
		if (attackList[currentAttack].retreatSpeed == 0) Manager.Instance.SetAttackAvailable(true);
		else
		{
			easingMethod = attackList[currentAttack].retreatEasing;
			MoveFromTo(transform.position, new Vector2(idlePosX, posY), attackList[currentAttack].retreatSpeed, (int)CHARACTER_ACTION.RETREAT);
		}
	}
	
	// Move the character from a position to another position with speed and according to action type.
	public virtual void MoveFromTo(Vector2 f, Vector2 t, float time, int a)
	{
		// Replaces any tween in progress; its pending end action is dropped.
		from = f;
		to = t;
		timer = time;
		timerMax = time;
		action = a;
	}
	
	public virtual void Reset()
	{
		Vector3 pos = transform.position;
		pos.x = spawnPosX;
		transform.position = pos;
	}
	
	public virtual void Attack()
	{
		// The attack animation plays even when there is no enemy to move toward.
		PlayAnim("attack");
		
		if (Manager.Instance.enemy == null) return;
		
		easingMethod = attackList[currentAttack].attackEasing;
		Vector2 t = new Vector2();
		// ENEMY positions are offset from the enemy's hitTarget X at the enemy's Y; other
		// positions are offset from idle.
		if (attackList[currentAttack].attackPosType == POSITION_TYPE.ENEMY)
		{
			t.x = (float)Manager.Instance.enemy.hitTarget.position.x + attackList[currentAttack].attackPosX;
			t.y = Manager.Instance.enemy.transform.position.y;
		}
		else
		{
			t.x = idlePosX + attackList[currentAttack].attackPosX;
			t.y = posY;
		}
		// The tween always starts from the idle point, not the current position.
		Vector2 f = new Vector2(idlePosX, posY);
		
		MoveFromTo(f, Manager.Instance.enemy == null ? new Vector2(attackList[currentAttack].attackPosX, posY) : t, attackList[currentAttack].attackSpeed, (int)CHARACTER_ACTION.ATTACK);
		// Added after MoveFromTo so that timer exceeds timerMax and the move waits out attackDelay
		// (see Update).
		timer += attackList[currentAttack].attackDelay;
	}
	
	public virtual void Reload()
	{
		// Builds the first attack's projectile under the weapon controller's hitTarget with a
		// zeroed local transform.
		projectile = Instantiate(attackList[0].projectile.transform) as Transform;
		projectile.parent = (weapon.GetChild(0).GetComponent("WeaponController") as WeaponController).hitTarget;
		projectile.localScale = Vector3.one;
		projectile.localPosition = Vector3.zero;
		Quaternion rotation = projectile.localRotation;
		rotation.eulerAngles = Vector3.zero;
		projectile.localRotation = rotation;
	}
	
	public virtual void ReloadSpecial()
	{
		// Same as Reload but uses the second attack entry.
		projectile = Instantiate(attackList[1].projectile.transform) as Transform;
		projectile.parent = (weapon.GetChild(0).GetComponent("WeaponController") as WeaponController).hitTarget;
		projectile.localScale = Vector3.one;
		projectile.localPosition = Vector3.zero;
		Quaternion rotation = projectile.localRotation;
		rotation.eulerAngles = Vector3.zero;
		projectile.localRotation = rotation;
	}
	
	public virtual Transform GetWeaponHitTarget()
	{
		return (weapon.GetChild(0).GetComponent("WeaponController") as WeaponController).hitTarget;
	}
	
	public virtual void Shoot()
	{
		(projectile.GetComponent("Projectile") as Projectile).Shoot();
		(projectile.GetComponent("Projectile") as Projectile).tailOrient.enabled = true;
		
		// MORNING weapons play their sound on the shot; in SlashUp and SlashDown they play sound 5
		// instead.
		if (weaponType == WEAPON_TYPE.MORNING) Singleton<SoundManager>.Instance.PlayClip(weaponSound);
	}
	
	
	
	/// <summary>
	/// -1 stops the current aura; a new id stops the previous aura first; the same id plays it
	/// again. Energy(2) then Energy(0) stops 2 and plays 0, and a following Energy(-1) stops 0 but
	/// keeps lastEnergy at 0.
	/// </summary>
	public virtual void Energy(int id)
	{
		if (id == -1)
		{
			if (lastEnergy >= 0) energy[lastEnergy].Stop();
		}
		else
		{
			if (lastEnergy != id)
			{
				if (lastEnergy >= 0) energy[lastEnergy].Stop();
				
				lastEnergy = id;
			}
		
			energy[lastEnergy].Play();
		}
	}
	
	/// <summary>
	/// Duration is truncated to int for the icon.
	/// </summary>
	public virtual void AddEffectIcon(int t, float duration)
	{
		if (icon == null)
		{
			icon = Singleton<PrefabPool>.Instance.AddTo("EffectIcon", HudManager.Instance.hudParent, (Vector2.zero));
			icon.SendMessage("Init", centerOfMass);
		}
		
		(icon.GetComponent("EffectIcon") as EffectIcon).AddEffect(t, (int)duration);
	}
	
	/// <summary>
	/// Undoes the HUD and grid side of poison, atrophy, curse, stun, chaos, seal and stasis, and
	/// stops the aura. Numeric modifiers such as guardModifier and attackModifier are left as they
	/// are.
	/// </summary>
	public virtual void ClearEffects()
	{
		poison.Stop();
		poisonTimer = 0;
		poisoned = false;
		
		HudManager.Instance.grid.Atrophy(false);
		
		AttackButton.cursed = false;
		
		HudManager.Instance.grid.Paralize(false);
		Grid.chaos = false;
				
		if (lastEnergy >= 0) energy[lastEnergy].Stop();
				
		if (icon != null) (icon.GetComponent("EffectIcon") as EffectIcon).RemoveAll();
		
		if (curseIcon != null) GameObject.Destroy(curseIcon.gameObject);
		
		HudManager.Instance.summonButton.parent.BroadcastMessage("Seal", false);
		
		HudManager.Instance.grid.UnFreeze();
	}
	
	/// <summary>
	/// Adding an effect shows an icon slot per type (0 for poison up to 13 for defence mode) and
	/// sets its state; removing it reverses that state.
	/// </summary>
	public virtual void AddStateModifier(WordEffectDescriptor effect, bool on)
	{
		int i = 0;
		
		// skillIgnoreState is a percent chance (0 to 100) to resist; it is checked for additions
		// only, so a removal always applies.
		if (on && skillIgnoreState != -1 && Random.Range(0, 100) < skillIgnoreState) return;
		
		switch (effect.type)
		{
			// Poison
			case WORDEFFECT_TYPE.POISON:
				if (on)
				{
					AddEffectIcon(0, effect.duration);
					poison.Play();
					poisonTimer = effect.duration;
					poisonDamage = effect.param;
					poisoned = true;
				}
				else
				{
					poison.Stop();
					poisonTimer = i;
					poisoned = false;
				}
				break;
			// Shield
			case WORDEFFECT_TYPE.SHIELD:
				if (on)
				{
					AddEffectIcon(1, effect.duration);
					
				}
				else
				{
					// Removing the shield winds down the enemy's shared effect: its particles
					// stop, Killer is attached with 2, and the static reference is cleared.
					if (EnemyController.effect != null)
					{
						foreach (ParticleSystem p in EnemyController.effect.GetComponentsInChildren(typeof(ParticleSystem)))
							p.Stop();
						
						EnemyController.effect.gameObject.AddComponent("Killer");
             	       	EnemyController.effect.SendMessage("Init", 2);
						EnemyController.effect = null;
					}
				}
				
				break;
				
			case WORDEFFECT_TYPE.CURSE:
				if (on)
				{
					AddEffectIcon(2, effect.duration);
					
					curseIcon =  Singleton<PrefabPool>.Instance.AddTo("CurseText", HudManager.Instance.centerButtons, (Vector2.one), (Vector2.zero));
					AttackButton.cursed = true;
				}
				else		
				{
					AttackButton.cursed = false;
					GameObject.Destroy(curseIcon.gameObject);
				}
					
				break;
			case WORDEFFECT_TYPE.CHAOS:
				if (on)
				{
					Grid.chaos = true;
					AddEffectIcon(3, effect.duration);
				}
				else Grid.chaos = false;
				
				break;
			case WORDEFFECT_TYPE.ATROPHY:
				if (on)
				{
					HudManager.Instance.grid.Atrophy(true);
					AddEffectIcon(4, effect.duration);
				}
				else HudManager.Instance.grid.Atrophy(false);
				break;
				// Stasis
			case WORDEFFECT_TYPE.STASIS:
				if (on)
				{
					HudManager.Instance.grid.Freeze();
					AddEffectIcon(5, effect.duration);
				}
				
				break;
			case WORDEFFECT_TYPE.SEAL:
				if (on)
				{
					HudManager.Instance.summonButton.parent.BroadcastMessage("Seal", true);
					AddEffectIcon(6, effect.duration);
				}
				else HudManager.Instance.summonButton.parent.BroadcastMessage("Seal", false);
				break;
				
			case WORDEFFECT_TYPE.STUN:
				if (on)
				{
					HudManager.Instance.grid.Paralize(true);
					AddEffectIcon(7, effect.duration);
				}
				else HudManager.Instance.grid.Paralize(false);
				break;

			case WORDEFFECT_TYPE.REGENERATION:
				if (on)	AddEffectIcon(8, effect.duration);
				else energy[lastEnergy].Stop();
				break;
			case WORDEFFECT_TYPE.COUNTER_ATTACK:
				if (on)
				{
					AddEffectIcon(9, effect.duration);
					counterAttack = true;
				}
				else
				{
					energy[lastEnergy].Stop();
					counterAttack = false;
				}
				break;
			case WORDEFFECT_TYPE.GUARD_MODE:
				if (on)
				{
					AddEffectIcon(10, effect.duration);
					guardModifier = 0.5f;
				}
				else
				{
					energy[lastEnergy].Stop();
					guardModifier = 1f;
				}
				break;
			case WORDEFFECT_TYPE.BEASTMODE:
				if (on)
				{
					AddEffectIcon(11, effect.duration);
					beastModifier  = 2f;
				}
				else
				{
					energy[lastEnergy].Stop();
					beastModifier = 1f;
				}
				break;
			case WORDEFFECT_TYPE.ATTACK_MODE:
				if (on)
				{
					AddEffectIcon(12, effect.duration);
					// The param is a percent bonus: 30 gives a multiplier of 1.3.
					attackModifier = 1f + (effect.param / 100f);
				}
				else
				{
					energy[lastEnergy].Stop();
					attackModifier = 1f;
				}
				break;
			case WORDEFFECT_TYPE.DEFENCE_MODE:
				if (on)
				{
					AddEffectIcon(13, effect.duration);
					defenseModifier = 1f + (effect.param / 100f);
				}
				else
				{
					energy[lastEnergy].Stop();
					defenseModifier = 1f;
				}
				break;
		}
	}
	
	public virtual void WeaponEffectOn()
	{
		if ((weapon.GetChild(0).GetComponent("WeaponController") as WeaponController).effect != null) (weapon.GetChild(0).GetComponent("WeaponController") as WeaponController).effect.SetActive(true);		
	}
	
	public virtual void WeaponEffectOff()
	{
		if ((weapon.GetChild(0).GetComponent("WeaponController") as WeaponController).effect != null) (weapon.GetChild(0).GetComponent("WeaponController") as WeaponController).effect.SetActive(false);		
	}
	
	/// <summary>
	/// Dims only when the wave is ending or over and completionDisplay is at least 1; whitedOut
	/// records that it did.
	/// </summary>
	public virtual void StartSlowMotion()
	{
		EffectManager.Instance.BeforeLastAttack();
		
		if (Manager.Instance.wave.IsAboutToEnd() || Manager.Instance.wave.IsOver())
		{
			if (WaveController.completionDisplay >= 1)
			{
				TimeManager.Instance.SlowMotion(true);
				Colorizer.Colorize(new Color(0.4f, 0.4f, 0.4f), 0.1f);
				whitedOut = true;
			}
		}
	}
	
	public virtual void StopSlowMotion()
	{
		if (whitedOut)
		{
			TimeManager.Instance.SlowMotion(false);
			Colorizer.Colorize(Colorizer.DefaultColor(), 0.5f);
			whitedOut = false;
		}
	}
	
	/// <summary>
	/// Dims on every call but leaves whitedOut unset, so StopSlowMotion does not undo this
	/// colouring.
	/// </summary>
	public virtual void SlowDown()
	{
		Camera.main.SendMessage("LastAttack", centerOfMass);
		TimeManager.Instance.SlowDown();
		Colorizer.Colorize(new Color(0.4f, 0.4f, 0.4f), 0.3f);
	}
			
	/// <summary>
	/// Called once per hit. With attackCharacterCount 3, impactCount starts at 2: the first Impact
	/// leaves 1, the second reaches 0 and, if swDrainCount is above 0, sends a drain orb from the
	/// enemy to the character.
	/// </summary>
	public virtual void Impact()
	{
		if (impactCount > 0) impactCount--;
		
		if (Manager.Instance.enemy != null)
		{
			Manager.Instance.OnNotify(NOTIFICATION.ATTACK);
			
			HudManager.Instance.Flash(0.1f, Utils.FLASH_LAYER_BACK, Color.white, FLASH_TYPE.NORMAL);
			
			Parameters.pending = false;
			
			Manager.Instance.shaker.Shake(0.2f, 0.5f, true);
		
			TimeManager.Instance.Freeze(0.2f);
			
			if (impactCount == 0 && swDrainCount > 0)
			{
				swDrainCount--;
				Orb orb = Singleton<PrefabPool>.Instance.Instantiate("DrainOrb").GetComponent("Orb") as Orb;
				orb.transform.parent = HudManager.Instance.hudParent;
				orb.owner = transform;
				orb.InitObject(Utils.WorldToHUD(Manager.Instance.enemy.centerOfMass), centerOfMass, 1f, 11, new Color(0, 1, 0), new Vector2(0, 0));
			}
		}
	}
	
	public virtual void SlashUp()
	{
		// 0 and 1 pick the upward and downward impact effect.
		EffectManager.Instance.Impact(Manager.Instance.enemy, 0);
		if (weaponType!=WEAPON_TYPE.MORNING) Singleton<SoundManager>.Instance.PlayClip(weaponSound);
		else Singleton<SoundManager>.Instance.PlaySound(5);
	}
	
	public virtual void SlashDown()
	{
		EffectManager.Instance.Impact(Manager.Instance.enemy, 1);
		if (weaponType!=WEAPON_TYPE.MORNING) Singleton<SoundManager>.Instance.PlayClip(weaponSound);
		else Singleton<SoundManager>.Instance.PlaySound(5);
	}
	
	public virtual void Land()
	{
		Transform landEffect = Singleton<PrefabPool>.Instance.AddTo("Land", Manager.Instance.gameRoot);
		landEffect.position = transform.position;
		Manager.Instance.shaker.Shake(0.08f, 0.3f, true);
		Singleton<SoundManager>.Instance.PlaySound(16);
	}
	
	public virtual void Burst()
	{
		StartCoroutine(EffectManager.Instance.LastAttack(impactCount));
		Manager.Instance.shaker.Shake(1.0f, 1.0f, true);
		HudManager.Instance.shaker.Shake(Utils.GetFrameX(0.03f), 1.0f, true);
		Singleton<SoundManager>.Instance.PlaySound(5);
	}
	
	public virtual void Dash()
	{
		dash.SendMessage("Init");
		dash.Play();
		Singleton<SoundManager>.Instance.PlaySound(20);
	}
	
	public virtual void Jump()
	{
		Singleton<SoundManager>.Instance.PlaySound(20);
	}
	
	public virtual void Summon(bool on)
	{
		// Sets the summon flag on the manager's character animator, not necessarily this one's.
		Manager.Instance.chara.anim.SetBool("summon", on);
		
		if (on) 
		{
			PlayVoice(5);
			summonFx.Play();
		}
		else summonFx.Stop();
	}
	
	public virtual void SetWeapon(string name)
	{
		// The loaded prefab's WeaponController decides the weapon slot, sound and attackList.
		Transform w = Instantiate(LoadingManager.Instance.loader.LoadData(name)) as Transform;
		WeaponController wc = w.GetComponent("WeaponController") as WeaponController;
		
		weaponType = wc.type;
		weapon = weapons[(int)weaponType];
		
		weaponSound = wc.sound;
		
		w.parent = weapon;
		w.localPosition = Vector3.zero;
		Quaternion rotation = w.localRotation;
		rotation.eulerAngles = Vector3.zero;
		w.localRotation = rotation;
		w.localScale = Vector3.one;
		
		SpriteRenderer s = w.GetComponent("SpriteRenderer") as SpriteRenderer;
		s.sortingLayerName = "CHARA";
		
		attackList = wc.attackList;
	}
	
	public virtual void CounterAttack()
	{
	}
	
	public virtual void CheckCounterAttack()
	{
		// Needs an enemy to be present. The queued param 3 becomes attackCharacterCount 3, plus
		// any overkill, in UnleashAttack.
		if (counterAttack && Manager.Instance.enemy.hpAmount > 0) 
			Manager.Instance.attackBuffer.Add(new AttackBufferCommand(BUFFER_COMMAND_TYPE.ATTACK, transform, 3));
	}
	
	public virtual IEnumerator UnleashAttack (AttackBufferCommand command)
	{
		// While a chain is resolving or not yet checked, the command goes back to the front of the
		// buffer and attacks are re-enabled so it is retried.
		if (Singleton<HudManager>.Instance.grid.chainCounter > 0 || !Singleton<HudManager>.Instance.grid.chainChecked)
		{
			Singleton<Manager>.Instance.attackBuffer.Unshift(command);
			Singleton<Manager>.Instance.SetAttackAvailable(true);
		}
		else if (command.type == BUFFER_COMMAND_TYPE.ATTACK)
		{
			if (!Singleton<Manager>.Instance.wave.IsOver())
			{
				multipleAttack = false;
				// For example, param 4 with overkill 2 gives 6 characters and impactCount 5.
				attackCharacterCount = (int)(command.param + overkill);
				overkill = 0;
				impactCount = (attackCharacterCount - 1);
				Singleton<Manager>.Instance.SetState(GAME_STATE.ATTACKER_SETUP);
			}
			else Singleton<Manager>.Instance.SetAttackAvailable(true);
		}
		else if (command.type == BUFFER_COMMAND_TYPE.HEAL)
		{
			if (healOrbCount > 0)
			{
			Singleton<SoundManager>.Instance.PlaySound(14);
			Transform effect = Singleton<PrefabPool>.Instance.Instantiate("HealEffect");
			effect.position = centerOfMass.position;
			Colorizer.Uncolorize(new Color(0.4f, 0.4f, 0.4f), 2.0f);
			// For example, heal 100 with modifier 1.2 rounds to 120, combo 5 adds 5 to make 125,
			// and 2 orbs give 250. The value is passed negated to SetHp, as Drain does.
			int heal = (int)((Mathf.Round(this.heal * Settings.charHealModifier((int)command.param)) + HudManager.Instance.comboCount) * healOrbCount);
			Parameters.SetHp(-heal);
			Singleton<HudManager>.Instance.DamageDraw (centerOfMass.position, "+", heal, Color.green, true);
			yield return new WaitForSeconds(1.0f);
			// Orbs are cleared only after the one-second wait.
			healOrbCount = 0;
			}
			Singleton<Manager>.Instance.SetAttackAvailable(true);
		}
		else if (command.type == BUFFER_COMMAND_TYPE.SUMMON)
		{	
			Singleton<Manager>.Instance.spirit.attackCharacterCount = (int)command.param;
			HudManager.Instance.Summon(false); 
		}
		else if (command.type == BUFFER_COMMAND_TYPE.SUMMON_FRIEND)
		{	
			Singleton<Manager>.Instance.friendSpirit.attackCharacterCount = (int)command.param;
			HudManager.Instance.Summon(true); 
		}
		else if (command.type == BUFFER_COMMAND_TYPE.UPDATE_TURN) StartCoroutine(UpdateTurn(command.param == 1)); 
		
		yield break;
	}
	
	public virtual void Drain()
	{
		// For example, lastPlayerDamage 200 with multiplier 0.5 restores 100.
		float damage = Singleton<Manager>.Instance.lastPlayerDamage * swDrainMultiplier;
		
		Parameters.SetHp(-damage);
		Singleton<HudManager>.Instance.DamageDraw (centerOfMass.position, "+", (int)damage, Color.green, true);
	}
			
	public virtual void SetLayer(int newLayer)
	{
		SetLayerRecursively(gameObject, newLayer);
	}
	
	/// <summary>
	/// Children named "Effects" and everything under them keep their layer.
	/// </summary>
	public virtual void SetLayerRecursively(GameObject obj, int newLayer)
	{
	    if (null == obj)
	    {
	        return;
	    }

	    obj.layer = newLayer;
	
	    foreach (Transform _trans in obj.transform)
        {
            if (null == _trans)
            {
                continue;
            }

            if (_trans.gameObject.name == "Effects") continue;
            
            SetLayerRecursively(_trans.gameObject, newLayer);
        }
    }

	public virtual void Preload()
	{
		Component[] h = GetComponentsInChildren(typeof(SpriteRenderer));
		
		foreach (SpriteRenderer r in h)
		{
			r.sortingLayerName = "CHARA";
		}
	}
	
	/// <summary>
	/// The damage percentage and flat value return to neutral; the attack and defence multipliers
	/// return to the values saved by SaveSkillDefault.
	/// </summary>
	public virtual void ResetSkill()
	{
		skillAttackModifier = skillDefaultAttackModifier;
		skillDefenseModifier = skillDefaultDefenseModifier;
		
		skillDamageModifierPercentage = 1f;
		skillDamageModifierValue = 0;
	}
	
	/// <summary>
	/// Applies only the reducing parts, in order: attribute multiply, sw multiply, level add,
	/// percentage multiply, flat add. For example, 100 with an attribute modifier of 0.5 gives 50,
	/// a percentage of 0.8 gives 40, and a value of -5 gives 35.
	/// </summary>
	public virtual float GetDamageDecreaser(float dmgIn, ATTRIBUTE_TYPE attribute)
	{
		if (skillAttributeDamageTarget == attribute && skillAttributeDamageModifier < 1f)
		dmgIn *= skillAttributeDamageModifier;
		if ((swDamageTarget == attribute || swDamageTarget == ATTRIBUTE_TYPE.NONE) && swDamageModifier < 1f) dmgIn *= swDamageModifier;
		// swDamageLevelModifier is negative in this branch, so adding level times it lowers
		// the damage; a level-10 player with modifier -2 turns 75 into 55.
		if (swDamageLevelTarget == attribute && swDamageLevelModifier < 0) dmgIn += (Singleton<NetManager>.Instance.db.status().level * swDamageLevelModifier);
		if (skillDamageModifierPercentage < 1f)
		dmgIn *= skillDamageModifierPercentage;
		if (skillDamageModifierValue < 0) 
		dmgIn += skillDamageModifierValue;
		
		return dmgIn;
	}
	
	/// <summary>
	/// Mirror of GetDamageDecreaser that applies only the raising parts, in the same order.
	/// </summary>
	public virtual float GetDamageIncreaser(float dmgIn, ATTRIBUTE_TYPE attribute)
	{
		if (skillAttributeDamageTarget == attribute && skillAttributeDamageModifier > 1f) dmgIn *= skillAttributeDamageModifier;
		if ((swDamageTarget == attribute || swDamageTarget == ATTRIBUTE_TYPE.NONE) && swDamageModifier > 1f) dmgIn *= swDamageModifier;
		if (swDamageLevelTarget == attribute && swDamageLevelModifier > 0) dmgIn += (Singleton<NetManager>.Instance.db.status().level * swDamageLevelModifier);
		if (skillDamageModifierPercentage > 1f)
		dmgIn *= skillDamageModifierPercentage;
		if (skillDamageModifierValue > 0) 
		dmgIn += skillDamageModifierValue;
		
		return dmgIn;
	}
	
	public virtual void SaveSkillDefault()
	{
		skillDefaultAttackModifier = skillAttackModifier;
		skillDefaultDefenseModifier = skillDefenseModifier;
	}
	
	/// <summary>
	/// At expiry only the skill attribute modifier and target are reset; the sw counters tick in
	/// UpdateTurn.
	/// </summary>
	public virtual void UpdateSummonSkill()
	{
		if (skillTurnCount > 0)
		{
			if (--skillTurnCount == 0)
			{
				skillTurnCount = 0;
				skillAttributeDamageModifier = 1f;
				skillAttributeDamageTarget = ATTRIBUTE_TYPE.NONE;
				
			}
		}
	}
	
	public virtual void PlayVoice(int voiceId)
	{
		// Ids beyond the voices array play nothing.
		if (voices.Length > voiceId)
		{
			Singleton<SoundManager>.Instance.PlayVoice(voices[voiceId]);
		}
	}
	
	#region UNSERIALIZE
	public virtual void Main(){}
	#endregion
}
