/// <summary>
/// NARRATOR_1 at 0 and NARRATOR_2 at 10 sit among the SERIF members, whose ranges include SERIF_5
/// at 6 to 8 and SERIF_11 at 16 to 17; END is 21.
/// </summary>
[System.Serializable]
public enum STORY_1_2_3_B
{
	NARRATOR_1	= 0,
	SERIF_1	= 1,
	SERIF_2	= 2,
	SERIF_3	= 3,
	SERIF_3_MAX	= 4,
	SERIF_4	= 5,
	SERIF_5	= 6,
	SERIF_5_MAX	= 8,
	SERIF_6	= 9,
	NARRATOR_2	= 10,
	SERIF_7	= 11,
	SERIF_8	= 12,
	SERIF_9	= 13,
	SERIF_9_MAX	= 14,
	SERIF_10	= 15,
	SERIF_11	= 16,
	SERIF_11_MAX	= 17,
	SERIF_12	= 18,
	SERIF_13	= 19,
	SERIF_14	= 20,
	END	= 21,
}
