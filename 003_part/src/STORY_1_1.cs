/// <summary>
/// NARRATOR_1 takes 0 to 1 and SERIF_1 takes 2 to 25; END is 26.
/// </summary>
[System.Serializable]
public enum STORY_1_1
{
	NARRATOR_1	= 0,
	NARRATOR_1_MAX	= 1,
	SERIF_1	= 2,
	SERIF_1_MAX	= 25,
	END	= 26,
}
