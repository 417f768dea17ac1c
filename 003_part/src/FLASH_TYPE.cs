/// <summary>
/// Values are explicit, so inserting a member will not shift the saved numbers.
/// </summary>
[System.Serializable]
public enum FLASH_TYPE
{
	DAMAGE	= 0,
	SELECT_STAGE	= 1,
	READY	= 2,
	GAMEOVER	= 3,
	STAGECLEAR	= 4,
	STORY	= 5,
	STORY_FADE	= 6,
	STORY_END	= 7,
	GACHA	= 8,
	SUMMON	= 9,
	GACHA_RESULT	= 10,
	PROLOGUE	= 11,
}
