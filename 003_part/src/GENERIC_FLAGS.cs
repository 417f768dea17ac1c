/// <summary>
/// Flag indices are explicit; a new flag must take an unused number.
/// </summary>
[System.Serializable]
public enum GENERIC_FLAGS
{
	EVENT	= 0,
	DAILY	= 1,
	VERSION_OLD	= 2,
}
