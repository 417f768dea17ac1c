/// <summary>
/// Four operators numbered 0 to 3; OR, at 0, is the enum's default value.
/// </summary>
[System.Serializable]
public enum SKILL_CONDITION_OPERATORS
{
	OR	= 0,
	AND	= 1,
	FORK	= 2,
	XOR	= 3,
}
