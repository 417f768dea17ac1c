/// <summary>
/// SERIF_4 takes 3 to 6, and the other SERIF members hold single values; END is 10.
/// </summary>
[System.Serializable]
public enum STORY_1_3_2_B
{
	SERIF_1	= 0,
	SERIF_2	= 1,
	SERIF_3	= 2,
	SERIF_4	= 3,
	SERIF_4_MAX	= 6,
	SERIF_5	= 7,
	SERIF_6	= 8,
	SERIF_7	= 9,
	END	= 10,
}
