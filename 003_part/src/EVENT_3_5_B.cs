/// <summary>
/// Ends like EVENT_3_5_A, with SERIF_3 at 5 to 11 and END at 12, but SERIF_1 takes 0 to 1 and
/// SERIF_2 takes 2 to 4.
/// </summary>
[System.Serializable]
public enum EVENT_3_5_B
{
	SERIF_1	= 0,
	SERIF_1_MAX	= 1,
	SERIF_2	= 2,
	SERIF_2_MAX	= 4,
	SERIF_3	= 5,
	SERIF_3_MAX	= 11,
	END	= 12,
}
