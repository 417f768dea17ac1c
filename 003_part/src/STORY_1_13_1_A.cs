/// <summary>
/// SERIF_1 is 0 and SERIF_1_MAX is 3, leaving 1 and 2 unnamed; END is 4.
/// </summary>
[System.Serializable]
public enum STORY_1_13_1_A
{
	SERIF_1	= 0,
	SERIF_1_MAX	= 3,
	END	= 4,
}
