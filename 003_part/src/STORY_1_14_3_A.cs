/// <summary>
/// SERIF_1 is 0 and SERIF_1_MAX is 16, leaving 1 to 15 unnamed; END is 17.
/// </summary>
[System.Serializable]
public enum STORY_1_14_3_A
{
	SERIF_1	= 0,
	SERIF_1_MAX	= 16,
	END	= 17,
}
