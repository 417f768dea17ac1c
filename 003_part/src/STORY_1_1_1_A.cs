/// <summary>
/// Mixes single members such as SERIF_5 at 8 with ranges such as SERIF_4, which runs from 5 to
/// SERIF_4_MAX at 7; END is 20.
/// </summary>
[System.Serializable]
public enum STORY_1_1_1_A
{
	NARRATOR_1	= 0,
	NARRATOR_1_MAX	= 1,
	SERIF_1	= 2,
	SERIF_2	= 3,
	SERIF_3	= 4,
	SERIF_4	= 5,
	SERIF_4_MAX	= 7,
	SERIF_5	= 8,
	SERIF_6	= 9,
	SERIF_7	= 10,
	SERIF_8	= 11,
	SERIF_8_MAX	= 13,
	SERIF_9	= 14,
	SERIF_10	= 15,
	SERIF_10_MAX	= 16,
	SERIF_11	= 17,
	SERIF_12	= 18,
	SERIF_12_MAX	= 19,
	END	= 20,
}
