/// <summary>
/// NONE is 0, meaning no condition. The SUMMON variants take 9 to 11.
/// </summary>
[System.Serializable]
public enum SKILL_CONDITION_TYPES
{
	NONE	= 0,
	START_CHAR	= 1,
	CHAR_COUNT	= 2,
	COMBO_COUNT	= 3,
	HP	= 4,
	PROBABILITY	= 5,
	SAME_CHAR_COUNT	= 6,
	ENEMY_ATTRIBUTE	= 7,
	BOSS	= 8,
	SUMMON	= 9,
	SUMMON_FRIEND	= 10,
	SUMMON_BOTH	= 11,
	SPIRIT_ATTRIBUTE	= 12,
	FRIEND_ATTRIBUTE	= 13,
}
