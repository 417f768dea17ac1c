/// <summary>
/// SERIF_1 is 0 and SERIF_1_MAX is 11, leaving 1 to 10 unnamed; END is 12.
/// </summary>
[System.Serializable]
public enum STORY_1_12_5_A
{
	SERIF_1	= 0,
	SERIF_1_MAX	= 11,
	END	= 12,
}
