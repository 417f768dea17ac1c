/*
 * Holds the enumerations, one interface and the SE constants shared by the menu, shop, gacha,
 * battle, story and sound code. Most enums number their members from 0 in declaration order, some
 * start at 1 or another base, and several give a second name to an existing value. SOUND_EFFECT
 * and SE take their values from SOUND, so inserting or reordering SOUND members changes theirs as
 * well.
 */
using System;

[Serializable]
public enum ACT_FRIENDS_MENU
{
	NONE,
	TAB_FRIENDS,
	TAB_ACCEPT,
	TAB_SEEK,
	FRIEND_SEEK,
	ID_COPY
}

[Serializable]
public enum ACT_GASHAINFO_BTN
{
	GO_BALL_BUY
}

[Serializable]
public enum ACT_GASHAPON_TAB
{
	/// <summary>
	/// Starts at 1, so the four tabs are 1 to 4 and 0 names none of them.
	/// </summary>
	PREMIUM_CHARA = 1,
	PREMIUM_WEAPON,
	PREMIUM_PET,
	PREMIUM_OTHER
}

[Serializable]
public enum ACT_GASHA_BTN
{
	EXPLAIN,
	GOGASHA
}

[Serializable]
public enum ACT_HELPMENU_SUB
{
	/// <summary>
	/// Numbered from 1000, so CLOSE, BACK and TOP are 1000, 1001 and 1002 and never equal an
	/// ACT_HELP_TYPE value.
	/// </summary>
	CLOSE = 1000,
	BACK,
	TOP
}

[Serializable]
public enum ACT_HELP_TYPE
{
	INDEX = 1,
	SUBPAGE
}

/// <summary>
/// A unit's type from the database, numbered as UNIT_TYPE numbers it.
/// </summary>
[Serializable]
public enum ACT_KIND
{
	CHAR = 1,
	WEAPON,
	PARTNER
}

[Serializable]
public enum ACT_LB
{
	NORMAL = 1,
	CAMPAIGN
}

[Serializable]
public enum ACT_LIB_UNIT
{
	NONE,
	CHAR,
	WEAPON,
	PET,
	/// <summary>
	/// SPIRIT is a second name for PET, value 3, so a switch can list only one of the two; CHAR 1,
	/// WEAPON 2 and PET 3 match ACT_KIND, ACT_LUP_UNIT and SELECT_LIST_TYPE.
	/// </summary>
	SPIRIT = PET,
}

/// <summary>
/// The two buttons of a unit row, numbered like ACT_UNIT_DETAIL.
/// </summary>
[Serializable]
public enum ACT_LINK_UNIT
{
	SELECT = 1,
	DETAIL
}

/// <summary>
/// The page a List_lib_unit row is told it sits on through setTypeParent, numbered as
/// PARENT_TYPE_LIST_LIB_UNIT: EquipSetView sends 1, List_unit 2 and LevelupList 5.
/// </summary>
[Serializable]
public enum ACT_LIST_U
{
	SELECT_DECK_BLI = 1,
	SELECT_DECK,
	UNIT_LIST,
	BIRTHDAY_BLI,
	LEVELUP
}

[Serializable]
public enum ACT_LUP_UNIT
{
	NONE,
	CHAR,
	WEAPON,
	PET
}

[Serializable]
public enum ACT_N_AP_SHORT
{
	/// <summary>
	/// As in the other ACT_N_ button enums, blue is 0, red 1 and green 2; ACT_N_ASKED_AP and
	/// ACT_N_RECOVER_AP keep red at 1 though they have no blue member.
	/// </summary>
	BTN_BLUE_GIVEUP,
	BTN_RED_USE,
	BTN_GREEN_BUY
}

[Serializable]
public enum ACT_N_ASKED_AP
{
	BTN_RED_OK = 1
}

[Serializable]
public enum ACT_N_GAMEOVER
{
	BTN_BLUE_GIVEUP,
	BTN_RED_CONTINUE,
	BTN_GREEN_BUY
}

