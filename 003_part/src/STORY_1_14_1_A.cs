/// <summary>
/// SERIF_1 takes 0 to 2 and SERIF_2 takes 3 to 9; END is 10.
/// </summary>
[System.Serializable]
public enum STORY_1_14_1_A
{
	SERIF_1	= 0,
	SERIF_1_MAX	= 2,
	SERIF_2	= 3,
	SERIF_2_MAX	= 9,
	END	= 10,
}
