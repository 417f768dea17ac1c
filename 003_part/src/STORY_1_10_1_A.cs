/// <summary>
/// SERIF_1 takes 0 to 8 and SERIF_2 takes 9 to 10; SERIF_3 is 11, SERIF_4 is 12 and END is 13.
/// </summary>
[System.Serializable]
public enum STORY_1_10_1_A
{
	SERIF_1	= 0,
	SERIF_1_MAX	= 8,
	SERIF_2	= 9,
	SERIF_2_MAX	= 10,
	SERIF_3	= 11,
	SERIF_4	= 12,
	END	= 13,
}
