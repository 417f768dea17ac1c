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
	ATTACK_WAIT	= 14,
	COMBO_INIT	= 15,
	FADEIN	= 16,
	GACHA	= 18,
	HIDE	= 19,
	INGAME	= 20,
	INHERIT	= 21,
	INPUT	= 22,
	OPERATION_IDLE	= 23,
	OPERATION_WAIT	= 24,
	REQUEST_CONNECTION	= 25,
	SHOW	= 26,
	SPLASH	= 27,
	VICTORY	= 29,
	NULL	= NONE,	// no state after the connection, so the focus callback runs
	DONE	= NONE,	// the same for ModalManager's requests, which set a focus callback first
	TO_TOP	= NONE,	// the same after the name is registered: the NAME focus callback goes on
	RESULT_LOSE	= GAMEOVER,
	CLOSEAPP	= GAMEOVER,	// Shop resets the two flags GAMEOVER opens its window with
	ANIME_CLOSE	= VICTORY,	// after STAGE_CLEAR: the clear box and rewards
	AFTER_SPLASH	= SPLASH,
	TEASER	= READY,	// a fresh battle starts with the ready box
	IN_GAME	= GO,	// a resumed battle: Go!, and the manager plays again
	FEVER	= INPUT,	// after a summon: the grid takes words again
}
