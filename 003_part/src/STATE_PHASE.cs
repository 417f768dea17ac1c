/// <summary>
/// Three phases of a state, in order ENTER, LOOP and EXIT. Each state machine names its own three:
/// Manager ENTER, INIT, WAIT; HudManager EXIT, ENTRY, UPDATE; EnemyController CHANGE, STAND, RUN;
/// spiritController RELEASE, IDLE, PERSIST.
/// </summary>
[System.Serializable]
public enum STATE_PHASE
{
	ENTER	= 0,
	LOOP	= 1,
	EXIT	= 2,
	CHANGE	= 3,
	ENTRY	= 4,
	IDLE	= 5,
	INIT	= 6,
	PERSIST	= 7,
	RELEASE	= 8,
	RUN	= 9,
	STAND	= 10,
	UPDATE	= 11,
	WAIT	= 12,
}
