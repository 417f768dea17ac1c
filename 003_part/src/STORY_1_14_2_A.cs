/// <summary>
/// SERIF_1 is 0 and SERIF_1_MAX is 9, leaving 1 to 8 unnamed; END is 10.
/// </summary>
[System.Serializable]
public enum STORY_1_14_2_A
{
	SERIF_1	= 0,
	SERIF_1_MAX	= 9,
	END	= 10,
}
