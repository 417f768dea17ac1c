/// <summary>
/// SERIF_1 takes 0 to 1 and SERIF_2 takes 2 to 10; END is 11.
/// </summary>
[System.Serializable]
public enum STORY_1_14_6_A
{
	SERIF_1	= 0,
	SERIF_1_MAX	= 1,
	SERIF_2	= 2,
	SERIF_2_MAX	= 10,
	END	= 11,
}
