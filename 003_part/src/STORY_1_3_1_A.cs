/// <summary>
/// Every member holds a single value except SERIF_3, which takes 2 to 3; END is 8.
/// </summary>
[System.Serializable]
public enum STORY_1_3_1_A
{
	SERIF_1	= 0,
	SERIF_2	= 1,
	SERIF_3	= 2,
	SERIF_3_MAX	= 3,
	SERIF_4	= 4,
	SERIF_5	= 5,
	SERIF_6	= 6,
	SERIF_7	= 7,
	END	= 8,
}
