/// <summary>
/// Only two members: SERIF_1 is 0 with no _MAX, and END follows at 1.
/// </summary>
[System.Serializable]
public enum STORY_1_13_4_A
{
	SERIF_1	= 0,
	END	= 1,
}
