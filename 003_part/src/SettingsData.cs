/*
 * Holds tunable gameplay values as a serializable ScriptableObject asset, such as player stats,
 * fever timing and modifiers, colour probabilities and item slots; the code here only declares the
 * fields and reads none of them.
 */
using UnityEngine;

[System.Serializable]
public class SettingsData : ScriptableObject {
	public float playerHp;
	public float playerBaseAttack, playerBaseDefense;
	public float summonModifier;
	public float feverTime, feverModifier, feverMoneyModifier;
	
	public float bonusSummon, bonusSummonTurn;
	public int hintProbability;
	public float comboDuration;
	public float defaultProbaRed, defaultProbaYellow, defaultProbaPurple, defaultProbaGreen;
	public float apRecoveryTime;
	public int continueCost;
	public int patternStride;
	public int specialWordProbability, sHintProbability;
	public int availableChapter;
	public bool hideInviteAndSerial;
	public QUEST_ITEM_TYPE[] itemSlot;
}
