/// <summary>
/// SERIF_1 is 0 and SERIF_1_MAX is 14, leaving 1 to 13 unnamed; END is 15.
/// </summary>
[System.Serializable]
public enum STORY_1_14_10_A
{
	SERIF_1	= 0,
	SERIF_1_MAX	= 14,
	END	= 15,
}
