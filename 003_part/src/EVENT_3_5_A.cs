/// <summary>
/// SERIF_3 is 5 and SERIF_3_MAX is 11, leaving 6 to 10 unnamed; END is 12.
/// </summary>
[System.Serializable]
public enum EVENT_3_5_A
{
	SERIF_1	= 0,
	SERIF_2	= 1,
	SERIF_2_MAX	= 4,
	SERIF_3	= 5,
	SERIF_3_MAX	= 11,
	END	= 12,
}