[Serializable]
public enum ACT_N_GASHA_BUYB
{
	BTN_BLUE_NO,
	BTN_RED_YES
}

[Serializable]
public enum ACT_N_GASHA_EX
{
	BTN_BLUE_NO,
	BTN_RED_YES
}

[Serializable]
public enum ACT_N_GASHA_GO
{
	BTN_BLUE_NO,
	BTN_RED_YES
}

[Serializable]
public enum ACT_N_NEED_MONEY
{
	BTN_BLUE,
	BTN_RED
}

[Serializable]
public enum ACT_N_PRESENT
{
	RESULT_OK = 1,
	EXCHANGE_OK
}

[Serializable]
public enum ACT_N_RECOVER_AP
{
	BTN_RED_OK = 1
}

[Serializable]
public enum ACT_OPTION_BAR
{
	BGM,
	SE,
	VOICE
}

[Serializable]
public enum ACT_OPTION_BTN
{
	/// <summary>
	/// ON and OFF alternate, so value / 2 gives the setting, 0 to 2 in declaration order, and value
	/// % 2 is 1 for off: PUSH_FRIEND_OFF is 5, giving 2 and 1.
	/// </summary>
	PUSH_AP_ON,
	PUSH_AP_OFF,
	PUSH_NOTICE_ON,
	PUSH_NOTICE_OFF,
	PUSH_FRIEND_ON,
	PUSH_FRIEND_OFF
}

[Serializable]
public enum ACT_Q_HISCORE
{
	CLOSE = 1
}

[Serializable]
public enum ACT_RIMIND_M
{
	NONE,
	REMAIND,
	INQUIRY,
	TERMSOFSSEVICE,
	CREDIT,
	RIGHT
}

[Serializable]
public enum ACT_UNIT_DETAIL
{
	NONE,
	SELECT_IMG,
	SELECT_DETAIL
}

[Serializable]
public enum ANCHOR_TYPE
{
	CENTER,
	FOOT
}

[Serializable]
public enum ANIMATION_TYPE
{
	TWEEN,
	MECANIM,
	LWF
}

/// <summary>
/// An implementer must provide Init and both PlayAnim overloads; the second also takes a state
/// string.
/// </summary>
public interface AnimatedObject
{
	void Init();

	void PlayAnim(int type);

	void PlayAnim(int type, string state);
}

[Serializable]
public enum BOOL
{
	/// <summary>
	/// ON is 0 and OFF is 1, the reverse of the usual 1 for true.
	/// </summary>
	ON,
	OFF
}

[Serializable]
public enum BUFFER_COMMAND_TYPE
{
	HEAL = 1,
	ATTACK,
	MULTIPLE_ATTACK,
	SPIRIT_ATTACK,
	SUMMON,
	SUMMON_FRIEND,
	ENEMY_POISON,
	ENEMY_ATTACK,
	ENEMY_SPECIAL,
	/// <summary>
	/// UPDATE_TURN jumps to 100, leaving 10 to 99 unused; FRIEND_SUMMON is a second name for
	/// SUMMON_FRIEND, value 6.
	/// </summary>
	UPDATE_TURN = 100,
	FRIEND_SUMMON = SUMMON_FRIEND,
}

[Serializable]
public enum BUTTON_SOUND
{
	NONE,
	SELECTION,
	VALIDATION,
	CANCEL,
	SKIP,
	USE,
	ERASE,
	ATTACK,
	RELOAD,
	PAUSE,
	MENU,
	QUEST,
	START,
	SUMMON,
	/// <summary>
	/// TARGET, the last member, is 14; SOUND_EFFECT.ENEMY_SELECT takes that value, which in SOUND
	/// is HEAL.
	/// </summary>
	TARGET
}

/// <summary>
/// What a character's move ends in; CharaController keeps -1 for none.
/// </summary>
[Serializable]
public enum CHARACTER_ACTION
{
	WALK,
	ATTACK,
	RETURN,
	DELAY,
	RETREAT
}

