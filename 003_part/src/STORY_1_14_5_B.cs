/// <summary>
/// SERIF_1 is 0 and SERIF_1_MAX is 5, leaving 1 to 4 unnamed; END is 6.
/// </summary>
[System.Serializable]
public enum STORY_1_14_5_B
{
	SERIF_1	= 0,
	SERIF_1_MAX	= 5,
	END	= 6,
}
