/// <summary>
/// SERIF_1 takes 0 to 3 and NARRATOR_1 is the single value 4; END is 5.
/// </summary>
[System.Serializable]
public enum STORY_1_14_10_B
{
	SERIF_1	= 0,
	SERIF_1_MAX	= 3,
	NARRATOR_1	= 4,
	END	= 5,
}
