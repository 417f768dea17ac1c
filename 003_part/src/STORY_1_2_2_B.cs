/// <summary>
/// SERIF_3 takes 2 to 5, then SERIF_4 is 6 and NARRATOR_1 is 7; END is 8.
/// </summary>
[System.Serializable]
public enum STORY_1_2_2_B
{
	SERIF_1	= 0,
	SERIF_2	= 1,
	SERIF_3	= 2,
	SERIF_3_MAX	= 5,
	SERIF_4	= 6,
	NARRATOR_1	= 7,
	END	= 8,
}
