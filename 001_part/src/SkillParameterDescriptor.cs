/*
 * Turns a configured parameter into a number for skill effects, and formats such numbers for
 * display. GetValue picks a formula by type, mixing param1, param2, the caller's bonus and live
 * grid or combo counts. GetDisplay converts a value into display text according to type.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
	public class SkillParameterDescriptor
	{
		public SKILL_PARAMETER_TYPES type;

		public float param1;

		public float param2;

		public SkillParameterDescriptor()
		{
		}

		public virtual float GetValue()
		{
			// Same as passing a bonus of zero.
			return this.GetValue(0f);
		}

		public virtual float GetValue(float bonus)
		{
			float num = 0f;
			SKILL_PARAMETER_TYPES sKILL_PARAMETER_TYPES = this.type;
			SKILL_PARAMETER_TYPES sKILL_PARAMETER_TYPES2 = sKILL_PARAMETER_TYPES;
			switch (sKILL_PARAMETER_TYPES2)
			{
			case SKILL_PARAMETER_TYPES.PERCENTAGE:
			case SKILL_PARAMETER_TYPES.PROBABILITY:
				// param1 is in percent: 150 with a bonus of 0.1 yields 1.6.
				num = this.param1 / 100f;
				num += bonus;
				break;
			case SKILL_PARAMETER_TYPES.FIXED:
			case SKILL_PARAMETER_TYPES.EXPLODE:
				num = this.param1;
				num += bonus;
				break;
			case SKILL_PARAMETER_TYPES.RANDOM:
				// Convert.ToInt32 rounds each bound to the nearest integer, and the int Range
				// excludes the upper bound. Bounds of 2 and 5 give 2, 3 or 4, plus the bonus.
				num = (float)UnityEngine.Random.Range(Convert.ToInt32(this.param1), Convert.ToInt32(this.param2));
				num += bonus;
				break;
			case SKILL_PARAMETER_TYPES.DYNAMIC_LENGTH:
				if (this.param2 == 1f)
				{
					num = (float)Singleton<HudManager>.Instance.grid.characterCount * (this.param1 + bonus);
				}
				else
				{
					// Multiplier form: 4 characters with param1 10 give (100 + 40) / 100 = 1.4
					// before the bonus is added.
					num = (100f + (float)Singleton<HudManager>.Instance.grid.characterCount * this.param1) / 100f;
				}
				num += bonus;
				break;
			case SKILL_PARAMETER_TYPES.DYNAMIC_CHAIN:
				if (this.param2 == 1f)
				{
					num = (float)Singleton<HudManager>.Instance.grid.lastSameCharCount * (this.param1 + bonus);
				}
				else
				{
					// With 3 same characters, param1 20 and no bonus, the result is 1 + 0.2 * 2 =
					// 1.4. A count of 1 gives exactly 1. No bonus is added after this case.
					num = 1f + (this.param1 / 100f + bonus) * (float)(Singleton<HudManager>.Instance.grid.lastSameCharCount - 1);
				}
				break;
			case SKILL_PARAMETER_TYPES.DRAIN_CHAIN:
				// Combo count times param1, capped at param2. At 5 per combo and 10 combos the
				// value is 50, cut to 30 by a param2 of 30.
				num = this.param1 * (float)Singleton<HudManager>.Instance.comboCount;
				if (num > this.param2)
				{
					num = this.param2;
				}
				num += bonus;
				break;
			}
			// Unknown types return 0.
			return num;
		}

		public static string GetDisplay(float val, SKILL_PARAMETER_TYPES type)
		{
			string text = "倍";
			string text2 = string.Empty;
			if (type == SKILL_PARAMETER_TYPES.PERCENTAGE)
			{
				// PERCENTAGE shows the reduction from 100, so 0.8 displays as 20%.
				val = 100f - Mathf.Round(val * 100f);
				text = "%";
			}
			else if (type == SKILL_PARAMETER_TYPES.PROBABILITY)
			{
				val = Mathf.Round(val * 100f);
				text = "%";
			}
			else if (type == SKILL_PARAMETER_TYPES.DYNAMIC_CHAIN)
			{
				// Rounded to three decimals, shifted by 1, and shown with a prefix and no suffix,
				// so 0.15 shows as 1.15.
				val = 1f + Mathf.Round(val * 1000f) / 1000f;
				text2 = "数x";
				text = string.Empty;
			}
			else if (type == SKILL_PARAMETER_TYPES.EXPLODE)
			{
				text = string.Empty;
			}
			else
			{
				val = Mathf.Round(val * 1000f) / 1000f;
			}
			return RuntimeServices.op_Addition(RuntimeServices.op_Addition(text2, (object)val), text);
		}
	}
