/// <summary>
/// NARRATOR_1, the single value 9, sits between SERIF_3 at 4 to 8 and SERIF_4 at 10 to 11; END is
/// 16.
/// </summary>
[System.Serializable]
public enum STORY_1_4_1_A
{
	SERIF_1	= 0,
	SERIF_1_MAX	= 2,
	SERIF_2	= 3,
	SERIF_3	= 4,
	SERIF_3_MAX	= 8,
	NARRATOR_1	= 9,
	SERIF_4	= 10,
	SERIF_4_MAX	= 11,
	SERIF_5	= 12,
	SERIF_5_MAX	= 13,
	SERIF_6	= 14,
	SERIF_6_MAX	= 15,
	END	= 16,
}
