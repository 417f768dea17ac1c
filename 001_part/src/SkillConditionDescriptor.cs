/*
 * Tests one skill trigger condition against live game state. The chosen type decides which
 * counter, gauge or grid value is read, and param gives the threshold, index or exact value to
 * compare with. SkillDescriptor.Execute calls Evaluate for each condition and combines the
 * results. Evaluate reads shared singletons (HudManager's grid and combo count, and Manager's
 * enemy, wave and spirits) and the static Parameters, so the result depends on their state at the
 * moment of the call.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
	public class SkillConditionDescriptor
	{
		public SKILL_CONDITION_TYPES type;

		public float param;

		/// <summary>
		/// Five int groups that LAST_CHAR compares against grid values. A param from 0 up to
		/// Hiragana.HIRAGANA_START, truncated to an int, picks the group.
		/// </summary>
		public int[][] vowels;

		public SkillConditionDescriptor()
		{
			this.vowels = new int[][]
			{
				new int[]
				{
					12354,
					12363,
					12364,
					12373,
					12374,
					12383,
					12384,
					12394,
					12399,
					12400,
					12401,
					12414,
					12420,
					12425,
					12431
				},
				new int[]
				{
					12356,
					12365,
					12366,
					12375,
					12376,
					12385,
					12386,
					12395,
					12402,
					12403,
					12404,
					12415,
					12426
				},
				new int[]
				{
					12358,
					12367,
					12368,
					12377,
					12378,
					12388,
					12389,
					12396,
					12405,
					12406,
					12407,
					12416,
					12422,
					12427,
					12436
				},
				new int[]
				{
					12360,
					12369,
					12370,
					12379,
					12380,
					12390,
					12391,
					12397,
					12408,
					12409,
					12410,
					12417,
					12428
				},
				new int[]
				{
					12362,
					12371,
					12372,
					12381,
					12382,
					12392,
					12393,
					12398,
					12411,
					12412,
					12413,
					12418,
					12424,
					12429
				}
			};
		}

		public virtual bool Evaluate(float probaBonus)
		{
			// Any type with no case here leaves the result true.
			bool flag = true;
			SKILL_CONDITION_TYPES sKILL_CONDITION_TYPES = this.type;
			switch (sKILL_CONDITION_TYPES)
			{
			case SKILL_CONDITION_TYPES.LAST_CHAR:
			{
				// The compared value is the first entry of the grid's lastBuffer.
				int val = (Singleton<HudManager>.Instance.grid.lastBuffer[0] as GridContent).val;
				// A negative param ignores its magnitude and tests whether the first and last
				// buffer entries hold the same value.
				if (this.param < 0f)
				{
					flag = (val == (Singleton<HudManager>.Instance.grid.lastBuffer[(Singleton<HudManager>.Instance.grid.lastBuffer.length - 1)] as GridContent).val);
				}
				else if (this.param < Hiragana.HIRAGANA_START)
				{
					// Membership test: the result is true only if the first buffer value appears
					// in the selected group. A param of 2.7 selects group 2.
					flag = false;
					int num = 0;
					int[] array = this.vowels[(int)this.param];
					int num2 = array.Length;
					while (num < num2)
					{
						if (array[num] == val)
						{
							flag = true;
							break;
						}
						num++;
					}
				}
				else
				{
					// A param at or above HIRAGANA_START is taken as one exact value to match.
					flag = (val == this.param);
				}
				break;
			}
			case SKILL_CONDITION_TYPES.WORD_LENGTH:
				// Holds when the grid's character count reaches param. A param of 4 passes for 4
				// or more characters.
				flag = (Singleton<HudManager>.Instance.grid.characterCount >= this.param);
				break;
			case SKILL_CONDITION_TYPES.CHAIN_COMBO:
				flag = (Singleton<HudManager>.Instance.comboCount >= this.param);
				break;
			case SKILL_CONDITION_TYPES.HP_LEFT:
				// A positive param is a minimum percent, and zero or a negative param is a maximum
				// given by its magnitude. With hpAmount 80 of hp 200 (ratio 0.4), param 30 passes
				// and param -30 fails. Zero passes only when the ratio is at most 0.
				if (this.param > 0f)
				{
					flag = (Parameters.hpAmount / Parameters.hp >= this.param / 100f);
				}
				else
				{
					flag = (Parameters.hpAmount / Parameters.hp <= -this.param / 100f);
				}
				break;
			case SKILL_CONDITION_TYPES.PROBABILITY:
				// Range(0, 100) yields 0 to 99 and the comparison is inclusive. So param 30 with
				// no bonus passes on 31 of 100 rolls, and a total of 99 or more always passes.
				flag = ((float)UnityEngine.Random.Range(0, 100) <= this.param + probaBonus);
				break;
			case SKILL_CONDITION_TYPES.ENEMY_WORD_LENGTH:
				flag = (Singleton<HudManager>.Instance.grid.characterCount >= this.param);
				break;
			case SKILL_CONDITION_TYPES.ENEMY_TYPE:
				// The enemy's attribute enum is cast to float and must equal param exactly.
				flag = ((float)Singleton<Manager>.Instance.enemy.attribute == this.param);
				break;
			case SKILL_CONDITION_TYPES.ENEMY_KILLED:
				// Holds once the wave's completion reaches 1.
				flag = (Singleton<Manager>.Instance.wave.completion >= 1f);
				break;
			case SKILL_CONDITION_TYPES.SUMMON_GAUGE:
				// Uses the same sign rule as HP_LEFT, applied to the player spirit's summonAmount
				// over summon.
				if (this.param > 0f)
				{
					flag = (Singleton<Manager>.Instance.spirit.summonAmount / (float)Singleton<Manager>.Instance.spirit.summon >= this.param / 100f);
				}
				else
				{
					flag = (Singleton<Manager>.Instance.spirit.summonAmount / (float)Singleton<Manager>.Instance.spirit.summon <= -this.param / 100f);
				}
				break;
			case SKILL_CONDITION_TYPES.SUMMON_FRIEND_GAUGE:
				if (this.param > 0f)
				{
					flag = (Singleton<Manager>.Instance.friendSpirit.summonAmount / (float)Singleton<Manager>.Instance.friendSpirit.summon >= this.param / 100f);
				}
				else
				{
					flag = (Singleton<Manager>.Instance.friendSpirit.summonAmount / (float)Singleton<Manager>.Instance.friendSpirit.summon <= -this.param / 100f);
				}
				break;
			case SKILL_CONDITION_TYPES.ONE_SUMMON_GAUGE:
				// Both the player gauge and the friend gauge must meet the threshold, under the
				// same sign rule.
				if (this.param > 0f)
				{
					flag = (Singleton<Manager>.Instance.spirit.summonAmount / (float)Singleton<Manager>.Instance.spirit.summon >= this.param / 100f && Singleton<Manager>.Instance.friendSpirit.summonAmount / (float)Singleton<Manager>.Instance.friendSpirit.summon >= this.param / 100f);
				}
				else
				{
					flag = (Singleton<Manager>.Instance.spirit.summonAmount / (float)Singleton<Manager>.Instance.spirit.summon <= -this.param / 100f && Singleton<Manager>.Instance.friendSpirit.summonAmount / (float)Singleton<Manager>.Instance.friendSpirit.summon <= -this.param / 100f);
				}
				break;
			case SKILL_CONDITION_TYPES.SUMMON_TYPE:
				flag = ((float)Singleton<Manager>.Instance.spirit.attribute == this.param);
				break;
			case SKILL_CONDITION_TYPES.SUMMON_FRIEND_TYPE:
				flag = ((float)Singleton<Manager>.Instance.friendSpirit.attribute == this.param);
				break;
			}
			return flag;
		}

	}
