/// <summary>
/// Twelve kinds numbered 0 to 11; the four BONUS_ members take 1 to 4 and NONE takes 0.
/// </summary>
[System.Serializable]
public enum ORB_TYPE
{
	NONE	= 0,
	BONUS_FIRE	= 1,
	BONUS_WATER	= 2,
	BONUS_THUNDER	= 3,
	BONUS_TREE	= 4,
	SINGLE_ITEM	= 5,
	ITEM_SUMMON	= 6,
	ITEM_HP	= 7,
	ITEM_CHAIN	= 8,
	ENEMY_HP	= 9,
	UNIT_DROP	= 10,
	PLAYER_HP	= 11,
}
