/// <summary>
/// Game loop states. Explicit values keep serialized fields stable if members are reordered.
/// </summary>
[System.Serializable]
public enum GAME_STATE
{
	PAUSED	= 0,
	IDLE	= 1,
	INTRO	= 2,
	WAIT	= 3,
	ATTACK	= 4,
	DAMAGE	= 5,
	DEATH	= 6,
	WALK	= 7,
	NEXT_ENEMY	= 8,
	STORY	= 9,
	ANIMATION	= 10,
}
