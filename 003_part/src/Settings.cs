/*
 * Keeps game-balance values in static fields so they stay in memory between the menu and the game,
 * and provides the formulas built on them. Init copies a loaded SettingsData over the defaults,
 * turning the four colour chances into running thresholds and the AP recovery time from minutes
 * into seconds. The static helpers turn those values, plus live state in Parameters and Stage,
 * into damage multipliers, scores and random picks.
 */
using UnityEngine;

[System.Serializable]
public class Settings
{
	// stockée ici pour rester en mémoire entre le menu et le jeu
    [System.NonSerialized]
	public static bool hideInviteAndSerial = false;

	// Id des items affichés
    [System.NonSerialized]
	public static QUEST_ITEM_TYPE[] itemSlot = null;

    [System.NonSerialized]
	public static float playerHp = 500;
    [System.NonSerialized]
	public static float playerBaseAttack = 50;
    [System.NonSerialized]
	public static float playerBaseDefense = 50;

    [System.NonSerialized]
	public static float summonModifier = 1;

    [System.NonSerialized]
	public static float feverTime = 15;
    [System.NonSerialized]
	public static float feverModifier = 2;
    [System.NonSerialized]
	public static float feverMoneyModifier = 1.5f;

    [System.NonSerialized]
	public static float bonusSummon = 20;
    [System.NonSerialized]
	public static float bonusSummonTurn = 10;

    [System.NonSerialized]
	public static int hintProbability = 20;

    [System.NonSerialized]
	public static float comboDuration = 5;

    [System.NonSerialized]
	public static float defaultProbaRed = 5;
    [System.NonSerialized]
	public static float defaultProbaYellow = 2;
    [System.NonSerialized]
	public static float defaultProbaPurple = 5;
    [System.NonSerialized]
	public static float defaultProbaGreen = 5;

    [System.NonSerialized]
	public static float apRecoveryTime = 300;
    [System.NonSerialized]
	public static int continueCost = 5;

    [System.NonSerialized]
	public static int patternStride = 10;
    [System.NonSerialized]
	public static int specialWordProbability = 20;

    [System.NonSerialized]
	public static int sHintProbability = 30;

    [System.NonSerialized]
	public static int availableChapter = 1;

    /// <summary>
    /// Rows are indexed by the WEAPON_TYPE value and columns by the ENEMY_GENRE value;
    /// genreModifier only looks at the sign of each cell.
    /// </summary>
    [System.NonSerialized]
	public static int[][] genreModifierMatrix = new int[][]{
		new int[] { 1, 0, 0,-1, 0},
		new int[] { 0, 1,-1, 0, 0},
		new int[] {-1, 0, 0, 0, 1},
		new int[] { 0,-1, 1, 0, 0},
		new int[] { 0, 0, 0, 1,-1}
	};

    /// <summary>
    /// Weights out of 100 that pickItem walks in order; the index it returns is the slot named
    /// here.
    /// </summary>
    [System.NonSerialized]
	 public static int[] itemProbability = new int[]{40, 20, 15, 25}; // Stars, Cristal, Item, none

	 public static void Init(SettingsData sd)
	{
		playerHp = sd.playerHp;
		playerBaseAttack = sd.playerBaseAttack;
		playerBaseDefense = sd.playerBaseDefense;

		summonModifier = sd.summonModifier;

		feverTime = sd.feverTime;
		feverModifier = sd.feverModifier;

		bonusSummon = sd.bonusSummon;
		bonusSummonTurn = sd.bonusSummonTurn;

		hintProbability = sd.hintProbability;

		comboDuration = sd.comboDuration;

		defaultProbaRed = sd.defaultProbaRed;
		// Running sums: inputs 5, 2, 5, 5 give thresholds 5, 7, 12 and 17, which Stage.PickupBonus
		// compares against a roll of 0 to 99.
		defaultProbaYellow = defaultProbaRed + sd.defaultProbaYellow;
		defaultProbaPurple = defaultProbaYellow + sd.defaultProbaPurple;
		defaultProbaGreen = defaultProbaPurple + sd.defaultProbaGreen;

		// Minutes become seconds, so an input of 5 gives the default 300.
		apRecoveryTime = sd.apRecoveryTime * 60f;
		continueCost = sd.continueCost;

		patternStride = sd.patternStride;
		specialWordProbability = sd.specialWordProbability;
		
		sHintProbability = sd.sHintProbability;
		
		availableChapter = sd.availableChapter;
		
		hideInviteAndSerial = sd.hideInviteAndSerial;
		
		itemSlot = sd.itemSlot;
	}

