/// <summary>
/// SERIF_1 takes 0 to 19 and NARRATOR_1 is the single value 20; END is 21.
/// </summary>
[System.Serializable]
public enum STORY_1_14_12_B
{
	SERIF_1	= 0,
	SERIF_1_MAX	= 19,
	NARRATOR_1	= 20,
	END	= 21,
}
