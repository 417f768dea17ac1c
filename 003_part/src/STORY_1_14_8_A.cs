/// <summary>
/// Three ranges run back to back, 0 to 5, 6 to 7 and 8 to 14; END is 15.
/// </summary>
[System.Serializable]
public enum STORY_1_14_8_A
{
	SERIF_1	= 0,
	SERIF_1_MAX	= 5,
	SERIF_2	= 6,
	SERIF_2_MAX	= 7,
	SERIF_3	= 8,
	SERIF_3_MAX	= 14,
	END	= 15,
}