[Serializable]
public enum CHARASET_LOADING_TYPE
{
	CHARASET_SELECT,
	SCENE_LOADING,
	EQUIP_MENU
}

[Serializable]
public enum CHARSET_ACT
{
	NONE,
	SELECT_CHAR,
	SELECT_WEPON,
	SELECT_PET,
	SELECT_DETAIL_CHAR,
	SELECT_DETAIL_WEPON,
	SELECT_DETAIL_PET
}

[Serializable]
public enum COLORIZE_TYPE
{
	SPRITE,
	FLAT
}

[Serializable]
public enum EFFECT_EVENT_TYPE
{
	SHAKE,
	START_SHAKE,
	HIT,
	PLAY_SOUND
}

[Serializable]
public enum EFFECT_POSITION_TYPE
{
	SPIRIT,
	PLAYER,
	PLAYER_COM,
	ENEMY,
	ENEMY_COM,
	RIGHT_TO_LEFT
}

[Serializable]
public enum ENEMY_GAUGE_TYPE
{
	HP,
	TIME,
	COUNTER
}

[Serializable]
public enum HIDE_CONDITION
{
	ATTACK_UNAVAILABLE,
	BOSS_WAVE
}

[Serializable]
public enum ITEM_TYPE
{
	NONE,
	SUMMON_FULL,
	HP_FULL,
	CHAIN,
	COUNT
}

[Serializable]
public enum LOADING_TYPE
{
	/// <summary>
	/// NONE comes first here, so each name shared with POOLS is one higher than there, where GAME
	/// stands in SCENE's place: LOADING_TYPE.STORY is 5 and POOLS.STORY is 4.
	/// </summary>
	NONE,
	GLOBAL,
	SPLASH,
	MENU,
	SCENE,
	STORY,
	GACHA,
	PROLOGUE
}

[Serializable]
public enum MAP_TYPE
{
	MAIN,
	SUB
}

[Serializable]
public enum MENUPAGE_TYPE
{
	MAIN,
	INHERIT,
	PRESENT,
	CHANGENAME,
	FRIENDSSEARCH,
	FRIENDSHELP,
	FRIENDSRESULT,
	FRIENDS_MENU,
	EQUIP_MENU,
	LIST_UNIT,
	DETAIL_UNIT,
	SHOP_BALL,
	SHOP_MONEY,
	SHOP_ABOUT_TRADING,
	GASHAPON,
	STORY,
	STORY_CHAPTER,
	STORY_EPISODE,
	LIBRARY,
	OPTION,
	SERIAL,
	SERIAL_INPUT,
	INVITE,
	REMIND,
	SHOP,
	EXCHANGE,
	GASHAPON_INFO,
	GASHAPON_GO,
	N_GASHA_EXCHANGE,
	N_GASHA_BUYB,
	N_FRIENDPICKUPMENU,
	HELP,
	LEVELUP_LIST,
	QUSET_SELECT,
	QUEST_PICKUP,
	QUEST_CHARASET,
	HELP_L1,
	HELP_L2,
	EVENT_LIST,
	NOTIFICATIONLIST
}

[Serializable]
public enum MESSAGE_TYPE
{
	HINT_BOX,
	STORY_BOX,
	STORY_TEXT,
	TUTO_BOX,
	BLACKBOARD_BOX,
	PROLOGUE_TEXT,
	BUBBLE_BOX,
	INGAME_BLACKBOARD_BOX
}

