/// <summary>
/// SERIF_1 is 0 and SERIF_1_MAX is 7, leaving 1 to 5 unnamed; END is 7.
/// </summary>
[System.Serializable]
public enum STORY_1_1_3_B
{
	SERIF_1	= 0,
	SERIF_1_MAX	= 6,
	END	= 7,
}
