/// <summary>
/// Callback ids for HUD menus. Values run 0 to 97 (60 to 63, 72, 73, 79 to 81, 92, 94 and 95 unused), so
/// a new id takes 98; a name set to another member shares its value.
/// </summary>
[System.Serializable]
public enum HUD_CALLBACK
{
	NONE	= 0,
	CAUTION	= 1,
	NAME_INPUT	= 2,
	NOTIFICATION_LIST	= 3,
	SELECT_AREA	= 4,
	SELECT_STAGE	= 5,
	SELECT_QUEST	= 6,
	MIRROR_DB	= 7,
	SELECT_SET	= 8,
	RELOAD_DB	= 9,
	LOAD_QUESTS	= 10,
	STORY	= 11,
	SERIAL	= 12,
	SERIAL_USED	= 13,
	INVITE_INPUT	= 14,
	FRIENDS_SEND_AP	= 15,
	SHOP	= 16,
	EXCHANGE	= 17,
	EQUIP	= 18,
	EQUIP_UPDATE	= 19,
	/// <summary>
	/// MIRROR_DB_FIRST_TIME and MIRROR_DB_RECOVER are separate ids from MIRROR_DB and take their
	/// own numbers.
	/// </summary>
	MIRROR_DB_FIRST_TIME	= 20,
	DETAIL_UNIT	= 21,
	N_GAMEOVER	= 22,
	GASHAPON	= 23,
	N_GASHA_GO	= 24,
	GASHAPON_GO	= 25,
	N_GASHA_EXCHANGE	= 26,
	N_GASHA_BUYB	= 27,
	SHOP_BUYBALL_OK	= 28,
	SHOP_EXCHANGE_OK	= 29,
	N_FRIEND_CLEAR_CHALLENGE	= 30,
	N_QUEST_HISCORE	= 31,
	N_QUEST_AP_SHORT	= 32,
	N_QUEST_ASKED_AP	= 33,
	N_QUEST_RECOVERED_AP	= 34,
	CHECK_OVERLIMIT	= 35,
	LIBRARY	= 36,
	STORY_MENU	= 37,
	N_LOGIN_BOUNUS	= 38,
	CONTINUE	= 39,
	FRIEND_MISSION	= 40,
	N_HELP_MAIN	= 41,
	N_HELP_SUB	= 42,
	FRIEND_GET_LIST	= 43,
	FRIEND_GET_REQUEST	= 44,
	FRIEND_ID_SEARCH	= 45,
	SET_SELECT	= 46,
	N_FRIEND_APPROV	= 47,
	N_FRIEND_DISSOLVE	= 48,
	N_FRIEND_REJECT	= 49,
	N_FRIEND_PREFER	= 50,
	N_E_WORDLIST	= 51,
	N_Q_WORDLIST	= 52,
	N_Q_FRIEND_PREFER	= 53,
	/// <summary>
	/// Entries from here on are newer ids added after the earlier N_ prefixed callbacks; their
	/// numbers must stay fixed.
	/// </summary>
	END_QUEST	= 54,
	MIRROR_DB_RECOVER	= 55,
	PICKUP_FRIEND	= 56,
	REBOOT	= 57,
	LOAD_EVENT	= 58,
	LOAD_SET	= 59,
	CHANGED_EQUIP	= 64,
	COMMAND_IDLE	= 65,
	CONNECTION	= 66,
	CONTINUE_QUEST	= 67,
	EQUIP_MENU	= 68,
	EVENT_STAGE	= 69,
	EVOLUTION_Q	= 70,
	FRIEND_REQUEST	= 71,
	GO_ADVENTURE	= MENU1,	// GO_QUEST: the quest list's area map (73 unused)
	GO_GASHAPON	= 74,
	GO_HOME	= 75,
	INITIALIZE	= 76,
	LACK_DATA	= 77,
	LACK_DATA_PICKUP	= 78,
	LOGIN_BONUS_END	= FRIEND_REQUEST,	// LoginBonus closed: FRIEND_REQUEST shows the next bonus, or the day's mission
	MAIN_MAP_ON_FIRST_VISIT_PLAY_PACK	= INITIALIZE,	// an account taken over: app/init again, as that player (81 unused)
	MENU	= 82,
	MENU1	= 83,
	MENU2	= 84,
	MISSION	= 85,
	MONEY_EXCHANGE	= 86,
	NAME	= 87,
	PLAYER_REGISTER	= 88,
	QUEST1	= 89,
	QUEST4	= 90,
	RESTART	= 91,
	RETURN_TO_GAME	= SYNCHRONIZE_SCENE,	// a battle a killed app left: the db, then the battle again
	SEND_FRIENDS	= 93,
	SYNCHRONIZE	= 96,
	SYNCHRONIZE_SCENE	= 97,
	EVENT_VERIFY	= LOAD_QUESTS,	// TutorialManager sets (HUD_CALLBACK)10 to load the stage's quests
	GO_MAP	= MENU,	// MENU handles the closeAllMenu that ALL_HIDE_MAP sets
	OVERLIMIT	= MENU2,	// the next post-reward check
	AUTO_CONTINUE	= CONTINUE_QUEST,
	GotoGachapon	= EVENT_STAGE,	// EventListMenu sets stageInfo, which EVENT_STAGE reads
	SHOW_DIALOG	= STORY,	// the daily event's opening story, as EVENT_STAGE does
	ON_QUEST_RELATED_STORY_END	= EVENT_VERIFY,
	PICK_MAP_STAGE	= EVENT_VERIFY,	// after a stage's opening story
	BACK_RECRUIT	= MENU,	// back from a story played from the menu: the main map
	BACK_FORMATION	= MENU1,	// the sub map
	BACK_STORE	= QUEST1,	// the quest list
	BACK_MISSION	= QUEST4,	// the set selection
	START	= BACK_RECRUIT,	// back from the prologue played from the menu
	SETTING	= BACK_FORMATION,
	LOG	= BACK_STORE,
	GALLERY	= BACK_MISSION,
	VIEW_LIST	= EQUIP_MENU,	// the units synchronized, the equip menu opens
}
