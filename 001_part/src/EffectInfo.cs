/*
 * Plays one timed word effect. Awake places it, and Start removes enemy-placed effects once the
 * wave is over, then shows its children and scales child audio by the SFX volume. Update counts
 * timer down from duration and runs each EffectEvent whose time fraction has been reached.
 * ExecuteEvent turns an event into a shake, a sound or a HIT, which applies a hitTypes entry to
 * the target given by SetTarget with numbers from params. When time runs out, any endless shake
 * stops, the word effect may reset, and the object is destroyed.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class EffectInfo : MonoBehaviour
{
	public bool useTargetPosX = true;

	public bool useTargetPosY = true;

	public float duration = 3f;

	public EFFECT_POSITION_TYPE position;

	public WORDEFFECT_TYPE[] hitTypes = new WORDEFFECT_TYPE[1] { WORDEFFECT_TYPE.ATTACK };

	/// <summary>
	/// Must be sorted by time, because Update stops at the first event that is not yet due.
	/// </summary>
	public EffectEvent[] events;

	/// <summary>
	/// Numeric arguments shared by all events, each reading from its paramPtr onward; SetParams
	/// replaces the whole array.
	/// </summary>
	public float[] @params;

	public bool wordeffect = true;

	/// <summary>
	/// Chooses whether HIT events act on the current enemy, on every wave enemy or on the player.
	/// </summary>
	private WORDEFFECT_TARGET target;

	private float timer;

	/// <summary>
	/// from and to are used only when animatePosition is set, moving x from 7 to -7.
	/// </summary>
	private float from;

	private float to;

	private bool animatePosition;

	/// <summary>
	/// Index of the next event to run; it only increases, so each event fires at most once.
	/// </summary>
	private int eventPointer;

	/// <summary>
	/// Set by START_SHAKE, whose shake has no decay and a 999 length, so the end of the effect has
	/// to stop it.
	/// </summary>
	private bool shakeFlag;

	public virtual void Awake()
	{
		// timer counts down from duration, and Update takes progress as 1 - timer/duration.
		timer = duration;
		if (position == EFFECT_POSITION_TYPE.RIGHT_TO_LEFT)
		{
			from = 7f;
			to = -7f;
			animatePosition = true;
		}
		else if (position == EFFECT_POSITION_TYPE.ENEMY)
		{
			base.transform.position = Singleton<Manager>.Instance.enemy.centerOfMass.position;
			UnityEngine.Vector3 pos = base.transform.position;
			// ENEMY and PLAYER keep the x and z of the centre of mass but drop y to 0; the _COM
			// variants keep the full position.
			pos.y = 0;
			base.transform.position = pos;
		}
		else if (position == EFFECT_POSITION_TYPE.ENEMY_COM)
		{
			base.transform.position = Singleton<Manager>.Instance.enemy.centerOfMass.position;
		}
		else if (position == EFFECT_POSITION_TYPE.PLAYER)
		{
			base.transform.position = Singleton<Manager>.Instance.chara.centerOfMass.position;
			UnityEngine.Vector3 pos = base.transform.position;
			pos.y = 0;
			base.transform.position = pos;
		}
		else if (position == EFFECT_POSITION_TYPE.PLAYER_COM)
		{
			base.transform.position = Singleton<Manager>.Instance.chara.centerOfMass.position;
		}
	}

	public virtual void Start()
	{
		if (position == EFFECT_POSITION_TYPE.ENEMY_COM || position == EFFECT_POSITION_TYPE.ENEMY)
		{
			// Returns before the children are switched on and the audio is scaled.
			if (Singleton<Manager>.Instance.wave.IsOver())
			{
				UnityEngine.Object.Destroy(base.gameObject);
				return;
			}
		}
		for (int i = 0; i < base.transform.childCount; i++)
		{
			base.transform.GetChild(i).gameObject.SetActive(true);
		}
		int j = 0;
		Component[] audioSources = base.transform.GetComponentsInChildren(typeof(AudioSource));
		for (int length = audioSources.Length; j < length; j++)
		{
			AudioSource audioSource = (AudioSource)audioSources[j];
			// Multiplies, so each source's own volume acts as a ratio of the global SFX volume:
			// 0.8 with sfxVolume 0.5 gives 0.4.
			audioSource.volume *= Singleton<SoundManager>.Instance.sfxVolume;
		}
	}

	public virtual void Update()
	{
		// Destroy takes effect only at the end of the frame, so this guards any Update that runs
		// before then.
		if (timer <= 0f)
		{
			return;
		}
		timer -= Time.deltaTime;
		// Runs every event now due, so several can fire in one frame: with duration 3 and timer
		// 1.5, progress is 0.5, and pending events at 0.2 and 0.5 both fire.
		while (eventPointer < Extensions.get_length(events) && (1f - timer / duration) >= events[eventPointer].time)
		{
			ExecuteEvent(events[eventPointer]);
			eventPointer++;
		}
		if (animatePosition)
		{
			UnityEngine.Vector3 pos = base.transform.position;
			// Lerp uses timer/duration: a ratio of 1 gives x 7, 0.5 gives 0, and 0 gives -7; Lerp
			// clamps the ratio, so a negative timer still lands on -7.
			pos.x = Mathf.Lerp(to, from, timer / duration);
			base.transform.position = pos;
		}
		// The effect ends on the frame timer reaches 0, after that frame's events and movement.
		if (!(timer <= 0f))
		{
			return;
		}
		if (shakeFlag)
		{
			Singleton<Manager>.Instance.shaker.Stop();
		}
		if (wordeffect)
		{
			Singleton<WordEffect>.Instance.Reset();
			Camera.main.SendMessage("UnFocus");
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public virtual void ExecuteEvent(EffectEvent evt)
	{
		// Read only by the state-modifier and rate-text branches; its type is always hitTypes[0],
		// whatever evt.id selects.
		WordEffectDescriptor wordEffectDescriptor = new WordEffectDescriptor();
		wordEffectDescriptor.target = target;
		wordEffectDescriptor.type = hitTypes[0];
		// param and duration are filled only when params holds those indices, and are truncated to
		// int, so 2.7 becomes 2.
		if (@params.Length > evt.paramPtr)
		{
			wordEffectDescriptor.param = (int)@params[evt.paramPtr];
		}
		if (@params.Length > evt.paramPtr + 1)
		{
			wordEffectDescriptor.duration = (int)@params[evt.paramPtr + 1];
		}
		EFFECT_EVENT_TYPE effect_EVENT_TYPE = evt.@event;
		if (effect_EVENT_TYPE == EFFECT_EVENT_TYPE.SHAKE)
		{
			// SHAKE passes param1 and param2 with decay on; START_SHAKE below ignores param2 and
			// runs until the effect ends.
			Singleton<Manager>.Instance.shaker.Shake(evt.param1, evt.param2, dec: true);
		}
		else if (effect_EVENT_TYPE == EFFECT_EVENT_TYPE.START_SHAKE)
		{
			Singleton<Manager>.Instance.shaker.Shake(evt.param1, 999f, dec: false);
			shakeFlag = true;
		}
		else if (effect_EVENT_TYPE == EFFECT_EVENT_TYPE.PLAY_SOUND)
		{
			// Plays the AudioSource on this object itself, not one on a child.
			AudioSource audioSource = (AudioSource)GetComponent("AudioSource");
			audioSource.Play();
		}
		else
		{
			// Any other event type does nothing.
			if (effect_EVENT_TYPE != EFFECT_EVENT_TYPE.HIT)
			{
				return;
			}
			// evt.id selects which hitTypes entry this HIT applies.
			WORDEFFECT_TYPE wORDEFFECT_TYPE = hitTypes[evt.id];
			if (wORDEFFECT_TYPE == WORDEFFECT_TYPE.ATTACK)
			{
				// forceAttribute holds the event's attribute only while the damage calls run, and
				// is put back to NONE afterwards.
				Singleton<Manager>.Instance.forceAttribute = evt.attribute;
				if (target == WORDEFFECT_TARGET.TARGET)
				{
					// An enemy at 0 HP takes no damage but still gets the hit visual.
					if (Singleton<Manager>.Instance.enemy.hpAmount > 0)
					{
						Singleton<Manager>.Instance.enemy.InflictDamage((int)@params[evt.paramPtr], evt.param2);
					}
					Singleton<EffectManager>.Instance.Generic(Singleton<Manager>.Instance.enemy, (int)evt.attribute);
				}
				else
				{
					// Any target other than TARGET hits every non-null enemy in the wave.
					int i = 0;
					for (int length = Singleton<Manager>.Instance.wave.enemies.Length; i < length; i++)
					{
						if (!(Singleton<Manager>.Instance.wave.enemies[i] != null))
						{
							continue;
						}
						if (Singleton<Manager>.Instance.wave.enemies[i].hpAmount > 0)
						{
							Singleton<Manager>.Instance.wave.enemies[i].InflictDamage((int)@params[evt.paramPtr], evt.param2);
						}
						Singleton<EffectManager>.Instance.Generic(Singleton<Manager>.Instance.wave.enemies[i], (int)evt.attribute);
					}
				}
				Singleton<HudManager>.Instance.Flash(0.15f, Utils.FLASH_LAYER_BACK, Color.white, FLASH_TYPE.FLOAT);
				Singleton<TimeManager>.Instance.Freeze(0.2f);
				Singleton<Manager>.Instance.forceAttribute = ATTRIBUTE_TYPE.NONE;
			}
			else if (wORDEFFECT_TYPE == WORDEFFECT_TYPE.HEALHP)
			{
				// Heals a percentage of Parameters.hp: hp 200 and param 15 give i = 30, which is
				// passed to SetHp negated.
				int i = (int)((float)Parameters.hp * (@params[evt.paramPtr] / 100f));
				Parameters.SetHp(-i);
				Singleton<HudManager>.Instance.DamageDraw(Singleton<Manager>.Instance.chara.centerOfMass.position, "+", i, Color.green, last: true, null);
			}
			else if (wORDEFFECT_TYPE == WORDEFFECT_TYPE.DAMAGE_RATE)
			{
				Singleton<Manager>.Instance.chara.swDamageTarget = evt.attribute;
				Singleton<Manager>.Instance.chara.swDamageTurnCount = (int)@params[evt.paramPtr];
				// The percentage becomes a factor, so 150 gives 1.5; the class-rate branch below
				// stores its modifier unscaled.
				Singleton<Manager>.Instance.chara.swDamageModifier = @params[evt.paramPtr + 1] / 100f;
			}
			else if (wORDEFFECT_TYPE == WORDEFFECT_TYPE.DAMAGE_CLASS_RATE)
			{
				Singleton<Manager>.Instance.chara.swDamageLevelTarget = evt.attribute;
				Singleton<Manager>.Instance.chara.swDamageLevelTurnCount = (int)@params[evt.paramPtr];
				Singleton<Manager>.Instance.chara.swDamageLevelModifier = @params[evt.paramPtr + 1];
			}
			else if (wORDEFFECT_TYPE == WORDEFFECT_TYPE.COMBO)
			{
				StartCoroutine_Auto(Singleton<HudManager>.Instance.AddCombo((int)@params[evt.paramPtr]));
			}
			else if (wORDEFFECT_TYPE == WORDEFFECT_TYPE.COMBO_LOCK)
			{
				Singleton<Manager>.Instance.chara.swComboLock = (int)@params[evt.paramPtr];
			}
			else if (wORDEFFECT_TYPE == WORDEFFECT_TYPE.POWER_RATE)
			{
				// Adds status level times param, so level 20 and 0.5 add 10; each such event adds
				// again.
				Singleton<Manager>.Instance.chara.attack += Singleton<NetManager>.Instance.db.status().level * @params[evt.paramPtr];
			}
			else if (wORDEFFECT_TYPE == WORDEFFECT_TYPE.RECOVER_RATE)
			{
				Singleton<Manager>.Instance.chara.heal += Singleton<NetManager>.Instance.db.status().level * @params[evt.paramPtr];
			}
			else if (wORDEFFECT_TYPE == WORDEFFECT_TYPE.BONUS)
			{
				// params[paramPtr + 1] is a use counter decremented in place, so a count of 2 lets
				// two events add a bonus and later ones do nothing.
				if (!(@params[evt.paramPtr + 1] <= 0f))
				{
					Singleton<HudManager>.Instance.grid.AddSingleBonus((int)@params[evt.paramPtr]);
					@params[evt.paramPtr + 1]--;
				}
			}
			else if (wORDEFFECT_TYPE == WORDEFFECT_TYPE.ATTACK_KILL)
			{
				// Bosses are skipped; the damage passed is hpAmount minus param, so hpAmount 500
				// and param 1 pass 499.
				if (!Singleton<Manager>.Instance.enemy.boss)
				{
					Singleton<Manager>.Instance.enemy.InflictDamage(Singleton<Manager>.Instance.enemy.hpAmount - @params[evt.paramPtr]);
					Singleton<EffectManager>.Instance.Generic(Singleton<Manager>.Instance.enemy, 0);
					Singleton<HudManager>.Instance.Flash(0.15f, Utils.FLASH_LAYER_BACK, Color.white, FLASH_TYPE.FLOAT);
					Singleton<TimeManager>.Instance.Freeze(0.2f);
				}
			}
			else if (wORDEFFECT_TYPE == WORDEFFECT_TYPE.ATTACK_KILL_PERCENT)
			{
				// Passes param percent of the current hpAmount, so 400 at 25 gives 100; there is
				// no boss check here.
				Singleton<Manager>.Instance.enemy.InflictDamage(Singleton<Manager>.Instance.enemy.hpAmount * @params[evt.paramPtr] / 100f);
				Singleton<EffectManager>.Instance.Generic(Singleton<Manager>.Instance.enemy, 0);
				Singleton<HudManager>.Instance.Flash(0.15f, Utils.FLASH_LAYER_BACK, Color.white, FLASH_TYPE.FLOAT);
				Singleton<TimeManager>.Instance.Freeze(0.2f);
			}
			else if (wORDEFFECT_TYPE == WORDEFFECT_TYPE.SUMMON)
			{
				Singleton<Manager>.Instance.spirit.SetSummon(@params[evt.paramPtr]);
				Singleton<Manager>.Instance.friendSpirit.SetSummon(@params[evt.paramPtr]);
			}
			else if (wORDEFFECT_TYPE == WORDEFFECT_TYPE.ENEMY_ATK_COUNT)
			{
				// TARGET adds to the current enemy, ENEMY adds to every wave enemy, and any other
				// target does nothing; the sum is truncated to int.
				if (target == WORDEFFECT_TARGET.TARGET)
				{
					Singleton<Manager>.Instance.enemy.atkCount = (int)(Singleton<Manager>.Instance.enemy.atkCount + @params[evt.paramPtr]);
					return;
				}
				if (target == WORDEFFECT_TARGET.ENEMY)
				{
					int i = 0;
					for (int length2 = Singleton<Manager>.Instance.wave.enemies.Length; i < length2; i++)
					{
						if (Singleton<Manager>.Instance.wave.enemies[i] != null)
						{
							Singleton<Manager>.Instance.wave.enemies[i].atkCount = (int)(Singleton<Manager>.Instance.wave.enemies[i].atkCount + @params[evt.paramPtr]);
						}
					}
					return;
				}
			}
			else if (wORDEFFECT_TYPE == WORDEFFECT_TYPE.PLAYER_STATE_MODIFIER)
			{
				Singleton<Manager>.Instance.chara.AddStateModifier(wordEffectDescriptor, true);
			}
			else if (wORDEFFECT_TYPE == WORDEFFECT_TYPE.BUTTERFLY_ORB)
			{
				Singleton<Manager>.Instance.chara.swDrainCount = (int)@params[evt.paramPtr];
				// The percentage becomes a factor, so 30 gives 0.3.
				Singleton<Manager>.Instance.chara.swDrainMultiplier = @params[evt.paramPtr + 1] * 1f / 100f;
			}
			else if (wORDEFFECT_TYPE == WORDEFFECT_TYPE.ATTACK_UP || wORDEFFECT_TYPE == WORDEFFECT_TYPE.ATTACK_DOWN || wORDEFFECT_TYPE == WORDEFFECT_TYPE.DEFENCE_UP || wORDEFFECT_TYPE == WORDEFFECT_TYPE.DEFENCE_DOWN || wORDEFFECT_TYPE == WORDEFFECT_TYPE.SPEED_UP || wORDEFFECT_TYPE == WORDEFFECT_TYPE.SPEED_DOWN || wORDEFFECT_TYPE == WORDEFFECT_TYPE.ENEMY_ATTACK_BAR_SKIP_BACK || wORDEFFECT_TYPE == WORDEFFECT_TYPE.ENEMY_ATTACK_BAR_NO_SKIP_BACK)
			{
				// A PLAYER target does nothing for these types.
				if (target == WORDEFFECT_TARGET.TARGET)
				{
					Singleton<Manager>.Instance.enemy.AddStateModifier(wordEffectDescriptor);
				}
				else if (target == WORDEFFECT_TARGET.ENEMY)
				{
					int i = 0;
					for (int length2 = Singleton<Manager>.Instance.wave.enemies.Length; i < length2; i++)
					{
						if (Singleton<Manager>.Instance.wave.enemies[i] != null)
						{
							Singleton<Manager>.Instance.wave.enemies[i].AddStateModifier(wordEffectDescriptor);
						}
					}
				}
			}
			else if (wORDEFFECT_TYPE == WORDEFFECT_TYPE.SPEED_RATE_TEXT || wORDEFFECT_TYPE == WORDEFFECT_TYPE.DEFENCE_RATE_TEXT || wORDEFFECT_TYPE == WORDEFFECT_TYPE.ATTACK_RATE_TEXT)
			{
				// Spawns one overlay per affected character, then applies the same descriptor to
				// the same targets.
				Transform transform = default(Transform);
				if (target == WORDEFFECT_TARGET.PLAYER)
				{
					transform = Singleton<PrefabPool>.Instance.AddTo("OverlayEffect", Singleton<HudManager>.Instance.hudParent, new Vector2(0f, 0f));
					Singleton<WordEffect>.Instance.PrepareOverlayEffect(wordEffectDescriptor, transform);
					transform.SendMessage("Init", Singleton<Manager>.Instance.chara.centerOfMass);
				}
				else if (target == WORDEFFECT_TARGET.TARGET)
				{
					transform = Singleton<PrefabPool>.Instance.AddTo("OverlayEffect", Singleton<HudManager>.Instance.hudParent, new Vector2(0f, 0f));
					Singleton<WordEffect>.Instance.PrepareOverlayEffect(wordEffectDescriptor, transform);
					transform.SendMessage("Init", Singleton<Manager>.Instance.enemy.centerOfMass);
				}
				else if (target == WORDEFFECT_TARGET.ENEMY)
				{
					int i = 0;
					for (int length2 = Singleton<Manager>.Instance.wave.enemies.Length; i < length2; i++)
					{
						if (Singleton<Manager>.Instance.wave.enemies[i] != null)
						{
							transform = Singleton<PrefabPool>.Instance.AddTo("OverlayEffect", Singleton<HudManager>.Instance.hudParent, new Vector2(0f, 0f));
							Singleton<WordEffect>.Instance.PrepareOverlayEffect(wordEffectDescriptor, transform);
							transform.SendMessage("Init", Singleton<Manager>.Instance.wave.enemies[i].centerOfMass);
						}
					}
				}
				if (wordEffectDescriptor.target == WORDEFFECT_TARGET.PLAYER)
				{
					Singleton<Manager>.Instance.chara.AddStateModifier(wordEffectDescriptor, true);
				}
				else if (wordEffectDescriptor.target == WORDEFFECT_TARGET.TARGET)
				{
					Singleton<Manager>.Instance.enemy.AddStateModifier(wordEffectDescriptor);
				}
				else if (wordEffectDescriptor.target == WORDEFFECT_TARGET.ENEMY)
				{
					int i = 0;
					for (int length2 = Singleton<Manager>.Instance.wave.enemies.Length; i < length2; i++)
					{
						if (Singleton<Manager>.Instance.wave.enemies[i] != null)
						{
							Singleton<Manager>.Instance.wave.enemies[i].AddStateModifier(wordEffectDescriptor);
						}
					}
				}
			}
			else if (wORDEFFECT_TYPE == WORDEFFECT_TYPE.TREASURE_CRYSTAL)
			{
				// Needs a latest treasure; its type sets the content: 2 gives content type 8 with
				// medium crystals, 3 gives type 9 with big, and any other gives type 7 with small.
				if (!(Treasure.latestTreasure != null))
				{
					return;
				}
				TreasureContent treasureContent = new TreasureContent();
				if (Treasure.latestTreasure.type == 2)
				{
					treasureContent.type = 8;
					treasureContent.param = Singleton<Manager>.Instance.enemy.crystalMedium;
					Treasure.latestTreasure.content = treasureContent;
				}
				else if (Treasure.latestTreasure.type == 3)
				{
					treasureContent.type = 9;
					treasureContent.param = Singleton<Manager>.Instance.enemy.crystalBig;
					Treasure.latestTreasure.content = treasureContent;
				}
				else
				{
					treasureContent.type = 7;
					treasureContent.param = Singleton<Manager>.Instance.enemy.crystalSmall;
					Treasure.latestTreasure.content = treasureContent;
				}
				Singleton<PrefabPool>.Instance.AddTo("CrystalParticle2", Treasure.latestTreasure.transform, Vector3.one, Vector3.zero);
			}
			else if (wORDEFFECT_TYPE == WORDEFFECT_TYPE.COIN_ADD_BATTLE)
			{
				// Overwrites the static value rather than adding to it.
				EnemyController.treasureMoneyAdd = @params[evt.paramPtr];
			}
		}
	}

	public virtual void SetTarget(WORDEFFECT_TARGET t)
	{
		target = t;
	}

	public virtual void SetParams(string config)
	{
		// Splits on commas only, so "10,3" gives [10, 3]; an empty or non-numeric entry makes
		// Convert.ToDecimal throw after params has already been replaced.
		string[] array = config.Split(","[0]);
		@params = new float[array.Length];
		int num = 0;
		string[] array2 = array;
		int i = 0;
		for (int num2 = array2.Length; i < num2; i++)
		{
			@params[num] = (float)Convert.ToDecimal(array2[i]);
			num++;
		}
	}

	public virtual void Main()
	{
	}
}
