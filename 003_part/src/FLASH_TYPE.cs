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
	BLINK_2	= 12,
	FADE_IN	= 13,
	FADE_OUT	= 14,
	FLOAT	= 15,
	INSTANT	= 16,
	NORMAL	= 17,
	PERMANENT	= 18,
	STAY	= 0,	// only OR-ed onto END_FADE and FADE_IN; adds nothing to the action
	TO_COLOR	= SELECT_STAGE,	// OnFlashAction case 1: the title tap
	START_QUEST	= READY,	// case 2: QUEST_START
	SWIPE_FADE	= READY,	// StoryManager queued the quest id
	TO_TITLE	= GAMEOVER,	// cases 3 and 4: back to the menu
	MOVE_MENU	= STAGECLEAR,
	NEXT	= STORY,	// case 5: load the story named in StoryManager.storyName
	TAP_DEFAULT	= STORY,
	TO_OPAQUE	= STORY,
	FLASH_TO_NONE_AND_WAIT_TO_FINISH	= STORY,
	UP_FADE	= STORY_END,	// case 7: the focus callback set before it
	CIRCLE_0	= STORY_END,
	GO_TO_DRAW	= GACHA,
	END_FADE	= GACHA_RESULT,	// case 10: the gacha ends
}
