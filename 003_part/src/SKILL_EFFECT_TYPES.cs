/// <summary>
/// NONE is 0. Effect ids run to 20 with no gaps, so a new effect takes 21.
/// </summary>
[System.Serializable]
public enum SKILL_EFFECT_TYPES
{
	NONE	= 0,
	ATTACK	= 1,
	DEFENSE	= 2,
	IGNORE_STATE	= 3,
	MONEY	= 4,
	HP	= 5,
	TURN	= 6,
	HEAL	= 7,
	HP_MAX	= 8,
	KOTODAMIZE	= 9,
	COMBO_TIME	= 10,
	OVERWRITE_LINE	= 11,
	DAMAGE_MOD	= 12,
	DAMAGE	= 13,
	MONEY_RATE	= 14,
	COLOR_PANEL	= 15,
	RESET_GRID	= 16,
	COMBO	= 17,
	COLOR_PANEL_RATE	= 18,
	FX	= 19,
	COLOR_CONVERT	= 20,
}
