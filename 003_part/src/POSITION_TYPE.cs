/// <summary>
/// Three kinds numbered 0 to 2, with ABSOLUTE at 0 as the default.
/// </summary>
[System.Serializable]
public enum POSITION_TYPE
{
	ABSOLUTE	= 0,
	RELATIVE	= 1,
	ENEMY	= 2,
}
