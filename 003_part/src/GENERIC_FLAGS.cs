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

/// <summary>
/// The header flag bits MainMap shows its gacha buttons by: eventButton by DAILY_GACHA, the EVENT
/// bit, and dailyButton by FREE_GACHA, the DAILY bit.
/// </summary>
[System.Serializable]
public enum GENERIC_FLAG
{
	DAILY_GACHA	= (int)GENERIC_FLAGS.EVENT,
	FREE_GACHA	= (int)GENERIC_FLAGS.DAILY,
}
