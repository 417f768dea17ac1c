/*
 * Drives a summon button from a spirit's summon gauge. Each frame it reads the gauge, maps it onto
 * the sprite fill, toggles the icon and unlocks the button once the gauge is full. Releasing an
 * unlocked press queues a summon at the front of the attack buffer, plays feedback, starts the
 * parent's sequence and resets the spirit's gauge. Seal blocks presses, AllReset relocks, and
 * SetSummonIcon can mark the friend as a candidate, which pins that gauge to zero.
 */
using UnityEngine;

[System.Serializable]
public class SummonButton : MonoBehaviour
{
	private bool locked = true;
	public bool friend;
	public HudManager hud;
	
	public Transform seal;
	/// <summary>
	/// This is the fill shown for an empty gauge; progress maps 0..1 onto zeroValue..1. For
	/// example, summonDisplay 0.5 gives 0.327 + 0.5 * 0.673 ≈ 0.664.
	/// </summary>
	public float zeroValue = 0.327f;
	public UISprite icon;
	
	private bool locked_sound;
	
	private UISprite sprite;
	private UISprite filter;
	private bool showIcon;
	private bool @sealed;
	private float summonDisplay;
	private bool candidate;
	
	private Transform effect;
	
	public virtual void Start ()
	{
		hud = Singleton<HudManager>.Instance;
		sprite = this.gameObject.GetComponent("UISprite") as UISprite;
		sprite.spriteName = "button-summon-0";
		sprite.fillAmount = zeroValue;
		SetButton(0);
	}
	
	/// <summary>
	/// A friend button reads zero while candidate is set or no friend spirit exists. A missing
	/// player spirit also reads zero. showIcon mirrors the icon's active state, so SetActive runs
	/// only when the filter or seal state changes.
	/// </summary>
	public virtual void Update ()
	{
		// Update value
		if (friend)
			if (Singleton<Manager>.Instance.friendSpirit != null)
				if (candidate)
					summonDisplay = 0;
				else
					summonDisplay = Singleton<Manager>.Instance.friendSpirit.summonDisplay;
			else
				summonDisplay = 0;
		else if (Singleton<Manager>.Instance.spirit != null)
			summonDisplay = Singleton<Manager>.Instance.spirit.summonDisplay;
		else
			summonDisplay = 0;
		
		// Update icon
		if(Singleton<HudManager>.Instance.frontFilter == null && !@sealed && !showIcon)
		{
			icon.gameObject.SetActive(true);
			showIcon = true;
		}
		else if((Singleton<HudManager>.Instance.frontFilter != null || @sealed) && showIcon)
		{
			icon.gameObject.SetActive(false);
			showIcon = false;
		}
		
		// Unlock summon button
		if (locked && (summonDisplay >= 1) && Singleton<HudManager>.Instance.openFactor == 0) // When summon gauge is filled
		{
			// locked_sound alternates on each unlock. The first unlock spawns the effect, plays
			// sound 6 and sets it; the next unlock only clears it, and the third spawns the effect
			// again.
			locked = false;
			if(locked_sound) // Play a sound only once
				locked_sound = false;
			else
			{
				effect = Singleton<EffectManager>.Instance.SummonEffect(this.transform.parent);
				Singleton<SoundManager>.Instance.PlaySound(6);
				locked_sound = true;
			}
		}
		
		// Display progress
		sprite.fillAmount = zeroValue + (summonDisplay * (1f - zeroValue));
	}
	
	public virtual void OnPress (bool isPressed)
	{
		// && binds tighter than ||, so the second check rejects when the timer hasn't started
		// outside a tutorial, when locked, or when a modal is active.
		if(TutorialManager.hold || @sealed || !TutorialManager.SummonAvailable())
			return;
		if(!TimeManager.started && !TutorialManager.activated || locked || ModalManager.activated)
			return;
		
		if (isPressed)
		{
			// Pressing down only swaps to the "button-summon-1" sprite; the summon itself fires on
			// release.
			SetButton(1);
		}
		else
		{

			StateRecorder.Record();
			StateRecorder.lockDuringSummon = true;
			Singleton<EffectManager>.Instance.SummonHit(friend);
			// Unshift puts the command at the front of the buffer, ahead of already queued
			// attacks.
			if (!friend)
				Singleton<Manager>.Instance.attackBuffer.Unshift(new AttackBufferCommand(BUFFER_COMMAND_TYPE.SUMMON, Singleton<Manager>.Instance.chara.transform, Singleton<HudManager>.Instance.grid.characterCount));
			else
				Singleton<Manager>.Instance.attackBuffer.Unshift(new AttackBufferCommand(BUFFER_COMMAND_TYPE.FRIEND_SUMMON, Singleton<Manager>.Instance.chara.transform, Singleton<HudManager>.Instance.grid.characterCount));
			Singleton<HudManager>.Instance.Flash(0.1f, Utils.FLASH_LAYER_FRONT, new Color(1, 1, 1, 0.5f), FLASH_TYPE.INSTANT);
			Singleton<SoundManager>.Instance.PlayButton(13);
			transform.parent.SendMessage("StartSequence",0);
			if(friend)
				Singleton<Manager>.Instance.friendSpirit.ResetSummon();
			else
				Singleton<Manager>.Instance.spirit.ResetSummon();
			SetButton(0);
		}
		// Any press or release that passed the checks relocks the button and removes the effect.
		// Update unlocks it again once the gauge is full and openFactor is 0.
		if(effect != null)
			Destroy(effect.gameObject);
		locked = true;
	}
	
	public virtual void SetButton (int type)
	{
		sprite.spriteName = "button-summon-" + type;
	}
	
	public virtual void AllReset ()
	{
		SetButton(0); //Initial
		locked = true;
		if(effect != null)
			Destroy(effect.gameObject);
	}
	
	public virtual void Seal (bool on)
	{
		seal.gameObject.SetActive(on);
		@sealed = on;
	}
	
	public virtual void SetSummonIcon ()
	{
		if (friend)
			{
				// A friendData entry whose friend flag is false greys the icon, disables the
				// collider and sets candidate, which holds the gauge at zero in Update.
				this.icon.spriteName = "" + Singleton<NetManager>.Instance.friendData.unit_id;
				if(!Singleton<NetManager>.Instance.friendData.friend)
				{
					this.collider.enabled = false;
					this.icon.color = Color.grey;
					candidate = true;
				}
				else
				{
					this.collider.enabled = true;
					this.icon.color = Color.white;
					candidate = false;
				}
			}
			else
			{
				// The player's icon comes from the selected set's spirit_unit_id, used as an index
				// into the units table.
				this.icon.spriteName = "" + Singleton<NetManager>.Instance.db.units()[(int)Singleton<NetManager>.Instance.db.sets()[Singleton<HudManager>.Instance.selectedSet].spirit_unit_id].unit_id;
			}
	}
	
	public virtual void ShowSummonGauge (bool f)
	{
		// Only the button whose friend flag matches f sends StartSequence 1 to its parent.
		if (f == friend)
			transform.parent.SendMessage("StartSequence",1);
	}
	
	public virtual void Main ()
	{
	}
}
