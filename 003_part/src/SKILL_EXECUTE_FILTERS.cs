/// <summary>
/// Eleven filters numbered 0 to 10 with no gaps; NONE, at 0, is the enum's default value.
/// </summary>
[System.Serializable]
public enum SKILL_EXECUTE_FILTERS
{
	NONE	= 0,
	PLAYER_ATTACK	= 1,
	ENEMY_ATTACK	= 2,
	CHARACTER_LOADING	= 3,
	DURING_SUMMON	= 4,
	AFTER_SUMMON	= 5,
	DO_NOT_EXECUTE_ON_HIT	= 6,
	LEVEL	= 7,
	NORMAL_ATTACK	= 8,
	ON_SUMMON	= 9,
	OTHER_BEFORE_DAMAGE	= 10,
}
