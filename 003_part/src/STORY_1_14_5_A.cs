/// <summary>
/// SERIF_1 is 0 and SERIF_1_MAX is 8, leaving 1 to 7 unnamed; END is 9.
/// </summary>
[System.Serializable]
public enum STORY_1_14_5_A
{
	SERIF_1	= 0,
	SERIF_1_MAX	= 8,
	END	= 9,
}
