/// <summary>
/// SERIF_1 is 0 and SERIF_1_MAX is 5; SERIF_2 has no _MAX, so it is the single value 6, and END is
/// 7.
/// </summary>
[System.Serializable]
public enum EVENT_3_4
{
	SERIF_1	= 0,
	SERIF_1_MAX	= 5,
	SERIF_2	= 6,
	END	= 7,
}
