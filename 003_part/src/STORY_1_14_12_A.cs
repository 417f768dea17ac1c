/// <summary>
/// SERIF_1 is 0 and SERIF_1_MAX is 12, leaving 1 to 11 unnamed; END is 13.
/// </summary>
[System.Serializable]
public enum STORY_1_14_12_A
{
	SERIF_1	= 0,
	SERIF_1_MAX	= 12,
	END	= 13,
}