[Serializable]
public enum MODAL_TYPE
{
	NONE,
	MENU_PAUSE,
	ERROR_CONNECTION,
	MAINTENANCE,
	SCRIPTED_NOTIFICATION,
	NOTIFICATION_LIST,
	NOTIFICATION_LIST_ALL,
	AGREEMENT,
	AGREEMENT_CONFIRM,
	AGREEMENT_NEEDED,
	CAUTION,
	NAME_INPUT,
	MENU_PAGE,
	NOTIFICATION_INHERIT_CAUTION,
	INHERIT_TRANSFER,
	NOTIFICATION_TRANSFER_ERROR,
	NOTIFICATION_PRESENT_ACCEPTED,
	NOTIFICATION_PRESENT_CONFIRM,
	NOTIFICATION_PRESENT_ERROR,
	NOTIFICATION_CHANGENAME_SUCCESS,
	NOTIFICATION_FRIENDSEARCH_HELP,
	NOTIFICATION_FRIENDSEARCH_RESULT,
	MENU_EQUIP,
	LIST_UNIT,
	OPTION,
	REWARD,
	SERIAL,
	SERIAL_INPUT_RESULT,
	HELP,
	NOTIFICATION_NEED_MONEY,
	GASHAPON_GO,
	N_GASHA_EXCHANGE,
	N_GASHA_BUYB,
	N_GASHA_BUYBALL,
	N_SHOP_BUYBALL,
	N_SHOP_EXCHANGE,
	N_SHOP_GOBUYBALL,
	SHOP_BUYBALL_OK,
	SHOP_EXCHANGE_OK,
	N_FRIEND_CLEAR_CHALLENGE,
	N_QUEST_HISCORE,
	N_FRIEND_SENDAP,
	N_QUEST_AP_SHORT,
	N_QUEST_ASKED_AP,
	N_QUEST_RECOVERED_AP,
	OVERLIMIT,
	LIBRARY,
	N_LOGIN_BOUNUS,
	N_GAMEOVER,
	HANDICAP,
	N_FRIEND_TODAY_CHALLENGE,
	FRIEND_PICKUP,
	N_CONFIRM_APPROV,
	N_CONFIRM_DISSOLVE,
	N_CONFIRM_REJECT,
	N_CONFIRM_PREFER,
	N_COMM_ALERT,
	GAMEOVERMENU,
	N_E_WORDLIST,
	N_Q_WORDLIST,
	N_Q_FRIEND_PREFER_CONFIRM,
	N_Q_FRIEND_PREFER,
	N_Q_F_PREFER_MAX,
	CLOSE_APP,
	EVENT_LIST,
	GENERIC_POPUP,
	HELP_L1,
	HELP_L2,
	N_QUEST_ITEMSET
}

[Serializable]
public enum PARENT_TYPE_LIST_LIB_UNIT
{
	NONE,
	EQUIP,
	EQUIP_LIST,
	LIBRARY,
	JUST_PREVIEW,
	LEVELUP
}

[Serializable]
public enum POOLS
{
	GLOBAL,
	SPLASH,
	MENU,
	GAME,
	STORY,
	GACHA,
	PROLOGUE
}

[Serializable]
public enum POS_TYPE
{
	DETAIL,
	GACHA
}

[Serializable]
public enum PRESENT_TYPE
{
	ITEM,
	MONEY,
	UNIT
}

[Serializable]
public enum PROJECTILE_TARGET
{
	PLAYER,
	ENEMY,
	SCREEN
}

[Serializable]
public enum SELECT_LIST_TYPE
{
	CHAR = 1,
	WEPON,
	PET
}

[Serializable]
public enum SHAKE_DIRECTION
{
	BOTTOM,
	TOP,
	LEFT,
	RIGHT,
	RANDOM
}

[Serializable]
public enum SHOP_BALL_BTN
{
	GO_MONEY_EXGANGE,
	ABOUT_TRADE
}

[Serializable]
public enum SHOP_DISP
{
	/// <summary>
	/// BUYBALL 0 and EXGANGE 1 are the same numbers as Shop.dispState's two tabs.
	/// </summary>
	BUYBALL,
	EXGANGE
}

[Serializable]
public enum SHOP_MONEY_BTN
{
	GO_BALL_BUY,
	ABOUT_TRADE
}

