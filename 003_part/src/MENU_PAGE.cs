/// <summary>
/// NONE is 0; the page ids match the names of the SELECT_ callbacks in HUD_CALLBACK but have
/// different numbers.
/// </summary>
[System.Serializable]
public enum MENU_PAGE
{
	NONE	= 0,
	SELECT_AREA	= 1,
	SELECT_STAGE	= 2,
	SELECT_QUEST	= 3,
	SELECT_SET	= 4,
	BASIC	= 5,
	COMPARISON	= 6,
	FORMATION	= 7,
	HERO	= 8,
	MAIN	= 9,
	MAP1	= 10,
	MAP2	= 11,
	MISSION	= 12,
	QUEST1	= 13,
	QUEST2	= 14,
	RECRUIT	= 15,
	STORE	= 16,
	NULL	= NONE,
}
