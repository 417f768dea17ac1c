/// <summary>
/// NONE is 0, so a zero value means no HUD state is set.
/// </summary>
[System.Serializable]
public enum HUD_STATE
{
	NONE	= 0,
	LOADING	= 1,
	CONNECTING	= 2,
	IDLE	= 3,
	MENU	= 4,
	READY	= 5,
	GO	= 6,
	MAIN	= 7,
	GAMEOVER	= 8,
	STAGECLEAR	= 9,
	OPEN_CURTAIN	= 10,
	CLOSE_CURTAIN	= 11,
	STORY	= 12,
	ANIMATION	= 13,
}
