/// <summary>
/// SERIF_1 through SERIF_8 take 0 to 7, SERIF_9 takes 8 to 10 and SERIF_10 is 11; END is 12.
/// </summary>
[System.Serializable]
public enum STORY_1_2_3_A
{
	SERIF_1	= 0,
	SERIF_2	= 1,
	SERIF_3	= 2,
	SERIF_4	= 3,
	SERIF_5	= 4,
	SERIF_6	= 5,
	SERIF_7	= 6,
	SERIF_8	= 7,
	SERIF_9	= 8,
	SERIF_9_MAX	= 10,
	SERIF_10	= 11,
	END	= 12,
}
