/// <summary>
/// SERIF_1 is the single value 0 and SERIF_2 takes 1 to 3; END is 4.
/// </summary>
[System.Serializable]
public enum STORY_1_1_2_A
{
	SERIF_1	= 0,
	SERIF_2	= 1,
	SERIF_2_MAX	= 3,
	END	= 4,
}
