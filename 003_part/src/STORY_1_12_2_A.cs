/// <summary>
/// SERIF_1 takes 0 to 3, SERIF_2 is the single value 4 and SERIF_3 takes 5 to 6; END is 7.
/// </summary>
[System.Serializable]
public enum STORY_1_12_2_A
{
	SERIF_1	= 0,
	SERIF_1_MAX	= 3,
	SERIF_2	= 4,
	SERIF_3	= 5,
	SERIF_3_MAX	= 6,
	END	= 7,
}
