/// <summary>
/// SERIF_1 is 0 and SERIF_1_MAX is 4, leaving 1 to 3 unnamed; END is 5.
/// </summary>
[System.Serializable]
public enum STORY_1_13_3_A
{
	SERIF_1	= 0,
	SERIF_1_MAX	= 4,
	END	= 5,
}
