/// <summary>
/// Three ranges run back to back, 0 to 7, 8 to 18 and 19 to 22; END is 23.
/// </summary>
[System.Serializable]
public enum STORY_1_14_11_B
{
	SERIF_1	= 0,
	SERIF_1_MAX	= 7,
	SERIF_2	= 8,
	SERIF_2_MAX	= 18,
	SERIF_3	= 19,
	SERIF_3_MAX	= 22,
	END	= 23,
}
