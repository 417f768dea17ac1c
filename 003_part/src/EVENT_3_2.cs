/// <summary>
/// Numbers its steps from 0; SERIF_2 is 1 and SERIF_2_MAX is 5, leaving 2 to 4 unnamed, and END is
/// 9.
/// </summary>
[System.Serializable]
public enum EVENT_3_2
{
	SERIF_1	= 0,
	SERIF_2	= 1,
	SERIF_2_MAX	= 5,
	SERIF_3	= 6,
	SERIF_3_MAX	= 8,
	END	= 9,
}