[Serializable]
public enum SOUND
{
	/// <summary>
	/// Members run from NONE 0 to LEVELUP 22; SOUND_EFFECT and SE copy values such as DAMAGE 5,
	/// GACHA_COIN 10, TREASURE_FALL 15, KO 17, AURA 19 and GACHA_GET 21, so a member inserted
	/// before any of them changes those too.
	/// </summary>
	NONE,
	ITEM_CANCEL,
	ITEM_FALL,
	START,
	MISS,
	DAMAGE,
	SUMMON_ON,
	GAMEOVER,
	CLEAR,
	CONFETTI,
	GACHA_COIN,
	GACHA_ROPE,
	GACHA_DOOR,
	GACHA_RESULT,
	HEAL,
	TREASURE_FALL,
	LAND,
	KO,
	TREASURE_GET,
	AURA,
	DASH,
	GACHA_GET,
	LEVELUP
}

/// <summary>
/// The enemy's sounds: indices into soundList as SOUND numbers them, except ENEMY_SELECT, which
/// PlayButton takes from the button sounds.
/// </summary>
[Serializable]
public enum SOUND_EFFECT
{
	ENEMY_DAMAGE = (int)SOUND.DAMAGE,
	ORB_SMALL = (int)SOUND.TREASURE_FALL,
	ENEMY_DEAD = (int)SOUND.KO,
	ENEMY_SPECIAL_SIREN = (int)SOUND.AURA,
	ENEMY_SELECT = (int)BUTTON_SOUND.TARGET
}

/// <summary>
/// The gacha's sounds, indices into soundList as SOUND numbers them. GachaManager passes them
/// straight to PlaySound(int), so they are int constants rather than an enum.
/// </summary>
public static class SE
{
	public const int SYSTEM_GACHA_COIN_SPAWN = (int)SOUND.GACHA_COIN;
	/// <summary>
	/// SPAWN and DROP are both GACHA_COIN, value 10, so both name the same sound.
	/// </summary>
	public const int SYSTEM_GACHA_COIN_DROP = (int)SOUND.GACHA_COIN;
	public const int SYSTEM_GACHA_RETRIEVE_SPIN = (int)SOUND.GACHA_ROPE;
	public const int SYSTEM_GACHA_WIND_END = (int)SOUND.GACHA_DOOR;
	public const int SYSTEM_SUMMON_ROARING = (int)SOUND.GACHA_RESULT;
	public const int SYSTEM_GACHA_GET = (int)SOUND.GACHA_GET;
}

[Serializable]
public enum STATUIS_TYPE
{
	ALREADY,
	NOTYET
}

/// <summary>
/// Slots of the character's EffectIcon; CharaController shows STASIS, the ice, in slot 5.
/// </summary>
[Serializable]
public enum STATUS
{
	ICE = 5
}

[Serializable]
public enum STORY_CALLBACK
{
	NONE,
	AREA,
	STAGE,
	START_QUEST,
	END_QUEST,
	MENU
}

[Serializable]
public enum STORY_COMMAND
{
	/// <summary>
	/// Members count up from 0 in order, each value being a script opcode: BG is 14, EXPR 15 and
	/// SHOW_NEXT 25. The names after SHOW_NEXT add no opcodes, only second names.
	/// </summary>
	PLACE,
	MOVE,
	SHOW,
	HIDE,
	WAIT,
	FADE,
	SAY,
	TEXT,
	JUMP,
	FLIP,
	ZINDEX,
	FLASH,
	MISC,
	TRIGGER,
	BG,
	EXPR,
	THINK,
	YELL,
	NAME,
	BGM,
	VSOUND,
	END,
	PAUSE,
	SHOW_EVENT,
	SHOW_IMAGE,
	SHOW_NEXT,
	SHOW_SIMPLE = TEXT,	// Exec casts the script's opcode byte; a box with no speaker
	MIRROR = FLIP,
	ORDER = ZINDEX,
	ACTION = TRIGGER,	// TutorialManager.Trigger
	BACKGROUND = BG,
	STATE = EXPR,	// Exec keeps the speaker for 15
	RENAME = NAME,
	PLAYBGM = BGM,
	SE = VSOUND,	// the VSound prefab
}

[Serializable]
public enum STORY_MENU_BTN
{
	MAIN_S,
	SUB_S
}
