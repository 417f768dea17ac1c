/// <summary>
/// Three consecutive values with no _MAX members: SERIF_1 is 0, SERIF_2 is 1 and END is 2.
/// </summary>
[System.Serializable]
public enum STORY_1_1_2_B
{
	SERIF_1	= 0,
	SERIF_2	= 1,
	END	= 2,
}
