/*
 * Runs one enemy in a turn-based battle. Init, then Start, place it, build its HUD gauge and touch
 * trigger, and Update runs a per-frame state machine (NOT_READY walk-in, IDLE, ACTION, HIT, END)
 * whose switches are queued by SetState and applied at the top of the next Update. Each turn
 * DecrementCounter counts atkCount down and, at zero, pushes an attack command into
 * manager.attackBuffer. UnleashAttack later consumes it: AttackSequence tweens the enemy, hitTimer
 * fires ExecuteDamage against the character, and actionAfterMove chains the walk back. Damage to
 * the enemy goes through the SetHp family, the gauge eases toward hpAmountVirtual, and HitEnemy
 * scores, drops treasure and ends the enemy once HP reaches zero.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class EnemyController : MonoBehaviour {
	/// <summary>
	/// Reset values for a spirit summon run: SKILL_COUNT hits spaced SKILL_TIME seconds apart,
	/// restored after each run ends.
	/// </summary>
	public int SKILL_COUNT = 5;
	public float SKILL_TIME = 0.2f;
	public static bool counterAffectAll = true;
	public static bool lockExperience;
	public static float treasureMoneyAdd;
		
	/// <summary>
	/// Init adds its yPos to this value rather than replacing it, and Start then uses the sum as
	/// the world Y.
	/// </summary>
	public float posY;
	/// <summary>
	/// The walk-in tweens from spawnPosX to idlePosX, and leaving tweens back the other way.
	/// </summary>
	public float spawnPosX, idlePosX;
	public ANIMATION_TYPE animationType = ANIMATION_TYPE.TWEEN;
	/// <summary>
	/// walking decides whether the boss scale goes on the root transform or only on the first
	/// child.
	/// </summary>
	public bool walking, shooting;
	
	public ENEMY_GENRE genre;
	public Vector2 gaugeOffset = new Vector2(-0.5f,0.7f);
	
	public string weaponPrefab = string.Empty;
		
	/// <summary>
	/// Indexed by currentAttack; SelectAttack's choice travels through the buffer command's param
	/// before UnleashAttack stores it here.
	/// </summary>
	public AttackDescriptor[] attackList;
	int currentAttack;
	/// <summary>
	/// The current horizontal tween: Update eases x from `from` to `to` while timer counts down
	/// from timerMax. Any timer above zero means a move is running, and extra time added on top
	/// holds the enemy at `from`, because Mathf.SmoothStep clamps its fraction to 0..1.
	/// </summary>
	float from, to, timer, timerMax;
	/// <summary>
	/// Follow-up when a tween ends: 1 after the attack approach, 2 after the in-place attack move,
	/// 3 for a plain return to idle, 4 after walking off the field (ends the enemy).
	/// </summary>
	int actionAfterMove;
	
	Manager manager;
	/// <summary>
	/// skillFlag marks a running summon run; skillTime counts down to the next hit and skillCount
	/// holds the hits left.
	/// </summary>
	bool skillFlag;
	float skillTime = 0.2f;
	int skillCount = 5;
	
	/// <summary>
	/// phase STAND marks the first frame of a state, RUN an ongoing state, and CHANGE a pending
	/// switch to next_state.
	/// </summary>
	public ENEMY_STATE state = ENEMY_STATE.NOT_READY;
	ENEMY_STATE next_state = ENEMY_STATE.NOT_READY;
	STATE_PHASE phase = STATE_PHASE.STAND;
	
	/// <summary>
	/// Copied from attackTime in Init; GetTimer divides by it.
	/// </summary>
	float attackTimerMax = 7.0f;
	public float attackTimer;
	
	/// <summary>
	/// Seconds from the start of an attack until ExecuteDamage fires.
	/// </summary>
	float hitTimer;
	
	/// <summary>
	/// Set when the enemy walks away instead of dying; END then skips the damage number, explosion
	/// and death sound.
	/// </summary>
	bool leave;
	
	int index;
	
	/// <summary>
	/// Set once, on the first END frame. It stops tweening in Update and makes attack commands be
	/// dropped.
	/// </summary>
	public bool dead;
	/// <summary>
	/// Shared by every enemy: one darkness effect at a time. It is created only while null, and
	/// NOT_FOG attacks are rejected while it exists.
	/// </summary>
	public static Transform effect;
	
	/// <summary>
	/// Truncated value of the last SetHp or SetHpDisplay call, shown by the HIT and END damage
	/// numbers.
	/// </summary>
	int lastReceivedDamage;
	
	// DATA
	public int id;
	/// <summary>
	/// Maximum HP; SetLevel overwrites it with the grown value.
	/// </summary>
	public float hp;
	public float exp;
	public float attack;
	public float defense;
	public float accuracy;
	public float scoreValue;
	public float moneyValue;
	public int crystalSmall, crystalMedium, crystalBig;
	public float attackTime;
	/// <summary>
	/// Turns between attacks; atkCount is the live countdown that gets restored from it.
	/// </summary>
	public int attackCounter = 3;
	public float bossScale = 1.0f;
	public ATTRIBUTE_TYPE attribute;
	/// <summary>
	/// hpAmount is the real HP. hpAmountVirtual is what the gauge shows, which SetHpDisplay can
	/// move alone, and hpDisplay is the 0..1 gauge fraction.
	/// </summary>
	public float hpAmount;
	public float hpAmountVirtual;
	public float hpDisplay = 1.0f;
	/// <summary>
	/// Freeze sets this to 0, Paralysis to 0.5, and clearing either one sets it back to 1.
	/// </summary>
	public float modSpeed = 1.0f;
	public float modAttack = 1.0f;
	public float modDefense = 1.0f;
	public float dropRate;
	public DropDescriptor[] dropList;
	
	/// <summary>
	/// hpLast is where the gauge easing starts, and hpTimer is its countdown out of hpTimerMax
	/// seconds.
	/// </summary>
	float hpLast;
	float hpTimer;
	float hpTimerMax = 0.5f;
	
	public int atkCount;
		
	Transform gauge;
	
		
	AnimatedObject anim;
		
	/// <summary>
	/// hitTarget anchors damage numbers and projectiles; centerOfMass anchors the touch trigger,
	/// status effects, the drain orb and the explosion.
	/// </summary>
	public Transform hitTarget, centerOfMass;
	/// <summary>
	/// Slots indexed by WeaponController.type. weapon is the chosen slot; while it is set, a normal
	/// attack does not chain its own return after the approach.
	/// </summary>
	public Transform[] weapons;
	Transform weapon;
	
	/// <summary>
	/// StateModifier list, advanced once per turn by DecrementCounter.
	/// </summary>
	Array stateModifiers;
	UISprite poisonIcon;
	UISprite frozenIcon;
	UISprite paralizedIcon;
	float poisonTimer;
	float poisonTimerMax = 2.0f;
	bool poisoned;
	float poisonDamage;
	Transform poisonEffect;
	Transform freezeEffect;
	Transform paralizedEffect;
	int weaponType;
	// KEEP TRACK OF LAST ATTACK TO AVOID MOVING DAMAGE FX
	bool lastAttackIsPlayer;
	/// <summary>
	/// Destroyed in OnDestroy so the number does not outlive the enemy.
	/// </summary>
	Transform damageDisplay;
	
	/// <summary>
	/// Set by a DRAIN effect and read by Drain.
	/// </summary>
	float drainMultiplier;
	
	/// <summary>
	/// Queue of pending damage amounts; PopDamage takes one from the front each call.
	/// </summary>
	public Array damageSplit;
	
	// SKILL MODIFIERS
	public float skillAttackModifier = 1.0f;
	public float skillDefenseModifier = 1.0f;
	
	// BOSS
	public bool boss;
	/// <summary>
	/// TREASURE_TYPE value stored as an int; zero or below means no drop.
	/// </summary>
	public int dropContent;
	public int triggerSize = 100;
	public AudioClip[] voices;
	
	// DEBUG
	public bool debugDamageSplit;
	/// <summary>
	/// Filled from damageSplit every frame while debugDamageSplit is on.
	/// </summary>
	public float[] damageSplitContent;

	// SUMMON
	float summonDamage;
	ATTRIBUTE_TYPE summonAttribute;
	/// <summary>
	/// Grows by one on each SelectAttack call and nothing here resets it, so a COUNTER_SKIP attack
	/// qualifies only on the call whose count equals its conditionParam.
	/// </summary>
	public int atkConditionCounter;
	Transform projectile;

	/// <summary>
	/// Must run before Start, which plays an animation through the anim that Init assigns. When
	/// reloading, it keeps atkCount, spawns at the idle position, uses gauge sequence 0 and queues
	/// IDLE.
	/// </summary>
	public virtual void Init(int id, bool reloading, float xPos, float yPos) {

		damageSplit = new Array();

		index = id;
		manager = Singleton<Manager>.Instance;
		
		// ATTACK INIT
		attackTimerMax = attackTime;
		attackTimer = 0;
				
		if(!reloading)
			atkCount = attackCounter;
		
		// MOVE
		idlePosX = xPos;
		// With spawnPosX equal to idlePosX, and SetState(IDLE) applied before the state switch on
		// the first Update, a reloaded enemy never runs the NOT_READY walk-in.
		if(reloading) spawnPosX = idlePosX;
		posY += yPos;
		
		// SCALE
		transform.localScale = Vector3.one;
		// The root scale was reset to one just above, so the boss scale is applied to a fresh root
		// scale.
		if(boss)
		{			
			if(walking)
				transform.localScale = transform.localScale * bossScale;
			else
				transform.GetChild(0).localScale = transform.GetChild(0).localScale * bossScale;
		}
		
		// Pooled HUD gauge, bound to this enemy by the broadcast Init.
		gauge = Singleton<PrefabPool>.Instance.AddTo("EnemyGauge",Singleton<HudManager>.Instance.hudParent,new Vector2(0,0));
		gauge.BroadcastMessage("Init",transform);

		Transform trigger = Singleton<PrefabPool>.Instance.AddTo("Trigger",Singleton<HudManager>.Instance.hudParent,new Vector2(0,0));
		// Size follows screen size: triggerSize 100 at ratio 1.5 gives scale 150.
		trigger.localScale = Vector3.one * triggerSize * Utils.SCREEN_RATIO();
		(trigger.GetComponent("HudFollower") as HudFollower).Init(centerOfMass);
		(trigger.GetComponent("EventDispatcher") as EventDispatcher).Init(transform);
		
		// The enum's integer picks the sprite: attribute value 2 selects "attribute-icon-2".
		int attrIdx = (int)attribute;
		(gauge.FindChild("Attribute").GetComponent("UISprite") as UISprite).spriteName = "attribute-icon-" + attrIdx;
		
		// The gauge gets sequence 2 on a fresh spawn and 0 on reload; death sends 1 and a special
		// attack sends 3.
		if(!reloading)
		{		
			if(boss)
				gauge.FindChild("Boss").gameObject.SetActive(true);
			
			gauge.BroadcastMessage("StartSequence",2);
		}
		else
			gauge.BroadcastMessage("StartSequence",0);

		HudFollower match = (gauge.GetComponent("HudFollower") as HudFollower);
		match.SetOffset(gaugeOffset);
		
		anim = GetComponent("AnimatedObject") as AnimatedObject;
		anim.Init();
		
		poisonIcon = (gauge.FindChild("PoisonIcon").GetComponent("UISprite") as UISprite);
		frozenIcon = (gauge.FindChild("FrozenIcon").GetComponent("UISprite") as UISprite);
		paralizedIcon = (gauge.FindChild("ParalizedIcon").GetComponent("UISprite") as UISprite);
		
		if(weaponPrefab != string.Empty)
			SetWeapon();
		
		if(reloading)
			SetState(ENEMY_STATE.IDLE);
		
	}
	
	/// <summary>
	/// Places the enemy at spawnPosX and posY with local z 0, then adjusts turn counts. The
	/// tutorial override runs last, so it wins: attackCounter 3 becomes 4 with the versus flag,
	/// then 2 if the tutorial turn count is 2.
	/// </summary>
	public virtual void Start () {
		
		stateModifiers = new Array();
		
		transform.position = new Vector3(spawnPosX,transform.position.y,transform.position.z);
		transform.position = new Vector3(transform.position.x,posY,transform.position.z);
		transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y,0);
		
		hpDisplay = hpAmount / hp;
		
		anim.PlayAnim((int)ENEMY_ANIM.IDLE);
		
		(GetComponent("Shadow") as Shadow).bossScale = bossScale;
		(GetComponent("Shadow") as Shadow).enabled = true;
		
		// VERSUS MODE
		if(Singleton<NetManager>.Instance.CheckFlag((int)VERSUS_FLAGS.ADD_ATK_TURN))
		{
			attackCounter++;
			atkCount = attackCounter;
		}
		
		if(TutorialManager.activated)
		{
			if(TutorialManager.GetTurnCount() > 0) {
				attackCounter = TutorialManager.GetTurnCount();
				atkCount = attackCounter;
			}
		}
		
	}

	// HP MANIPULATION
	public virtual void SetHp(float val) {
		// Makes the next HIT pass null to DamageDraw, which starts a new damage number.
		lastAttackIsPlayer = false;
		
		lastReceivedDamage = (int)val;
		hpLast =  hpAmount;		
		hpDisplay = hpAmount / hp;
		hpAmount -= val;		
		hpAmountVirtual = hpAmount;
		hpTimer = hpTimerMax;
		
		if(hpAmount > hp)
			hpAmount = hp;
		if(hpAmount < 0)
			hpAmount = 0;	
	}
	
	/// <summary>
	/// Leaves hpAmount alone; only the HP the gauge follows moves, which is what PopDamage uses to
	/// reveal queued damage piece by piece.
	/// </summary>
	public virtual void SetHpDisplay(float val) {
		
		lastReceivedDamage = (int)val;
		hpLast =  hpAmountVirtual;					
		hpDisplay = hpAmountVirtual / hp;
		hpAmountVirtual -= val;		
		hpTimer = hpTimerMax;
		
		if(hpAmountVirtual > hp)
			hpAmountVirtual = hp;
		if(hpAmountVirtual < 0)
			hpAmountVirtual = 0;	
	}
	
	// CHANGE ENEMY HP WITH NO FEEDBACK
	public virtual void SetHpInternal(float val) {
		
		// Makes the next HIT hand the current damageDisplay back to DamageDraw.
		lastAttackIsPlayer = true;
			
		hpAmount -= val;
		if(hpAmount > hp)
			hpAmount = hp;
		if(hpAmount < 0)
			hpAmount = 0;	
	}
	
	public virtual void SetDelayedHp(float val, float delay) {
		
		SetHp(val);
		// This pushes hpTimer past hpTimerMax, so the easing fraction clamps to 1 and the gauge
		// holds at hpLast first. A delay of 0.3 gives a 0.3 s hold, then the normal 0.5 s ease.
		hpTimer += delay;
	}

	public virtual void ResetHp() {
		hpAmount = hp;
		hpAmountVirtual = hpAmount;
		hpDisplay = hpAmount / hp;
	}
	
	public virtual void AddHpAdditionnalDelay(float delay) {
		hpTimer += delay;
	}
	
	/// <summary>
	/// Runs in a fixed order each frame: tween and follow-ups, hit timer, gauge easing, summon
	/// hits, pending state switch, then the state's own step.
	/// </summary>
	public virtual void Update () {

		if(debugDamageSplit)
			damageSplitContent = (float[])damageSplit.ToBuiltin(typeof(float));

		float dt = Time.deltaTime;
		// True only on the frame a tween reaches zero; NOT_READY uses it to detect arrival.
		bool flag = false;
		
		// RUN
		if(timer > 0 && !dead)
		{
			timer -= dt;
			
			// MOVE
			float z = Mathf.SmoothStep(from,to,1-(timer/timerMax));
			transform.position = new Vector3(z,transform.position.y,transform.position.z);
			
			if(timer <= 0){
				
				flag = true;
				timer = 0;
				
				// WHAT TO DO AFTER THIS RUN?
				if(actionAfterMove == 1){
					
					// NO WEAPON FLYING PLAY IN PLACE
					if(attackList[currentAttack].attackDuration > 0) {
						
						actionAfterMove = 2;
						float dest = 0;
						if(attackList[currentAttack].attackPosType == POSITION_TYPE.RELATIVE) {
							dest = idlePosX + attackList[currentAttack].attackPosX;
						} else {
							dest = attackList[currentAttack].attackPosX;							
						}
						
						MoveTo(dest,attackList[currentAttack].attackDuration);
					}
					// NORMAL ATTACK
					else if(weapon == null) {
						actionAfterMove = 3;
						MoveTo(idlePosX,attackList[currentAttack].retreatSpeed);					
					}					
				}
				else if(actionAfterMove == 2) {
					
					actionAfterMove = 3;
					
					// Attacks reopen as soon as the in-place move ends, before the walk back.
					manager.SetAttackAvailable(true);
					MoveTo(idlePosX,attackList[currentAttack].retreatSpeed);					
				}
				// GO AFTER MOVE
				else if(actionAfterMove == 4) {
					SetState(ENEMY_STATE.END);
					manager.enemy = manager.wave.KillEnemy(this);
					StartCoroutine(manager.CheckWaveEnd());
				}
				
			}
		}
		
		// Fires once: the damage coroutine starts, the turn countdown restarts and the manager may
		// attack again.
		if(hitTimer > 0) {
			hitTimer -= dt;
			if(hitTimer <= 0) {
				hitTimer = 0;
				StartCoroutine(ExecuteDamage());
				atkCount = attackCounter;
				manager.SetAttackAvailable(true);
			}
		}
		
		// Eases from hpLast down to hpAmountVirtual as hpTimer runs out, and pauses while
		// Parameters.pending is set. With hpLast 80, virtual 60 and hp 100, halfway through gives
		// SmoothStep(60,80,0.5)=70, so the fraction is 0.7.
		if(hpTimer > 0 && !Parameters.pending) {
			hpTimer -= dt;
			hpDisplay = Mathf.SmoothStep(hpAmountVirtual,hpLast, (hpTimer / hpTimerMax));
			hpDisplay /= hp;
			
			if(hpTimer <= 0)
				hpDisplay = hpAmountVirtual / hp;
		}
		
		// Each summon hit deals the full summonDamage, and the first hit comes skillTime seconds
		// after StartSkill.
		if(skillFlag)
		{
			if(skillTime <= 0) 
			{
				InflictDamage(summonDamage);
				Singleton<EffectManager>.Instance.Generic(this,(int)summonAttribute);
				Singleton<HudManager>.Instance.Flash(0.15f,Utils.FLASH_LAYER_BACK,Color.white,FLASH_TYPE.FADE_OUT);
				skillTime = SKILL_TIME;
				skillCount--;
			}
			else
				skillTime -= Time.deltaTime;
			
			if(skillCount <= 0) {
				skillCount = SKILL_COUNT;
				skillFlag = false;
			}
		}

		// STATE CHANGE
		if(phase == STATE_PHASE.CHANGE) {
			state = next_state;
			phase = STATE_PHASE.STAND;
		}
			
		switch(state) {			
		case ENEMY_STATE.NOT_READY:
			if(phase == STATE_PHASE.STAND) {
				GoToIdle(0);
				phase = STATE_PHASE.RUN;
			}
			if(phase == STATE_PHASE.RUN) {
				// flag is set only on the frame the walk-in timer reaches zero, so idle and the
				// OPEN_HUD notification fire once, on arrival.
				if(flag) {			
					gauge.BroadcastMessage("StartSequence",0);
					anim.PlayAnim((int)ENEMY_ANIM.IDLE);
					SetState(ENEMY_STATE.IDLE);
					manager.OnNotify(NOTIFICATION.OPEN_HUD);
				}
			}
			
			break;
		// Waits here until UnleashAttack queues ACTION.
		case ENEMY_STATE.IDLE:
			switch(phase) {
			case STATE_PHASE.STAND:
				phase = STATE_PHASE.RUN;
				break;
			}
			break;
		case ENEMY_STATE.ACTION:
			switch(phase) {
			case STATE_PHASE.STAND:
				phase = STATE_PHASE.RUN;
				
				if(attackList[currentAttack].skillName != string.Empty)
					StartCoroutine(SpecialAttackSequence());
				else
					AttackSequence();
				break;
			}
			break;
		case ENEMY_STATE.HIT:
			switch(phase) {
			// The damage number lands within plus or minus the screen ratio of hitTarget in both x
			// and y.
			case STATE_PHASE.STAND:
				anim.PlayAnim((int)ENEMY_ANIM.DAMAGE);
				Singleton<HudManager>.Instance.Flash(0.15f,Utils.FLASH_LAYER_BACK,Color.white,FLASH_TYPE.FADE_OUT);
				Singleton<SoundManager>.Instance.PlaySound((int)SOUND_EFFECT.ENEMY_DAMAGE);
					
				// DAMAGE DISPLAY
				float range = Utils.SCREEN_RATIO();
				float xRandom = UnityEngine.Random.Range(-range,range);
				float yRandom = UnityEngine.Random.Range(-range,range);
				Vector3 targetPos = hitTarget.position;
				targetPos.x = targetPos.x + xRandom;
				targetPos.y = targetPos.y + yRandom;
				damageDisplay = Singleton<HudManager>.Instance.DamageDraw(targetPos,string.Empty, lastReceivedDamage,Color.red,Singleton<Manager>.Instance.chara.impactCount == 0,((!lastAttackIsPlayer) ? null : damageDisplay));
				
				SetState(ENEMY_STATE.IDLE);
				break;			
			}
			break;
		case ENEMY_STATE.END:
			switch(phase) {
			case STATE_PHASE.STAND:
				
				// The dead check makes the death sequence run only once.
				if(!dead)
				{
					// PLAY DEAD ANIM
					SendMessage("DestroyShadow");
					anim.PlayAnim((int)ENEMY_ANIM.DEAD);
					TutorialManager.Trigger(TUTO_TRIGGER.ENEMY_DEAD);

					if(!leave)
						damageDisplay = Singleton<HudManager>.Instance.DamageDraw(hitTarget.position,string.Empty, lastReceivedDamage,Color.red,true,((!lastAttackIsPlayer) ? null : damageDisplay));
					
					dead = true;
					
					gauge.BroadcastMessage("StartSequence",1);
					
					// Attaches a Killer with a two-second time and the KILLED notification.
					Killer k = gameObject.AddComponent(typeof(Killer)) as Killer;
					k.time = 2.0f;
					k.notification = NOTIFICATION.KILLED;
					
					if(!leave) {
					
						// FX
						Transform explosion = Singleton<PrefabPool>.Instance.Instantiate("Explosion");
						explosion.position = centerOfMass.position;
						
						// SFX
						Singleton<SoundManager>.Instance.PlaySound((int)SOUND_EFFECT.ENEMY_DEAD);
					}
				}
				
				phase = STATE_PHASE.RUN;
				break;
			}
			break;
		}
	}
	
	public virtual void OnDestroy()
	{
		if(damageDisplay != null)
			GameObject.Destroy(damageDisplay.gameObject);
	}
	
	/// <summary>
	/// The switch is deferred: Update applies it on its next frame, and if several calls come
	/// before that, only the last one counts.
	/// </summary>
	public virtual void SetState(ENEMY_STATE nextState) {
		next_state = nextState;
		phase = STATE_PHASE.CHANGE;
	}
	
	/// <summary>
	/// The delay adds to timer, which holds the enemy at spawnPosX for that long before it starts
	/// walking.
	/// </summary>
	public virtual void GoToIdle(float delay) {
		MoveFromTo(spawnPosX,idlePosX,Utils.WALK_PHASE_SPEED);
		anim.PlayAnim((int)ENEMY_ANIM.MOVE);
		timer += delay;
	}
	
	public virtual void MoveFromTo(float f, float t, float time) {
		from = f;
		to = t;
		timer = time;
		timerMax = time;
	}
	
	/// <summary>
	/// Unlike MoveFromTo, the tween starts from wherever the enemy is now.
	/// </summary>
	public virtual void MoveTo(float t, float time) {
		from = transform.position.x;
		to = t;
		timer = time;
		timerMax = time;
	}
	
	/// <summary>
	/// A retreatSpeed of zero means the enemy stays where it is and only reopens attacks.
	/// </summary>
	public virtual void BackToIdle() {
				
		if(attackList[currentAttack].retreatSpeed == 0) {
			
			// NO MOVEMENT
			Singleton<Manager>.Instance.SetAttackAvailable(true);
						
		} else {
			
			actionAfterMove = 3;
			MoveFromTo(transform.position.x,idlePosX,attackList[currentAttack].retreatSpeed);
		}
	}
	
	/// <summary>
	/// Damage per hit is the spirit's attack times 2, and times 1.5 under the versus buff, so
	/// attack 40 gives 80, or 120 with the buff.
	/// </summary>
	public virtual void StartSkill(SpiritController s) {
		summonDamage = s.attack * 2;
		summonAttribute = s.attribute;
		
		if(Singleton<NetManager>.Instance.CheckFlag((int)VERSUS_FLAGS.BUFF_SPIRIT_SUMMON))
			summonDamage *= 1.5f;
		
		skillFlag = true;
	}
	
	public virtual float GetTimer() {
		return 1.0f - (attackTimer / attackTimerMax);
	}
	
	/// <summary>
	/// Attack 50 with an attack modifier of 1.2 and both other modifiers at 1 gives 60.
	/// </summary>
	public virtual float GetAttack() {
		return attack * attackList[currentAttack].attackModifier * modAttack * skillAttackModifier;
	}
	
	/// <summary>
	/// Rounds attack minus the character's defense, applies the attribute multiplier, rounds again,
	/// passes the result to the character's damage decreaser, then keeps at least 1. Attack 60
	/// against defense 20 gives 40, and an attribute multiplier of 1.5 makes it 60. Defense 80
	/// gives -20 before the floor, so the final result is 1.
	/// </summary>
	public virtual float GetDamage() {
		
		// ORIGINAL ATTACK CALC
		float inflicted = Mathf.Round(GetAttack() - Singleton<Manager>.Instance.chara.defense * Singleton<Manager>.Instance.chara.skillDefenseModifier);
				
		if(Singleton<Manager>.Instance.debugDamage)
		{
			Debug.Log("//---------------DUMP ENEMY-----------------//");
			Debug.Log("Enemy attack : " + GetAttack());
			Debug.Log("Damage : " + inflicted);
		}
		
		// CHARACTER / ENEMY ATTRIBUTES		
		inflicted = inflicted * Settings.attributeModifier(attribute,Singleton<Manager>.Instance.chara.attribute);
		inflicted = Mathf.Round(inflicted);
		
		// APPLY MONSTERS DEFENSIVE SKILLS AND EQUIPMENT
		inflicted = Singleton<Manager>.Instance.chara.GetDamageDecreaser(inflicted,attribute);
		
		// FORCE MIN DAMAGE
		inflicted = Mathf.Max(inflicted,1.0f);
		
		if(Singleton<Manager>.Instance.debugDamage)
			Debug.Log("Final Damage : " + inflicted);
		
		return inflicted;
	}
	
	public virtual float GetScore() {
		return Mathf.Floor(scoreValue * Settings.enemyCountModifier());
	}
	
	public virtual float GetMoney() {
		return moneyValue;
	}
			
	/// <summary>
	/// Started from Update when hitTimer runs out. It walks every entry of the attack's damage
	/// list. Only one state modifier is ever applied, because each state entry overwrites
	/// stateEffect, so the last one wins; hitAnim likewise follows the last entry that sets it.
	/// </summary>
	public virtual IEnumerator ExecuteDamage() {
		
		// EXECUTE DAMAGE SKILL MODIFIER
		Singleton<Manager>.Instance.skillData.Execute(Singleton<Manager>.Instance.chara.skill,SKILL_EXECUTE_FILTERS.OTHER_BEFORE_DAMAGE,Singleton<Manager>.Instance.chara.skillLevel);
		
		bool hitAnim = false;
		bool addState = false;
		WordEffectDescriptor stateEffect = new WordEffectDescriptor();
		
		for(int i = 0; i < attackList[currentAttack].damageEffects.Length; i++) {
			
			DAMAGE_TYPE type = attackList[currentAttack].damageEffects[i].damageType;
						
			if(type == DAMAGE_TYPE.NORMAL) {
				
				float dmg = GetDamage();
								
				manager.ReceiveAttack(dmg,true);
				
				// DISPLAY IMPACT OVER CHARACTER
				if(dmg > 0) 
					Singleton<EffectManager>.Instance.Impact(this);
				
				hitAnim = true;
				
			} else if(type == DAMAGE_TYPE.PERCENT_HP) {
				
				// param1 is a percentage of the player's current HP: 25 against 400 HP deals 100.
				float dmg = Parameters.hpAmount * (attackList[currentAttack].damageEffects[i].damageParam1 / 100.0f);
				
				manager.ReceiveAttack(dmg,true);

				// DISPLAY IMPACT OVER CHARACTER
				if(dmg > 0) 
					Singleton<EffectManager>.Instance.Impact(this);
				
				hitAnim = true;
								
			} else if(type == DAMAGE_TYPE.MULTI_INFLICT) {

				// Splits the normal damage into hits spaced 0.2 s apart. Damage 90 with param2 3
				// and param1 3 gives three hits of 30 over 0.6 s, and a fractional count such as
				// 2.5 still gives three hits.
				float dmg = GetDamage() / attackList[currentAttack].damageEffects[i].damageParam2;
				float cnt = attackList[currentAttack].damageEffects[i].damageParam1;
				
				while(cnt > 0)
				{
					manager.ReceiveAttack(dmg,true);
					
					// DISPLAY IMPACT OVER CHARACTER
					if(dmg > 0) 
						Singleton<EffectManager>.Instance.Impact(this);
					
					manager.OnNotify(NOTIFICATION.HIT);
					cnt -= 1;
					yield return new WaitForSeconds(0.2f);
				}
				
				hitAnim = false;

			} else if(type == DAMAGE_TYPE.POISON) {
								
				stateEffect.type = WORDEFFECT_TYPE.POISON;
				stateEffect.duration = (int)attackList[currentAttack].damageEffects[i].damageParam1;
				// Tick strength is param2 percent of the player's maximum HP, truncated, and the
				// duration is param1.
				stateEffect.param = (int)(Parameters.hp * (attackList[currentAttack].damageEffects[i].damageParam2 / 100.0f));

				addState = true;
				hitAnim = true;

			} else if(type == DAMAGE_TYPE.DARKNESS) {
				
				// Does nothing, not even a hit animation, while the shared effect already exists.
				if(effect == null)
				{
					effect = Singleton<PrefabPool>.Instance.Instantiate("Kurayami");
					effect.localPosition = new Vector3(effect.localPosition.x,-2,effect.localPosition.z);
					stateEffect.type = WORDEFFECT_TYPE.DARK;
					stateEffect.duration = (int)attackList[currentAttack].damageEffects[i].damageParam1;

					addState = true;
				}
				
			} else if(type == DAMAGE_TYPE.DRAIN) {
				// The orb travels from the character to this enemy, and drainMultiplier is kept
				// for Drain.
				Orb orb = Singleton<PrefabPool>.Instance.Instantiate("DrainOrb").GetComponent("Orb") as Orb;
				orb.transform.parent = Singleton<HudManager>.Instance.hudParent;
				orb.owner = transform;
				orb.InitObject(Utils.WorldToHUD(manager.chara.centerOfMass), centerOfMass,1.0f,9,new Color(0,1,0),new Vector2(0,0));
				
				drainMultiplier = attackList[currentAttack].damageEffects[i].damageParam1;
				hitAnim = true;
				
			} else if(type == DAMAGE_TYPE.PARALYSIS) {
								
				stateEffect.type = WORDEFFECT_TYPE.PARALYSIS;
				stateEffect.duration = (int)attackList[currentAttack].damageEffects[i].damageParam1;
				
				addState = true;
				hitAnim = true;
				
			} else if(type == DAMAGE_TYPE.DARK_DRAIN) {
				
				stateEffect.type = WORDEFFECT_TYPE.DARK_DRAIN;
				stateEffect.duration = (int)attackList[currentAttack].damageEffects[i].damageParam1;

				addState = true;
				hitAnim = true;
				
			} else if(type == DAMAGE_TYPE.FREEZE) {
				
				stateEffect.type = WORDEFFECT_TYPE.FREEZE;
				stateEffect.duration = 0;

				addState = true;
				hitAnim = true;
				
			} else if(type == DAMAGE_TYPE.TIME) {
				
				stateEffect.type = WORDEFFECT_TYPE.TIME;
				stateEffect.duration = (int)attackList[currentAttack].damageEffects[i].damageParam1;

				addState = true;
				hitAnim = true;
				
			} else if(type == DAMAGE_TYPE.SILENCE) {
				
				stateEffect.type = WORDEFFECT_TYPE.SILENCE;
				stateEffect.duration = (int)attackList[currentAttack].damageEffects[i].damageParam1;

				addState = true;
				hitAnim = true;
				
			} else if(type == DAMAGE_TYPE.CURSE) {
				
				stateEffect.type = WORDEFFECT_TYPE.CURSE;
				stateEffect.duration = (int)attackList[currentAttack].damageEffects[i].damageParam1;

				addState = true;
				hitAnim = true;
				
			} else if(type == DAMAGE_TYPE.PERCENT_HEAL) {
				
				// Heals param1 percent of max HP through a negative SetHp, clamped at hp: 10 with
				// hp 500 restores 50. It also clears addState, which cancels any state entry
				// listed before it.
				Transform efx = Singleton<PrefabPool>.Instance.Instantiate("HealEffect");
				efx.parent = Singleton<HudManager>.Instance.hudParent;
				
				float s = 444 * Utils.SCREEN_RATIO();
				efx.localScale = new Vector3(s,efx.localScale.y,efx.localScale.z);			
				s = 475 * Utils.SCREEN_RATIO();
				efx.localScale = new Vector3(efx.localScale.x,s,efx.localScale.z);		
				
				efx.position = centerOfMass.position;
				
				SetHp(-(hp * (attackList[currentAttack].damageEffects[i].damageParam1 / 100.0f)));
				addState = false;
				hitAnim = false;
			}
			
		}
		
		if(hitAnim)
			manager.OnNotify(NOTIFICATION.HIT);
			
		if(addState)
			manager.chara.AddStateModifier(stateEffect,true);
		
		// Skill modifiers on both sides return to 1 after the hit.
		Singleton<Manager>.Instance.chara.ResetSkill();
		ResetSkill();
	}
	
	/// <summary>
	/// Scans from the last attack to the first and returns the first one whose HP window, flags and
	/// random roll all pass, or 0 if none does. At 30 of 120 HP the level is 25, so it must lie
	/// within conditionHpAbove..conditionHpBelow. The roll is an integer from 0 to 99 and passes
	/// when it is at most conditionRandom, so 30 passes on 31 of 100 values.
	/// </summary>
	public virtual int SelectAttack() {
		
		atkConditionCounter++;
				
		for(int i = attackList.Length - 1; i >= 0; i--) {
							
			float hpLevel = (hpAmount / hp) * 100;
			
			if(!(hpLevel >= attackList[i].conditionHpAbove && hpLevel <= attackList[i].conditionHpBelow))
			{
				continue;
			}
						
			bool isValid = true;

			for(int j = 0; j < attackList[i].conditionFlags.Length; j++) {
                
                CONDITION_FLAGS flag = attackList[i].conditionFlags[j];
                
                switch(flag)
                {
                    case CONDITION_FLAGS.PROJ_AVAILABLE:                        
                        if(!attackList[i].projectile.IsAvailable())
                        {
                            isValid = false;
                        }
                        break;
                    
                    case CONDITION_FLAGS.NOT_FOG:
						if(effect != null)
                        {
                            isValid = false;
                        }
                        
                        break;
                    
                    case CONDITION_FLAGS.ACCURACY_FAIL:
                        // The attack is valid only when a 0..99 roll falls below accuracy.
                        if(!(UnityEngine.Random.Range(0,100) < accuracy))
                        {
                            isValid = false;
                        }
                        break;
                    
                    case CONDITION_FLAGS.COUNTER_SKIP:
                        
                        if(atkConditionCounter != attackList[i].conditionParam) {
                            isValid = false;
                        } 
						
						break;
                }
                
                if(!isValid) break;
			}
			
			if(!isValid)
				continue;
			else
			{
				if(UnityEngine.Random.Range(0,100) > attackList[i].conditionRandom) {
					continue;
				} else {
					return i;
				}
			}
		}

		return 0;
	}
	
	public virtual void Shoot() {
		
		// Fires a fresh copy of the attack's projectile from hitTarget.
		Projectile laser = (Instantiate(attackList[currentAttack].projectile.transform) as Transform).GetComponent("Projectile") as Projectile;

		laser.transform.position = hitTarget.position;
		(laser as Projectile).Shoot();
		if(laser.tailOrient != null) {
			laser.tailOrient.enabled = true;
		}
	}
	
	public virtual void AddStateModifier(WordEffectDescriptor effect) {
		StateModifier s = new StateModifier();
		s.Inflict(this,effect);
		stateModifiers.Add(s);
	}
	
	/// <summary>
	/// The spirit damage path; a kill ends the summon run at once.
	/// </summary>
	public virtual void InflictDamage(float damage) {
		manager.EnemySpiritDamage(damage,this);
		HitEnemy();
		
		if(hpAmount <= 0)
		{
			skillCount = SKILL_COUNT;
			skillTime = SKILL_TIME;
			skillFlag = false;
		}
	}
	
	public virtual void InflictDamage(int charCount, float multiplier) {
		manager.chara.attackCharacterCount = charCount;
		manager.EnemyDamage(multiplier,this,false);
		
		HitEnemy();
		
		// STOP SKILL
		if(hpAmount <= 0)
		{
			skillCount = SKILL_COUNT;
			skillTime = SKILL_TIME;
			skillFlag = false;
		}
		
		// Summon score is added only while the wave is still running.
		if(!manager.wave.IsOver())
			Parameters.SetScore((int)(Settings.summonScore()));
	}
	
	public virtual void Drain() {
		// GetAttack 47.6 rounds to 48, which times a multiplier of 0.5 heals 24 and shows "+24" in
		// green.
		float damage = Mathf.Round(GetAttack()) * drainMultiplier;
		SetHp(-damage);
		
		Singleton<HudManager>.Instance.DamageDraw(centerOfMass.position,"+",(int)damage,Color.green,true,null);
	}
	
	/// <summary>
	/// The damage is kept as a percentage of max HP: UnleashAttack turns 5 against hp 400 into 20
	/// per tick.
	/// </summary>
	public virtual void Poison(bool on, float damage) {
		
		poisonDamage = damage;
		poisonTimer = poisonTimerMax;
		poisoned = on;
		
		poisonIcon.enabled = on;
		
		if(on)
			poisonEffect = Singleton<PrefabPool>.Instance.AddTo("Poison",centerOfMass,Vector3.one,Vector3.zero);
		else
		{
			if(poisonEffect != null)
				GameObject.Destroy(poisonEffect.gameObject);
		}
	}
	
	public virtual void Freeze(bool on) {
		
		frozenIcon.enabled = on;
		
		if(on)
		{
			modSpeed = 0;
			freezeEffect = Singleton<PrefabPool>.Instance.AddTo("Freeze",centerOfMass,Vector3.one,Vector3.zero);
		}
		else
		{
			modSpeed = 1;
			
			if(freezeEffect != null)
				GameObject.Destroy(freezeEffect.gameObject);
		}
	}
	
	public virtual void Paralysis(bool on) {
		
		paralizedIcon.enabled = on;
		
		if(on)
		{
			modSpeed = 0.5f;
			paralizedEffect = Singleton<PrefabPool>.Instance.AddTo("Paralysis",centerOfMass,Vector3.one,Vector3.zero);
		}
		else
		{
			modSpeed = 1;
			GameObject.Destroy(paralizedEffect.gameObject);
		}
	}
	
	/// <summary>
	/// Adds a rounded base times growth[i] percent for each level from 2 to lvl; index 0 is never
	/// read. Base 100 at level 3 with growth 10 and 20 gives 130. A level of 1 or below returns the
	/// base unchanged.
	/// </summary>
	public virtual float growHp(float @base, int lvl)
	{
		float value = @base;
		for(int i = 1; i < lvl; i++)
			value += Mathf.Round(@base * (Singleton<NetManager>.Instance.db.enemy_hp_growth()[i] / 100.0f));
		
		return value;					
	}
	
	public virtual float growParam(float @base, int lvl)
	{
		float value = @base;
		for(int i = 1; i < lvl; i++)
			value += Mathf.Round(@base * (Singleton<NetManager>.Instance.db.enemy_other_growth()[i] / 100.0f));
		
		return value;
	}
	
	/// <summary>
	/// Grows from the current values, so each call compounds. Current HP is also set to the new
	/// maximum.
	/// </summary>
	public virtual void SetLevel(int lvl) {
		
		// OVERRIDE DATA
		hp = growHp(hp,lvl);
		hpAmount = hp;
		hpAmountVirtual = hpAmount;
		
		attack = growParam(attack,lvl);
		defense = growParam(defense,lvl);
	}
	
	/// <summary>
	/// Queues HIT. A kill only counts while the character's impactCount is zero, and it then
	/// scores, may drop treasure, and replaces HIT with END.
	/// </summary>
	public virtual void HitEnemy() {
		
		SetState(ENEMY_STATE.HIT);
		
		if(hpAmount <= 0 && Singleton<Manager>.Instance.chara.impactCount == 0) {
			
			// ADD SCORE
			Parameters.SetScore((int)(GetScore() * manager.feverScoreModifier));
			
			// ADD DROP?
			float dropChance = UnityEngine.Random.Range(0.0f,100.0f);
			int drop = dropContent;
			
			if(TutorialManager.activated && TutorialManager.IsForceDrop())
				drop = (int)TREASURE_TYPE.ITEM;
			
			// No treasure is spawned while 10 or more drops are already on the HUD.
			if(drop > 0 && Singleton<HudManager>.Instance.drops.length < 10) {
				
				TreasureContent c = new TreasureContent();
				c.type = drop;
				
				switch(drop) {				
				case (int)TREASURE_TYPE.ITEM:
					c.param = PickDrop();
					break;
				case (int)TREASURE_TYPE.MONEY:
					c.param = (int)moneyValue;
					break;
				// The money multipliers scale moneyValue: 15 with MONEY_MULTI5 gives 75.
				case (int)TREASURE_TYPE.MONEY_MULTI2:
					c.param = (int)(moneyValue * 2);
					break;
				case (int)TREASURE_TYPE.MONEY_MULTI5:
					c.param = (int)(moneyValue * 5);
					break;
				case (int)TREASURE_TYPE.ORB_SMALL:
					c.param = crystalSmall;
					break;
				case (int)TREASURE_TYPE.ORB_MEDIUM:
					c.param = crystalMedium;
					break;
				case (int)TREASURE_TYPE.ORB_BIG:
					c.param = crystalBig;
					break;
				}
								
				c.color = Settings.getTreasureColor(drop);
				Singleton<PrefabPool>.Instance.AddTo("Treasure",manager.gameRoot,UnityEngine.Vector2.one,transform.position).SendMessage("Init",c);
				Singleton<SoundManager>.Instance.PlaySound((int)SOUND_EFFECT.ORB_SMALL);
			}
			
			// Overrides the HIT queued above, because only the last SetState before the next
			// Update counts.
			SetState(ENEMY_STATE.END);
			manager.enemy = manager.wave.KillEnemy(this);	
		}
	}
	
	/// <summary>
	/// Called once per turn. A poison tick is queued first, and then at most one modifier is
	/// removed: the first whose Update returns false. Modifiers after it are not advanced this
	/// turn. atkCount is not restored here; the hit timer in Update or ResetCounter does that.
	/// </summary>
	public virtual void DecrementCounter() {
		
		if(poisoned)
			manager.attackBuffer.Add(new AttackBufferCommand(BUFFER_COMMAND_TYPE.ENEMY_POISON,transform,0));
		
		// MANAGE MODIFIERS
					  
		int i = 0;
		bool found = false;
		
		foreach(StateModifier s in stateModifiers)
		{
			if(!s.Update())
			{
				found = true;
				break;
			}
			
			i++;
		}
		
		if(found)
			stateModifiers.RemoveAt(i);
			
		// ATTACK COUNTER
		
		if(atkCount > 0)
			atkCount--;
		
		// NEW ATTACK
		if(atkCount <= 0) {	
			int atk = SelectAttack();
			
			if(attackList[currentAttack].skillName != string.Empty) {
				// The chosen index rides in the command's param, and UnleashAttack later makes it
				// currentAttack.
				manager.attackBuffer.Add(new AttackBufferCommand(BUFFER_COMMAND_TYPE.ENEMY_SPECIAL,transform,atk));
			} else {
				manager.attackBuffer.Add(new AttackBufferCommand(BUFFER_COMMAND_TYPE.ENEMY_ATTACK,transform,atk));
			}
		}
	}
	
	public virtual void ResetCounter() {
		atkCount = attackCounter;
	}
	
	public virtual void ResetSkill() {
		skillAttackModifier = 1.0f;
		skillDefenseModifier = 1.0f;
	}
	
	/// <summary>
	/// Parents a new weapon to the slot that matches its type, zeroes its local transform and draws
	/// it on the CHARA sorting layer.
	/// </summary>
	public virtual void SetWeapon() {

		// GAME OBJ
		Transform weaponObj = Singleton<PrefabPool>.Instance.Instantiate(weaponPrefab);
		WeaponController weaponCtrl = weaponObj.GetComponent("WeaponController") as WeaponController;
		
		weapon = weapons[(int)weaponCtrl.type];
		weaponObj.parent = weapon;
		weaponObj.localPosition = Vector3.zero;

		Quaternion q = weaponObj.localRotation;
		Vector3 r = Vector3.zero;
		q.eulerAngles = r;
		weaponObj.localRotation = q;
		weaponObj.localScale = Vector3.one;
		
		SpriteRenderer sprite = weaponObj.GetComponent("SpriteRenderer") as SpriteRenderer;
		sprite.sortingLayerName = "CHARA";
	}
	
	/// <summary>
	/// Attack commands act only when the enemy is idle and alive; otherwise they are dropped.
	/// Before the clock starts, or while the tutorial holds, a living enemy pushes the command back
	/// to the front of the buffer to retry. Poison deals poisonDamage percent of max HP, then waits
	/// 0.6 s before reopening attacks.
	/// </summary>
	public virtual IEnumerator UnleashAttack(AttackBufferCommand command) {
				
		if(command.type == BUFFER_COMMAND_TYPE.ENEMY_ATTACK || command.type == BUFFER_COMMAND_TYPE.ENEMY_SPECIAL) {
			
			currentAttack = (int)command.param;
			
			// ANY ORB IN THE AIR? HOLD ON!
			if(TimeManager.started && !TutorialManager.WaitBeforeAttack())
			{
				if(state == ENEMY_STATE.IDLE && !dead)
					SetState(ENEMY_STATE.ACTION);
				else
					manager.SetAttackAvailable(true);
			}
			else
			{				
				if(!dead)
				{
					manager.attackBuffer.Unshift(command);
					manager.SetAttackAvailable(true);
				}
				else
					manager.SetAttackAvailable(true);
			}
		}
		else if(command.type == BUFFER_COMMAND_TYPE.ENEMY_POISON) {
			
			if(!dead)
			{
				InflictDamage(hp * (poisonDamage * 1.0f / 100.0f));
				yield return new WaitForSeconds(0.6f);
			}
			
			manager.SetAttackAvailable(true);
		}
		else
		{
			Debug.LogWarning("EnemyController cannot handle command of type " + command.type);
		}
	}
	
	/// <summary>
	/// Rates are compared one at a time against the same 0..99 roll, so list order matters. With
	/// rates 10 and 50, rolls 0..10 pick the first entry, 11..50 the second, and 51..99 return -1.
	/// </summary>
	public virtual int PickDrop() {
		
		if(TutorialManager.activated && TutorialManager.IsForceDrop())
			return 3001;
		
		int p = UnityEngine.Random.Range(0,100);
		
		foreach(DropDescriptor desc in dropList) {
			if(p <= desc.rate)
				return desc.id;
		}
		
		return -1;
	}
	
	public virtual void OnPress(bool isPressed) {
		
		// On release, and only while no attacks are queued, the enemy becomes the manager's
		// target.
		if(!isPressed && manager.attackBuffer.length == 0) {
			manager.enemy = this;
			Singleton<SoundManager>.Instance.PlayButton((int)SOUND_EFFECT.ENEMY_SELECT);	
		}
	}
	
	/// <summary>
	/// With a stateName, the screen greys and a siren plays for 2.5 s before the normal attack.
	/// Without one, it waits 2 s and reopens the turn. A hitTiming of -1 then makes the enemy
	/// leave: the HUD hides, attacks are blocked, the sprite flips and walks to spawnPosX, and code
	/// 4 ends it on arrival.
	/// </summary>
	public virtual IEnumerator SpecialAttackSequence() {
		
		// BLACK OUT
		gauge.BroadcastMessage("StartSequence",3);
		(gauge.FindChild("Skill").FindChild("Label").GetComponent("UILabel") as UILabel).text = attackList[currentAttack].skillName;
		
		// FOG EFFECT
		if(attackList[currentAttack].stateName != string.Empty)
		{
			Singleton<EffectManager>.Instance.SummonEnemy(this);
			Singleton<SoundManager>.Instance.PlaySoundLoop((int)SOUND_EFFECT.ENEMY_SPECIAL_SIREN);
			Colorizer.Colorize(new Color(0.4f,0.4f,0.4f),0.2f);
			yield return new WaitForSeconds(2.5f);
			Colorizer.Colorize(Colorizer.DefaultColor(),0.2f);
			
			Singleton<SoundManager>.Instance.StopSoundLoop();
			
			AttackSequence();
		}
		// WAIT AND RETURN
		else
		{
			yield return new WaitForSeconds(2.0f);
			ResetCounter();
			manager.SetAttackAvailable(true);
			
			if(attackList[currentAttack].hitTiming == -1)
			{
				leave = true;
				
				Singleton<HudManager>.Instance.Hide();
				manager.SetAttackAvailable(false);
				
				float sign = transform.localScale.x * -1;
				Vector3 currScale = transform.localScale;
				currScale.x = sign;
				transform.localScale = currScale;
				
				MoveFromTo(idlePosX,spawnPosX,Utils.WALK_PHASE_SPEED);
				anim.PlayAnim((int)ENEMY_ANIM.MOVE);
				actionAfterMove = 4;
			}
			else
				SetState(ENEMY_STATE.IDLE);
		}
	}
	
	/// <summary>
	/// Queues IDLE at once, so ACTION runs only one frame. With relative placement, idle 3 and
	/// attackPosX -2 give dest 1. attackDelay extends timer and holds the enemy in place before the
	/// approach.
	/// </summary>
	public virtual void AttackSequence() {
					
		float dest = 0;
		
		// ANIM
		anim.PlayAnim((int)ENEMY_ANIM.ATTACK,attackList[currentAttack].stateName);
		hitTimer = attackList[currentAttack].hitTiming;
				
		// MOVE
		if(attackList[currentAttack].attackPosType == POSITION_TYPE.RELATIVE) {
			dest = idlePosX + attackList[currentAttack].attackPosX;
		} else {
			dest = attackList[currentAttack].attackPosX;							
		}
		actionAfterMove = 1;
		MoveTo(dest,attackList[currentAttack].attackSpeed);
		timer += attackList[currentAttack].attackDelay;	
		SetState(ENEMY_STATE.IDLE);
	}
	
	/// <summary>
	/// Shows the next queued damage amount on the gauge and reacts to it; a zero or empty queue
	/// does nothing.
	/// </summary>
	public virtual void PopDamage() {
	
		int dmg = 0;
		if(damageSplit.length > 0)
			dmg = System.Convert.ToInt32(damageSplit.Shift());
		
		// PREVENT WIERD SITUATION FROM OCCURING
		if(dmg > 0) {
			SetHpDisplay(dmg);
			HitEnemy();
		}
	}
	
	public virtual void PlayVoice(int voiceId) {
		// Voice ids at or past the end of the array are ignored.
		if(voiceId < voices.Length)
			Singleton<SoundManager>.Instance.PlayVoice(voices[voiceId]);
	}
}
