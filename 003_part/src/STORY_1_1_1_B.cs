/// <summary>
/// SERIF_1 takes 0 to 1, SERIF_2 is the single value 2 and SERIF_3 takes 3 to 4; END is 5.
/// </summary>
[System.Serializable]
public enum STORY_1_1_1_B
{
	SERIF_1	= 0,
	SERIF_1_MAX	= 1,
	SERIF_2	= 2,
	SERIF_3	= 3,
	SERIF_3_MAX	= 4,
	END	= 5,
}
