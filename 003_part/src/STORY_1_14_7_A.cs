/// <summary>
/// SERIF_1 is 0 and SERIF_1_MAX is 7, leaving 1 to 6 unnamed; END is 8.
/// </summary>
[System.Serializable]
public enum STORY_1_14_7_A
{
	SERIF_1	= 0,
	SERIF_1_MAX	= 7,
	END	= 8,
}
