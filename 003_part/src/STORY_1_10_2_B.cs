/// <summary>
/// SERIF_1 takes 0 to 7, as in STORY_1_10_2_A, then SERIF_2 takes 8 to 10; END is 11.
/// </summary>
[System.Serializable]
public enum STORY_1_10_2_B
{
	SERIF_1	= 0,
	SERIF_1_MAX	= 7,
	SERIF_2	= 8,
	SERIF_2_MAX	= 10,
	END	= 11,
}
