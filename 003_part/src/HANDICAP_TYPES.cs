/// <summary>
/// Six kinds numbered 0 to 5 with no gaps; NONE is 0, the enum's default value.
/// </summary>
[System.Serializable]
public enum HANDICAP_TYPES
{
	NONE	= 0,
	STATE	= 1,
	COLOR	= 2,
	ATTRIBUTE	= 3,
	WEAPON	= 4,
	LEVEL	= 5,
}