    /// <summary>
    /// Counts 1 and 2 give 0.8, and counts 3 to 9 go from 2 to 14 in steps of 2. Any other count,
    /// including 0, negatives and 10 or more, falls to the default of 16.
    /// </summary>
    public static float charModifier(int count)
    {
		float res = 1f;
		switch(count){
		case 1:
		case 2:
			res = 0.8f;
			break;

		case 3:
			res = 2f;
			break;

		case 4:
			res = 4f;
			break;

		case 5:
			res = 6f;
			break;

		case 6:
			res = 8f;
			break;

		case 7:
			res = 10f;
			break;

		case 8:
			res = 12f;
			break;

		case 9:
			res = 14f;
			break;

		default:
			res = 16f;
			break;
		}
        return res;
    }

	public static float charScore(int count)
	{
		// With no enemies, count 4 gives floor(3^2.5) = 15, times 10 = 150; count 1 gives 0.
		return Mathf.Floor(Mathf.Floor(Mathf.Pow(count - 1, 2.5f)) * 10 * enemyCountModifier());
	}
	
	public static float charHealModifier(int count)
	{
		// The multiplier rises by 0.5 per item: count 2 gives 0.75 and count 3 gives 1.25.
		return 1 + (count - 2.5f) / 2f;
	}

	public static float attributeModifier(ATTRIBUTE_TYPE attribute1, ATTRIBUTE_TYPE attribute2)
	{
		// Each step of the comparison result moves the multiplier by 0.3, so a result of 1 gives
		// 1.3.
		return 1f + Utils.CompareAttribute(attribute1, attribute2) * 0.3f;
	}

	public static float genreModifier(WEAPON_TYPE w, ENEMY_GENRE e)
	{
		return genreModifierMatrix[(int)w][(int)e] > 0 ? 1.3f : genreModifierMatrix[(int)w][(int)e] < 0 ? 0.7f : 1f;
	}

	public static float enemyCountModifier()
	{
		// With 10 enemies the multiplier is 1.5.
		return 1 + Parameters.enemyCount / 20f;
	}

	public static float timeBonus()
	{
		// Only whole seconds left on Stage.timer count, at 10 points each.
		return Mathf.Floor(Stage.timer) * 10;
	}
	
	public static float summonScore()
	{
		return Mathf.Floor(20 * enemyCountModifier());
	}

	public static int pickItem()
	{
		// With weights 40, 20, 15 and 25, rolls 0 to 39 give 0, 40 to 59 give 1, 60 to 74 give 2
		// and 75 to 99 give 3.
		int pick = Random.Range(0, 100);

		int total = 0;
		int i = 0;
		foreach (int part in itemProbability)
		{
			total += part;
			
			if (pick < total) 
				return i;
			
			i ++;
		}
		
		// This is reached only when the weights add up to less than the roll.
		return 0;
	}

	public static int getTreasureColor(int id)
	{
		int color;
		switch(id){
		case 1:
		case 2:
		case 7:
			color = 1;
			break;
		case 3:
		case 4:
		case 5:
		case 8:
			color = 2;
			break;
		case 6:
		case 9:
			color = 3;
			break;
		case 10:
			// Id 10 gives colour 3 80% of the time and colour 2 otherwise; unlisted ids give 0.
			if(Random.Range(0,100)<80) color = 3;
			else color = 2;
			break;
		default:
			color=0;
			break;
		}
		return color;
	}
}
