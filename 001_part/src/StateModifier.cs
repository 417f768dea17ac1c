/*
 * Holds one timed status change on an enemy. Inflict copies type, param and duration from a
 * WordEffectDescriptor and applies the change. Each Update call spends one unit of duration, and
 * when it runs out, reverses the change and returns false. Execute applies the change when on is
 * true and reverses it when on is false.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class StateModifier
{
	public WORDEFFECT_TYPE type;

	public float val;

	public float duration;

	public EnemyController enemy;

	public StateModifier()
	{
	}

	public virtual bool Update()
	{
		if (this.duration > 0f)
		{
			// With duration 3, Update returns true, then true, then reverts and returns false on
			// the third call. A duration of zero or less never expires.
			this.duration -= 1f;
			if (!(this.duration > 0f))
			{
				this.Execute(false);
				return false;
			}
		}
		return true;
	}

	public virtual void Inflict(EnemyController obj, WordEffectDescriptor effect)
	{
		this.type = effect.type;
		this.val = (float)effect.param;
		this.duration = (float)effect.duration;
		this.enemy = obj;
		this.Execute(true);
	}

	public virtual void Execute(bool on)
	{
		float num;
		if (!on)
		{
			num = -1f;
		}
		else
		{
			num = 1f;
		}
		float num2 = num;
		WORDEFFECT_TYPE type = this.type;
		if (type == WORDEFFECT_TYPE.MOVEMENT_MODIFIER)
		{
			EnemyController enemyController = this.enemy;
			// val is in percent. It is applied as +val/100 and later removed as -val/100, so 25
			// adds 0.25 to modSpeed and then takes it back.
			enemyController.modSpeed += num2 * this.val / 100f;
		}
		else if (type == WORDEFFECT_TYPE.DEFENSE_MODIFIER)
		{
			EnemyController enemyController2 = this.enemy;
			enemyController2.modDefense += num2 * this.val / 100f;
		}
		else if (type == WORDEFFECT_TYPE.ATTACK_MODIFIER)
		{
			EnemyController enemyController3 = this.enemy;
			enemyController3.modAttack += num2 * this.val / 100f;
		}
		else if (type == WORDEFFECT_TYPE.POISON)
		{
			this.enemy.Poison(on, this.val);
		}
		else if (type == WORDEFFECT_TYPE.FREEZE)
		{
			this.enemy.Freeze(on);
		}
		else if (type == WORDEFFECT_TYPE.PARALYSIS)
		{
			this.enemy.Paralysis(on);
		}
	}
}
