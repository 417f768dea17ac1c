/// <summary>
/// Four SERIF ranges run in order, with NARRATOR_1 at 14 to 15 between the first two; END is 45.
/// </summary>
[System.Serializable]
public enum STORY_1_2_1_A
{
	SERIF_1	= 0,
	SERIF_1_MAX	= 13,
	NARRATOR_1	= 14,
	NARRATOR_1_MAX	= 15,
	SERIF_2	= 16,
	SERIF_2_MAX	= 25,
	SERIF_3	= 26,
	SERIF_3_MAX	= 34,
	SERIF_4	= 35,
	SERIF_4_MAX	= 44,
	END	= 45,
}
