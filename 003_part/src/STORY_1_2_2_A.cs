/// <summary>
/// SERIF_4 through SERIF_12 each hold their own number from 4 to 12, then SERIF_13 takes 13 to 15
/// and SERIF_14 takes 16 to 17; END is 18.
/// </summary>
[System.Serializable]
public enum STORY_1_2_2_A
{
	SERIF_1	= 0,
	SERIF_2	= 1,
	SERIF_3	= 2,
	SERIF_3_MAX	= 3,
	SERIF_4	= 4,
	SERIF_5	= 5,
	SERIF_6	= 6,
	SERIF_7	= 7,
	SERIF_8	= 8,
	SERIF_9	= 9,
	SERIF_10	= 10,
	SERIF_11	= 11,
	SERIF_12	= 12,
	SERIF_13	= 13,
	SERIF_13_MAX	= 15,
	SERIF_14	= 16,
	SERIF_14_MAX	= 17,
	END	= 18,
}
