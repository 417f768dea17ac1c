/// <summary>
/// Three ranges run back to back, 0 to 3, 4 to 13 and 14 to 18; END is 19.
/// </summary>
[System.Serializable]
public enum STORY_1_14_4_A
{
	SERIF_1	= 0,
	SERIF_1_MAX	= 3,
	SERIF_2	= 4,
	SERIF_2_MAX	= 13,
	SERIF_3	= 14,
	SERIF_3_MAX	= 18,
	END	= 19,
}
