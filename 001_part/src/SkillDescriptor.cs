/*
 * Runs a skill. Its conditions are evaluated and combined by conditionOp, and if the result holds,
 * the effects run with a bonus of levelModifier times the level. Each condition gets probaModifier
 * times the level as its probability bonus.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
	public class SkillDescriptor
	{
		public SkillConditionDescriptor[] conditions;

		public SKILL_CONDITION_OPERATORS conditionOp;

		public SkillEffectDescriptor[] effects;

		public int duration;

		public int cost;

		public float levelModifier;

		public float probaModifier;

		public SKILL_EXECUTE_FILTERS filter;

		public SkillDescriptor()
		{
			this.filter = SKILL_EXECUTE_FILTERS.DO_NOT_EXECUTE_ON_HIT;
		}

		public virtual void Execute(int level)
		{
			bool flag = default(bool);
			int num2 = -1;
			// OR starts from false, and AND (any operator other than OR or XOR) starts from true,
			// so each can be folded over the list.
			if (this.conditionOp == SKILL_CONDITION_OPERATORS.OR)
			{
				flag = false;
			}
			else
			{
				flag = true;
			}
			int num3 = 0;
			SkillConditionDescriptor[] array = this.conditions;
			int num4 = array.Length;
			for (int i = 0; i < num4; i++)
			{
				SkillConditionDescriptor skillConditionDescriptor = array[i];
				if (this.conditionOp == SKILL_CONDITION_OPERATORS.XOR)
				{
					// XOR stops at the first true condition and remembers its index. If no
					// condition is true, the result is false.
					flag = skillConditionDescriptor.Evaluate(this.probaModifier * level);
					if (flag)
					{
						num2 = num3;
						break;
					}
				}
				else if (this.conditionOp == SKILL_CONDITION_OPERATORS.OR)
				{
					// Because of short-circuiting, once a condition holds under OR, or fails under
					// AND, later conditions are not evaluated, including any probability rolls.
					flag = flag || skillConditionDescriptor.Evaluate(this.probaModifier * level);
				}
				else
				{
					flag = flag && skillConditionDescriptor.Evaluate(this.probaModifier * level);
				}
				num3++;
			}
			// With no conditions, the skill always fires and every effect runs.
			if (this.conditions.Length == 0)
			{
				flag = true;
			}
			if (!flag)
			{
				return;
			}
			if (num2 > -1)
			{
				// Only the effect at the same index as the winning XOR condition runs, so effects
				// must have at least that many entries.
				this.effects[num2].Execute(this.levelModifier * (float)level);
			}
			else
			{
				int num = 0;
				SkillEffectDescriptor[] effectArray = this.effects;
				int num5 = effectArray.Length;
				while (num < num5)
				{
					SkillEffectDescriptor skillEffectDescriptor = effectArray[num];
					skillEffectDescriptor.Execute(this.levelModifier * (float)level);
					num++;
				}
			}
			// A nonzero duration sets the character's skillTurnCount. Zero leaves it unchanged.
			if (this.duration != 0)
			{
				Singleton<Manager>.Instance.chara.skillTurnCount = this.duration;
			}
		}
	}
