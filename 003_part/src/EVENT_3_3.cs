/// <summary>
/// Numbers its steps from 0; SERIF_2 is 2 and SERIF_2_MAX is 5, leaving 3 and 4 unnamed, and END is
/// 6.
/// </summary>
[System.Serializable]
public enum EVENT_3_3
{
	SERIF_1	= 0,
	SERIF_1_MAX	= 1,
	SERIF_2	= 2,
	SERIF_2_MAX	= 5,
	END	= 6,
}
