/// <summary>
/// SERIF_1 is 0 and SERIF_1_MAX is 10, leaving 1 to 9 unnamed; END is 11.
/// </summary>
[System.Serializable]
public enum STORY_1_14_9_A
{
	SERIF_1	= 0,
	SERIF_1_MAX	= 10,
	END	= 11,
}
