/// <summary>
/// SERIF_1 and SERIF_2 take 0 and 1, SERIF_3 takes 2 to 3 and SERIF_4 is 4; END is 5.
/// </summary>
[System.Serializable]
public enum STORY_1_1_3_A
{
	SERIF_1	= 0,
	SERIF_2	= 1,
	SERIF_3	= 2,
	SERIF_3_MAX	= 3,
	SERIF_4	= 4,
	END	= 5,
}
