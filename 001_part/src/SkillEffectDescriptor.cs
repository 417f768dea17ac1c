/*
 * Applies one skill effect, chosen by type, to the object picked by target, with its strength
 * taken from param. Execute receives the level bonus from SkillDescriptor.Execute and passes it to
 * param.GetValue for most effects. Counts, word indices and drain percentages call GetValue()
 * without the bonus instead. Effects write into shared singletons (Manager's character, spirits,
 * enemy and wave, and HudManager's grid) and into statics such as Parameters and Stage. Where an
 * effect tests target, any target it does not check for makes it do nothing.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
	public class SkillEffectDescriptor
	{
		/// <summary>
		/// Shared by all instances. It holds a name set from outside for FX_PARENT, which spawns
		/// that effect once and then clears the name.
		/// </summary>
		[System.NonSerialized]
		public static string effect;

		public WORDEFFECT_TARGET target;

		public SKILL_EFFECT_TYPES type;

		public SkillParameterDescriptor param;

		/// <summary>
		/// Ten int groups. APPEND_HIRAGANA and ADDITIONAL_BONUS select one by param.param1,
		/// truncated to an int.
		/// </summary>
		public int[][] hiragana_lines;

		public SkillEffectDescriptor()
		{
			this.hiragana_lines = new int[][]
			{
				new int[]
				{
					12354,
					12356,
					12358,
					12360,
					12362
				},
				new int[]
				{
					12363,
					12364,
					12365,
					12366,
					12367,
					12368,
					12369,
					12370,
					12371
				},
				new int[]
				{
					12397,
					12371
				},
				new int[]
				{
					12373,
					12374,
					12375,
					12376,
					12377,
					12378,
					12379,
					12380,
					12381,
					12382
				},
				new int[]
				{
					12383,
					12384,
					12385,
					12386,
					12388,
					12389,
					12390,
					12391,
					12392,
					12393
				},
				new int[]
				{
					12394,
					12395,
					12396,
					12397,
					12398
				},
				new int[]
				{
					12420,
					12422,
					12424
				},
				new int[]
				{
					12399,
					12400,
					12401,
					12402,
					12403,
					12404,
					12405,
					12406,
					12407,
					12408,
					12409,
					12410,
					12411,
					12412,
					12413
				},
				new int[]
				{
					12414,
					12415,
					12416,
					12417,
					12418
				},
				new int[]
				{
					12425,
					12426,
					12427,
					12428,
					12429
				}
			};
		}

		public virtual void Execute(float bonus)
		{
			SKILL_EFFECT_TYPES sKILL_EFFECT_TYPES = this.type;
			SKILL_EFFECT_TYPES sKILL_EFFECT_TYPES2 = sKILL_EFFECT_TYPES;
			float num;
			switch (sKILL_EFFECT_TYPES2)
			{
			case SKILL_EFFECT_TYPES.ATTACK:
				if (this.target == WORDEFFECT_TARGET.CHARACTER)
				{
					// Modifiers multiply, so two runs with a value of 1.2 leave 1.44 on the
					// target.
					Singleton<Manager>.Instance.chara.skillAttackModifier *= this.param.GetValue(bonus);
				}
				else if (this.target == WORDEFFECT_TARGET.SPIRIT)
				{
					Singleton<Manager>.Instance.spirit.skillAttackModifier *= this.param.GetValue(bonus);
				}
				else if (this.target == WORDEFFECT_TARGET.SPIRIT_FRIEND)
				{
					Singleton<Manager>.Instance.friendSpirit.skillAttackModifier *= this.param.GetValue(bonus);
				}
				break;
			case SKILL_EFFECT_TYPES.DEFENSE:
				if (this.target == WORDEFFECT_TARGET.CHARACTER)
				{
					Singleton<Manager>.Instance.chara.skillDefenseModifier *= this.param.GetValue(bonus);
				}
				break;
			case SKILL_EFFECT_TYPES.IGNORE:
				if (this.target == WORDEFFECT_TARGET.CHARACTER)
				{
					// Stored as a whole number: a value of 0.5 becomes 50, and any remaining
					// fraction is dropped.
					Singleton<Manager>.Instance.chara.skillIgnoreState = (int)(this.param.GetValue(bonus) * 100f);
				}
				break;
			case SKILL_EFFECT_TYPES.LUCK:
				if (this.target == WORDEFFECT_TARGET.CHARACTER)
				{
					Parameters.SetMoney(Stage.current.money);
				}
				break;
			case SKILL_EFFECT_TYPES.INSTANT_DAMAGE:
				if (this.target == WORDEFFECT_TARGET.CHARACTER)
				{
					num = this.param.GetValue(bonus);
					Parameters.SetHp(-num);
					// The number drawn on screen is the value truncated to an int.
					Singleton<HudManager>.Instance.DamageDraw(Singleton<Manager>.Instance.chara.transform.position, "+", (int)num, Color.green, true, null);
				}
				break;
			case SKILL_EFFECT_TYPES.ENEMY_ATTACK_COUNT:
			{
				if (this.target == WORDEFFECT_TARGET.ENEMY_SINGLE)
				{
					// Adds to the current enemy's attack count. Whole-wave mode does the same for
					// every non-null slot in the wave.
					Singleton<Manager>.Instance.enemy.atkCount = (int)(Singleton<Manager>.Instance.enemy.atkCount + this.param.GetValue());
				}
				else if (this.target == WORDEFFECT_TARGET.ENEMY_WHOLE)
				{
					int num2 = 0;
					EnemyController[] enemies = Singleton<Manager>.Instance.wave.enemies;
					int num3 = enemies.Length;
					while (num2 < num3)
					{
						EnemyController enemyController = enemies[num2];
						if (enemyController != null)
						{
							enemyController.atkCount = (int)(enemyController.atkCount + this.param.GetValue());
						}
						num2++;
					}
				}
				break;
			}
			case SKILL_EFFECT_TYPES.HEAL_MODIFIER:
				if (this.target == WORDEFFECT_TARGET.CHARACTER)
				{
					Singleton<Manager>.Instance.chara.heal *= this.param.GetValue(bonus);
				}
				break;
			case SKILL_EFFECT_TYPES.HP_MODIFIER:
				if (this.target == WORDEFFECT_TARGET.CHARACTER)
				{
					Parameters.hp *= this.param.GetValue(bonus);
					Parameters.hpAmount = Parameters.hp;
				}
				break;
			case SKILL_EFFECT_TYPES.HIRAGANA_INSERT:
				Singleton<HudManager>.Instance.grid.Reset();
				// The grid is cleared first, then filled with the skillData word at index
				// GetValue(), truncated. A FIXED param1 of 3 picks word 3.
				Singleton<HudManager>.Instance.grid.Kotodama(Singleton<Manager>.Instance.skillData.wordList[(int)this.param.GetValue()]);
				break;
			case SKILL_EFFECT_TYPES.DAMAGE_FLASH:
				break;
			case SKILL_EFFECT_TYPES.APPEND_HIRAGANA:
			{
				// Overwrites the bottom param2 rows. With 8 rows and param2 of 2, rows 7 and 6 are
				// filled and the loop stops at row 5.
				int num4 = Singleton<HudManager>.Instance.grid.rows - 1;
				while (num4 > Singleton<HudManager>.Instance.grid.rows - this.param.param2 - 1)
				{
					int num5 = 0;
					while (num5 < Singleton<HudManager>.Instance.grid.cols)
					{
						// Each cell gets a random entry from the chosen group. Random.Range with
						// int bounds excludes the upper bound, so the index runs from 0 to
						// Length-1.
						Singleton<HudManager>.Instance.grid.content[num5, num4] = this.hiragana_lines[(int)this.param.param1][UnityEngine.Random.Range(0, this.hiragana_lines[(int)this.param.param1].Length)];
						num5++;
					}
					num4--;
				}
				// UpdateChange runs once, after all cells are written.
				Singleton<HudManager>.Instance.grid.UpdateChange();
				break;
			}
			case SKILL_EFFECT_TYPES.DAMAGE_MODIFIER:
				// A param2 of -1 means a general modifier. Any other value is cast to an
				// ATTRIBUTE_TYPE and limits the modifier to that attribute.
				if (this.param.param2 == -1f)
				{
					// PERCENTAGE stores the float in the percentage field. Other types store it
					// truncated in the value field.
					if (this.param.type == SKILL_PARAMETER_TYPES.PERCENTAGE)
					{
						Singleton<Manager>.Instance.chara.skillDamageModifierPercentage = this.param.GetValue(bonus);
					}
					else
					{
						Singleton<Manager>.Instance.chara.skillDamageModifierValue = (int)this.param.GetValue(bonus);
					}
				}
				else
				{
					Singleton<Manager>.Instance.chara.skillAttributeDamageModifier = this.param.GetValue(bonus);
					Singleton<Manager>.Instance.chara.skillAttributeDamageTarget = (ATTRIBUTE_TYPE)Convert.ToInt32(this.param.param2);
				}
				break;
			case SKILL_EFFECT_TYPES.DAMAGE_DRAIN:
				if (this.target == WORDEFFECT_TARGET.ENEMY_SINGLE)
				{
					// Damage is a percent of the enemy's current HP: 500 HP with a value of 20
					// deals 100. The visual effect plays even when HP is already zero.
					if (Singleton<Manager>.Instance.enemy.hpAmount > 0)
					{
						Singleton<Manager>.Instance.enemy.InflictDamage((int)((float)Singleton<Manager>.Instance.enemy.hpAmount * this.param.GetValue() / 100f), 1f);
					}
					Singleton<EffectManager>.Instance.Generic(Singleton<Manager>.Instance.enemy, 0);
				}
				else
				{
					int num6 = 0;
					EnemyController[] enemies2 = Singleton<Manager>.Instance.wave.enemies;
					int num7 = enemies2.Length;
					while (num6 < num7)
					{
						EnemyController enemyController = enemies2[num6];
						if (enemyController != null)
						{
							if (enemyController.hpAmount > 0)
							{
								enemyController.InflictDamage((float)enemyController.hpAmount * this.param.GetValue() / 100f);
							}
							Singleton<EffectManager>.Instance.Generic(enemyController, 0);
						}
						num6++;
					}
				}
				break;
			case SKILL_EFFECT_TYPES.NEXT_PROBABILITY_MODIFIER:
				break;
			case SKILL_EFFECT_TYPES.ENEMY_TURN_NULLIFY:
				break;
			case SKILL_EFFECT_TYPES.HMM:
				break;
			case SKILL_EFFECT_TYPES.ADD_COMBO:
				// AddCombo runs as a coroutine on HudManager, so it plays out over frames there.
				Singleton<HudManager>.Instance.StartCoroutine(Singleton<HudManager>.Instance.AddCombo((int)this.param.GetValue()));
				break;
			case SKILL_EFFECT_TYPES.IN_COLOR_RATE:
				// Overwrites Stage.increaseColorRate rather than multiplying it.
				Stage.increaseColorRate = this.param.GetValue(bonus);
				break;
			case SKILL_EFFECT_TYPES.FX_PARENT:
			{
				// An empty effect name means there is nothing to spawn.
				if (!(SkillEffectDescriptor.effect != string.Empty))
				{
					break;
				}
				Transform effect = Singleton<PrefabPool>.Instance.GetEffect(SkillEffectDescriptor.effect);
				EffectInfo effectInfo = (EffectInfo)effect.GetComponent("EffectInfo");
				// The spawned effect gets param1 and param2 joined by a comma.
				effectInfo.SetParams(RuntimeServices.op_Addition(RuntimeServices.op_Addition((object)this.param.param1, ","), (object)this.param.param2));
				effect.parent = Singleton<Manager>.Instance.gameRoot;
				effect.localScale = Vector3.one;
				effectInfo.SetTarget(this.target);
				effectInfo.wordeffect = false;
				// Clearing the shared name makes the next FX_PARENT run do nothing until a new
				// name is set.
				SkillEffectDescriptor.effect = string.Empty;
				break;
			}
			case SKILL_EFFECT_TYPES.ADDITIONAL_BONUS:
			{
				int i = 0;
				while (i < this.hiragana_lines[(int)this.param.param1].Length)
				{
					// For each value in the chosen group, statistics is indexed by the value minus
					// HIRAGANA_START, and each GridContent listed there is visited.
					IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(Singleton<HudManager>.Instance.grid.statistics[this.hiragana_lines[(int)this.param.param1][i] - Hiragana.HIRAGANA_START]);
					while (enumerator.MoveNext())
					{
						object current = enumerator.Current;
						GridContent gridContent = (GridContent)RuntimeServices.Coerce(current, typeof(GridContent));
						// Each visited entry gets one bonus, with a color from
						// Stage.PickupBonusColorOnly, keeping its stack and item.
						Singleton<HudManager>.Instance.grid.AddSingleBonus(RuntimeServices.UnboxInt32(Stage.PickupBonusColorOnly()), gridContent.stack, gridContent.item);
						UnityRuntimeServices.Update(enumerator, gridContent);
					}
					i++;
				}
				break;
			}
			}
		}
	}
