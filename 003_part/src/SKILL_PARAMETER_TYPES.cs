/// <summary>
/// NONE is 0. PERCENTAGE and PERCENTAGE_INC have separate ids, 1 and 8.
/// </summary>
[System.Serializable]
public enum SKILL_PARAMETER_TYPES
{
	NONE	= 0,
	PERCENTAGE	= 1,
	RANDOM	= 2,
	CHAR_COUNT	= 3,
	SAME_CHAR_COUNT	= 4,
	STRING	= 5,
	VALUE	= 6,
	COMBO_COUNT	= 7,
	PERCENTAGE_INC	= 8,
	FIXED_VALUE	= 9,
}
