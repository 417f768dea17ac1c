/// <summary>
/// Three phases of a state, in order ENTER, LOOP and EXIT.
/// </summary>
[System.Serializable]
public enum STATE_PHASE
{
	ENTER	= 0,
	LOOP	= 1,
	EXIT	= 2,
}
