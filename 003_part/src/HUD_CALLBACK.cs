/// <summary>
/// Callback ids for HUD menus. Values run 0 to 59 with no gaps; append new ids at the end.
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
}
