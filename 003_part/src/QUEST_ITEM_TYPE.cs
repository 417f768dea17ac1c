/// <summary>
/// NONE is 0, so a zero item type means no item.
/// </summary>
[System.Serializable]
public enum QUEST_ITEM_TYPE
{
	NONE	= 0,
	CHAIN	= 1,
	HP_RECOVER	= 2,
	CONTINUE	= 3,
	SUMMON_FULL	= 4,
	COLOR_UP	= 5,
	ATTACK_UP	= 6,
	HP_UP	= 7,
	HEAL_UP	= 8,
	SUMMON_UP	= 9,
	GOLD_BOX_UP	= 10,
	TURN_UP	= 11,
}

/// <summary>
/// NetManager.CheckFlag reads the quest item flags by their QUEST_ITEM_TYPE number.
/// </summary>
[System.Serializable]
public enum FLAGS
{
	INSTANT_SUMMON	= (int)QUEST_ITEM_TYPE.SUMMON_FULL,
}

/// <summary>
/// The quest item flags that change the enemy's side, read through CheckFlag like FLAGS.
/// </summary>
[System.Serializable]
public enum VERSUS_FLAGS
{
	BUFF_SPIRIT_SUMMON	= (int)QUEST_ITEM_TYPE.SUMMON_UP,
	ADD_ATK_TURN	= (int)QUEST_ITEM_TYPE.TURN_UP,
}
