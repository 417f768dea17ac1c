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
	MAP1	= 10,
	MAP2	= 11,
	QUEST1	= 13,
	QUEST2	= 14,
	NULL	= NONE,
	MAIN	= MAP1,	// StoryMenu.last_menu, the page PrologueManager and StoryManager go back to
	HERO	= MAP2,
	COMPARISON	= QUEST1,
	BASIC	= QUEST2,
	RECRUIT	= MAP1,
	FORMATION	= MAP2,
	STORE	= QUEST1,
	MISSION	= QUEST2,
}
