/// <summary>
/// Numbers its steps from 0; SERIF_2 is 2 and SERIF_2_MAX is 10, leaving 3 to 9 unnamed, and END is
/// 15.
/// </summary>
[System.Serializable]
public enum EVENT_3_1
{
	NARRATOR_1	= 0,
	SERIF_1	= 1,
	SERIF_2	= 2,
	SERIF_2_MAX	= 10,
	SERIF_3	= 11,
	SERIF_3_MAX	= 12,
	SERIF_4	= 13,
	SERIF_4_MAX	= 14,
	END	= 15,
}
