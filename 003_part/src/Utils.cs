using UnityEngine;
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;

#pragma warning disable 0109



#pragma warning disable 0219
#pragma warning disable 0162

/**
 * 全体的に使われるモジュール
 */
[System.Serializable]
public class Utils : MonoBehaviour {

	public static float GAME_FPS = 60f;
	public static float MENU_FPS = 30f;
	public static float IDLE_FPS = 1f;
	
	public static float ITEM_FALL_SPEED = 0.5f;
	public static float HUD_OPEN_SPEED = 0.3f;
	public static float WALK_PHASE_SPEED = 1.5f;

	public static int RECT_ANCHOR_CENTER;
	public static int RECT_ANCHOR_LEFT_TOP = 1;
	/// <summary>
	/// Evaluated from the current screen height when the class first initialises, so it does not
	/// follow later resolution changes. TUTO_BOX_Y below reads it, so it must stay declared above
	/// that line.
	/// </summary>
	public static int BOTTOM_BAR_HEIGHT = (int)GetY(0.14f);

//HUDカメラの位置
	public static float CAMERA_OPENED = 2f;
	public static float CAMERA_CLOSED = -1.3f;

	/// <summary>
	/// Static initialisers run in declaration order. A value of -height/2 puts the box at the
	/// bottom edge when the origin is the screen centre.
	/// </summary>
	public static int STORY_BOX_Y = -Screen.height / 2;
	public static int TUTO_BOX_Y = -Screen.height / 2 + BOTTOM_BAR_HEIGHT;
	public static int MAX_ERROR_LOG = 10;

	// Menu系は濃度修正する要素が存在するのでbase
	public static int FLASH_LAYER_BACK = -2;
	public static int FLASH_LAYER_FRONT = 1000;

	// 960を基準に必要な箇所だけ拡大できるように
	public static float SCREEN_VRATIO  = Screen.height / 960f;

	// Dragでscrollしていいかの最低判定基準(指がズレる)
	public static float DRAG_MARGIN = 20 * SCREEN_VRATIO;

	// 曜日の文字を日本語に
	public static Hashtable CONVERT_DAY_JP;

	public static Hashtable ITEM_INDEX;

	/// <summary>
	/// Fills the lookup tables once, before any static member is first used.
	/// </summary>
	static Utils () {
		CONVERT_DAY_JP = new Hash {
			{"Mon", Convert.ToChar(26376)},
			{"Tue", Convert.ToChar(28779)},
			{"Wed", Convert.ToChar(27700)},
			{"Thu", Convert.ToChar(26408)},
			{"Fri", Convert.ToChar(37329)},
			{"Sat", Convert.ToChar(22303)},
			{"Sun", Convert.ToChar(26085)},
		};
		ITEM_INDEX = new Hash {
			{1, TEXT.ITEM_LABEL_1},
			{3, TEXT.ITEM_LABEL_3},
		};
	}

	// 画面に対する割合でサイズを指定できる関数
	public static float GetX(float screen) {
		return Screen.width * screen;
	}

	// Guiを追加しているFrameに対する割合
	public static float GetFrameX(float screen) {
		// Unlike GetX, this scales by the main camera's viewport width rather than the full screen
		// width.
		return ScreenWidth () * screen;
	}

	public static float GetY(float screen) {
		return Screen.height * screen;
	}

	public static Rect GetRect(object x, object y, object w, object h) {
		return GetRect(x, y, w, h, RECT_ANCHOR_CENTER);
	}

	public static Rect GetRect(object x, object y, object w, object h, object anchor) {
		// With the center anchor, x and y give the middle of the rect. With any other anchor they
		// give its top-left corner.
		if (RuntimeServices.EqualityOperator(anchor, RECT_ANCHOR_CENTER)) {
			float width = GetX (RuntimeServices.UnboxSingle(w));
			float height = GetY (RuntimeServices.UnboxSingle(h));
			// Example on a 640-wide screen: x=0.5 and w=0.5 give width 320 and left edge 320 - 160
			// = 160.
			return new Rect (GetX (RuntimeServices.UnboxSingle(x)) - width / 2, GetY (RuntimeServices.UnboxSingle(y)) - height / 2, width, height);
		} else {
			return new Rect (GetX (RuntimeServices.UnboxSingle(x)), GetY (RuntimeServices.UnboxSingle(y)), GetX (RuntimeServices.UnboxSingle(w)), GetY (RuntimeServices.UnboxSingle(h)));
		}
	}

	/*
	 * easing
	 */
	public static float Interpolate(float start, float end, float ratio) {
		return start + (end - start) * ratio;
	}
	
	public static float EaseIn(float start, float end, float ratio) {
		if(end >= start) {
			return (end - start) * ratio * ratio + start;
		} else {
			// When the range decreases, the ratio is mirrored so that the shape runs from the
			// other end.
			ratio = 1 - ratio;
			return -(start - end) * ratio * (ratio - 2) + end;
		}
	}
	
	public static float EaseOut(float start, float end, float ratio) {
		if(end >= start) {
			return -(end - start) * ratio * (ratio - 2) + start;
		} else {
			ratio = 1 - ratio;
			return (start - end) * ratio * ratio + end;
		}
	}
	
	/// <summary>
	/// Any easing value other than the three listed, including EASEINOUT, falls through to
	/// SmoothStep.
	/// </summary>
	public static float Ease(float start, float end, float ratio, EASING_TYPE easing) {
		if(easing == EASING_TYPE.LINEAR) {
			return Utils.Interpolate(start, end, ratio);
		} else if(easing == EASING_TYPE.EASEIN) {
			return EaseIn(start, end, ratio);
		} else if(easing == EASING_TYPE.EASEOUT) {
			return EaseOut(start, end, ratio);
		} else {
			return Mathf.SmoothStep(start, end, ratio);
		}
	}

	/*
	 * ベジェ曲線用、コントローラー 
	 */
	public static float CalculateBezier(float p0, float p1, float p2, float p3, float t) {
		float t1 = 1 - t;
		float t2 = t * t;
		float p1_2 = t1 * t1;
		float p1_3 = p1_2 * t1;
		float t2_t = t2 * t;

		float result = p1_3 * p0;
		result += 3 * p1_2 * t * p1;
		result += 3 * t1 * t2 * p2;
		result += t2_t * p3;
		return result;
	}

	/*
	 * HUD-Cameraのstandard-positionからの、ワールド座標
	 */
	public static Vector2 WorldToHUD(Transform t) {
		return WorldToHUD(t, Vector2.zero);
	}

	/// <summary>
	/// The result is in screen pixels with the origin moved to the screen centre, which matches the
	/// HUD's centred coordinates.
	/// </summary>
	public static Vector2 WorldToHUD(Transform t, Vector2 vec) {
		Vector3 pos = t.position;
		pos += (Vector3)vec;
		// Camera.main must exist when this is called.
		Vector2 screenPos = (Vector2)Camera.main.WorldToScreenPoint(pos);	
		screenPos.x = screenPos.x - Screen.width / 2;
		screenPos.y = screenPos.y - Screen.height / 2;
		return screenPos;
	}

	// Cameraのpositionを考慮
	public static Vector2 HUDToWorld(Transform t, Camera worldCam) {
		return HUDToWorld(t, 1f, worldCam, Vector2.zero);
	}

	public static Vector2 HUDToWorld(Transform t, Camera worldCam, Vector2 offset) {
		return HUDToWorld(t, 1f, worldCam, offset);
	}

	/// <summary>
	/// The reverse of WorldToHUD. It turns a HUD-local position into screen pixels, offset by the
	/// world camera's viewport origin, and then projects that into world space.
	/// </summary>
	public static Vector2 HUDToWorld(Transform t, float zoom, Camera worldCam, Vector2 offset) {
		Vector3 localPos = t.localPosition + (Vector3)offset;
		// zoom divides, so a zoom of 2 halves the local distance before flattening.
		localPos.x /= zoom;
		localPos.y /= zoom;
   		Vector3 pos = FlattenPosRecursive(localPos, t.parent);
		pos.x += (ScreenWidth() / 2 + worldCam.rect.x * ScreenWidth());
		pos.y += (Screen.height / 2 + worldCam.rect.y * Screen.height);
		// Uses the camera's distance along z as the projection depth, so the point lands at the
		// camera's distance in front of it.
		pos.z = Mathf.Abs(worldCam.transform.position.z);
		return (Vector2)worldCam.ScreenToWorldPoint(pos);
    }

	// すべてのComponentに対して実行
	public static Vector3 FlattenPosRecursive(Vector3 pos, Transform p) {
		if(!RuntimeServices.EqualityOperator(p.localScale, 1f)) {
			// Only the x scale is applied, so non-uniform scale on an ancestor is treated as
			// uniform.
			pos *= p.localScale.x;
		}
		pos += p.localPosition;

		if(p.GetComponent("UIPanel") == null) {
			pos = FlattenPosRecursive(pos, p.parent);
		}
		return pos;
	}

	/* REMにおける数字の変換 */
	public static int ReadSignedByte (byte[] buf, int ptr) {
		// A byte with the top bit set is read as negative. Example: 0xFF gives -1 and 0x80 gives
		// -128.
		if(buf[ptr] >> 7 == 1) {
			return buf[ptr] - 256;
		} else {
			return buf[ptr];
		}
	}

	public static float ReadPackedFloat (byte[] buf, int ptr) {
		// The high nibble is the whole part and the low nibble the tenths. Example: 0x25 reads as
		// 2.5. A low nibble above 9 yields more than .9.
		return (buf[ptr] >> 4) + (buf[ptr] & 0xF) / 10f;
	}

	public static int ReadShort (byte[] buf, int ptr) {
		// Little-endian and unsigned. Example: bytes 0x34, 0x12 give 4660.
		return (buf[ptr] + (buf[ptr + 1] << 8));
	}

	public static int ReadInt (byte[] buf, int ptr) {
		// Little-endian. A top byte of 0x80 or more makes the result negative, because the shift
		// spills into the sign bit of int.
		return (buf[ptr] + (buf[ptr + 1] << 8) + (buf[ptr + 2] << 16) + (buf[ptr + 3] << 24));
	}
	
	/// <summary>
	/// The first byte is the character count (0 to 255), followed by one byte per character. An
	/// empty string results when the count is 0.
	/// </summary>
	public static string ReadString (byte[] buf, int ptr) {
		string str = string.Empty;
		byte n = buf[ptr];
		ptr += 1;

		for(;n > 0;--n) {
			str += Convert.ToChar(buf[ptr]);
			ptr += 1;
		}

		return str;
	}

	/// <summary>
	/// The first byte is the character count, followed by two little-endian bytes per character.
	/// The source therefore spans 1 + 2n bytes.
	/// </summary>
	public static string ReadUnicode (byte[] buf, int ptr) {
		string str = string.Empty;
		string tmp = string.Empty;
		byte n = buf[ptr];	
		ptr += 1;

		for(;n > 0;--n) {
			tmp = string.Empty + Convert.ToChar(buf[ptr] + (buf[ptr + 1] << 8));
			// A '|' in the data stands for a line break.
			if(tmp == "|") {
				str += "\n";
			} else {
				str += tmp;
			}
			ptr += 2;
		}
		return str;
	}

   	/// <summary>
   	/// Returns 1 when attribute1 is strong against attribute2, -1 when it is weak, and 0 otherwise.
   	/// FIRE beats TREE, TREE beats THUNDER, THUNDER beats WATER, and WATER beats FIRE. LIGHT and
   	/// DARKNESS each return 1 against the other. NONE on either side, BLANK, and any unlisted pair
   	/// give 0.
   	/// </summary>
   	public static int CompareAttribute(ATTRIBUTE_TYPE attribute1, ATTRIBUTE_TYPE attribute2) {
		if(attribute1 == ATTRIBUTE_TYPE.NONE || attribute2 == ATTRIBUTE_TYPE.NONE) {
			return 0;
		}
		else if(attribute1 == ATTRIBUTE_TYPE.LIGHT) {
			if(attribute2 == ATTRIBUTE_TYPE.DARKNESS) {
				return 1;
			}
		}
		else if(attribute1 == ATTRIBUTE_TYPE.DARKNESS) {
			if(attribute2 == ATTRIBUTE_TYPE.LIGHT) {
				return 1;
			}				
		}		
		else if(attribute1 == ATTRIBUTE_TYPE.FIRE) {
			if(attribute2 == ATTRIBUTE_TYPE.WATER) {
				return -1;
			}
			else if(attribute2 == ATTRIBUTE_TYPE.TREE) {
				return 1;
			}
		}
		else if(attribute1 == ATTRIBUTE_TYPE.TREE) {
			if(attribute2 == ATTRIBUTE_TYPE.FIRE) {
				return -1;
			}
			else if(attribute2 == ATTRIBUTE_TYPE.THUNDER) {
				return 1;
			}
		}
		else if(attribute1 == ATTRIBUTE_TYPE.THUNDER) {
			if(attribute2 == ATTRIBUTE_TYPE.TREE) {
				return -1;
			}
			else if(attribute2 == ATTRIBUTE_TYPE.WATER) {
				return 1;
			}
		}
		else if(attribute1 == ATTRIBUTE_TYPE.WATER) {
			if(attribute2 == ATTRIBUTE_TYPE.THUNDER) {
				return -1;
			}
			else if(attribute2 == ATTRIBUTE_TYPE.FIRE) {
				return 1;
			}
		}
		return 0;
	}

	/* Ratio 計算系 */
    public static float SCREEN_RATIO () {
        // Ratio of the camera's width to a 640-wide design. Example: 640 gives 1 and 1080 gives
        // 1.6875.
        return Utils.ScreenWidth () / 640f;
    }

    public static float RESOLUTION_RATIO () {
        // Compares the aspect ratio (height/width) against 1.6. Example: 640×1136 has 1.775,
        // giving about 0.901.
        return 1.6f / (((float)Screen.height) / Utils.ScreenWidth ());
    }
	
    public static float DESIGN_RATIO () {
        // Like RESOLUTION_RATIO, but against a 1.5 aspect. A 640×960 screen gives exactly 1.
        return 1.5f / (((float)Screen.height) / Utils.ScreenWidth ());
    }

    public static float ScreenWidth () {
        // Camera.main must exist. Its viewport width fraction narrows the usable width, for
        // example when the game is letterboxed.
        return Screen.width * Camera.main.rect.width;
    }

	/*
	 * それぞれのデータにマッチするIconを取得する
	 */
	public static string getWeaponTypeImageNamge(int ty) {
		// Icon names are 1-based, so type 0 maps to "weapon-icon-1".
		return "weapon-icon-" + (ty + 1);
	}

	public static string getSkillIconName(int ty) {
		string iconName = "icon-chara-skill";

		// Any type other than 2 or 3 keeps the chara icon.
		switch(ty) {
			//CHARA	
			case 1:
				iconName = "icon-chara-skill";
				break;
			//WEAPON
			case 2:
				iconName = "icon-weapon-skill";
				break;
			//SPIRIT	
			case 3:
				iconName = "icon-spirit-skill";
				break;
		}

		return iconName;
	}
}

/*
 * 内部で使われる、Assetの構成要素
 */
[System.Serializable]
public enum ASSET_LIST  // Enum: int
{
	/// <summary>
	/// COUNT is the number of entries before it, so new members must go before it.
	/// </summary>
	PACKAGE, // int, 0
	TYPE, // int, 1
	COUNT, // int, 2
}

/*
 * Loaderで使われるAssetの管理リスト用のスキーマ
 */
[System.Serializable]
public class AssetDescriptor  // Class
{
	public int type; // int
	public string name; // string
}

/*
 * Assetで使われるタイプ
 */
[System.Serializable]
public enum ASSET_TYPE  // Enum: int
{
	DATA, // int, 0
	BINARY, // int, 1
	PREFAB, // int, 2
	TEXT, // int, 3
	STORY, // int, 4
	AVATAR, // int, 5
	ENEMY, // int, 6
	QUEST, // int, 7
	EFFECT, // int, 8
	CHARA, // int, 9
	SPIRIT, // int, 10
	BACKGROUND, // int, 11
	WEAPON, // int, 12
	MAP, // int, 13
}

[System.Serializable]
public enum ENEMY_GENRE  // Enum: int
{
	HUMAN, // int, 0
	ANIMAL, // int, 1
	UNDEAD, // int, 2
	GOD, // int, 3
	PLANT, // int, 4
}

[System.Serializable]
public enum ENEMY_STATE  // Enum: int
{
	IDLE, // int, 0
	INTRO, // int, 1
	ATTACK, // int, 2
	DAMAGE, // int, 3
	DEATH, // int, 4
	ACTION, // int, 5
	END, // int, 6
	HIT, // int, 7
	NONE, // int, 8
	NOT_READY, // int, 9
}

[System.Serializable]
public enum ENEMY_ANIM  // Enum: int
{
	IDLE, // int, 0
	WALK, // int, 1
	ATTACK, // int, 2
	DAMAGE, // int, 3
	DEATH, // int, 4
	ATTACK_HUMAN, // int, 5
	DEAD = DEATH,
	MOVE = WALK,
}

/*
 * Downloader内で使われるパッケージのスキーマ
 */
[System.Serializable]
public class PackageDescriptor  // Class
{
	public int version; // int
	public int build; // int
	public AssetDescriptor[] assets; // AssetDescriptor[]
}

/*
 * Enemyに関するモジュール
 */
[System.Serializable]
public class EnemyDescriptor  // Class
{
	public int id; // int
	public int level; // int
	public int rate; // int
	public int drop; // int
	public int boss; // int
	public int attribute; // int
	public int hp; // int
	public int attack; // int
	public int defense; // int
	public int turn; // int
	public int dropId; // int
	public int view; // int
	/// <summary>
	/// Defaults to 1, so records that never set scale draw at normal size.
	/// </summary>
	public float scale; // float

	public EnemyDescriptor() : base() {
		scale = 1f;
	}
}

[System.Serializable]
public class SoundInfo  // Class
{
	public string name; // string
	public byte priority; // uint8
	public float volume; // float

	public SoundInfo() : base() {
		// Defaults applied when a sound is built without explicit values.
		priority = 127;
		volume = 0.8f;
	}
}

[System.Serializable]
public class TweenCommand  // Class
{
	public TWEEN_COMMAND command; // TWEEN_COMMAND
	public float param; // float
}

[System.Serializable]
public class QuestDescriptor  // Class
{
	public int id; // int
	public string name; // string
	public int time; // int
	public int difficulty; // int
	public int ap; // int
	public int category; // int
	public int genre; // int
	public int type; // int
	public int handicap; // int
	public int handicap_param; // int
	public int condition; // int
	public int chapter; // int
	public int episode; // int
	public int reward_type; // int
	public int reward_id; // int
	public int reward_amount; // int
	public int prob_red; // int
	public int prob_yellow; // int
	public int prob_purple; // int
	public int prob_green; // int
	public int exp; // int
	public int money; // int
	public int money_boss; // int
	public int crystal_small; // int
	public int crystal_medium; // int
	public int crystal_big; // int
	public int score; // int
	public string opening; // string
	public string ending; // string
	public bool hidden; // boolean
	public UnityScript.Lang.Array[] waves; // Array[]

	public QuestDescriptor() : base() {
		// Text fields start empty rather than null, so callers can concatenate them directly.
		name = string.Empty;
		opening = string.Empty;
		ending = string.Empty;
	}
}

/*
 * Gameで扱う属性
 */
[System.Serializable]
public enum ATTRIBUTE_TYPE  // Enum: int
{
	NONE, // int, 0
	FIRE, // int, 1
	WATER, // int, 2
	THUNDER, // int, 3
	TREE, // int, 4
	DARKNESS, // int, 5
	LIGHT, // int, 6
	BLANK, // int, 7
}

/*
 * Gameで扱うダメージタイプ
 */
[System.Serializable]
public enum DAMAGE_TYPE  // Enum: int
{
	DAMAGE, // int, 0
	POISON, // int, 1
	STAIN, // int, 2
	DRAIN, // int, 3
	CURSED, // int, 4
	CHAOS, // int, 5
	PARALYSIS, // int, 6
	ATROPHY, // int, 7
	FROZEN, // int, 8
	SEALED, // int, 9
	FIXED_DAMAGE, // int, 10
	MULTIPLE_DAMAGE, // int, 11
	HEAL, // int, 12
	CURSE, // int, 13
	DARKNESS, // int, 14
	DARK_DRAIN, // int, 15
	FREEZE, // int, 16
	MULTI_INFLICT, // int, 17
	NORMAL, // int, 18
	PERCENT_HEAL, // int, 19
	PERCENT_HP, // int, 20
	SILENCE, // int, 21
	TIME, // int, 22
}

[System.Serializable]
public enum BONUS_TYPE  // Enum: int
{
	FIRE, // int, 0
	WATER, // int, 1
	THUNDER, // int, 2
	TREE, // int, 3
	/// <summary>
	/// COUNT equals the number of bonus kinds, so it can size arrays. Keep it last.
	/// </summary>
	COUNT, // int, 4
	BONUS_ATTACK_UP = FIRE, // Grid casts the bonus list index 0 to 3; ExecuteBonus: 0 red
	BONUS_SUMMON = WATER, // 1 purple, to the summon button
	BONUS_HEAL = THUNDER, // 2 yellow
	BONUS_DOUBLE = TREE, // 3 green
}

/*
 * 画面の奥行き
 */
[System.Serializable]
public enum DEPTH  // Enum: int
{
	GRID_BG, // int, 0
	GRID_ITEM_BG, // int, 1
	GRID_ITEM_CIRCLE, // int, 2
	GRID_ITEM_LABEL, // int, 3
	GAUGE_BG, // int, 4
	GAUGE, // int, 5
	BUTTONS, // int, 6
	MISS, // int, 7
	/// <summary>
	/// Explicit values leave gaps in the layer order. POINT and the critical layers sit above the
	/// grid items, and GRID_ITEM_CURTAIN sits above everything listed.
	/// </summary>
	POINT = 15, // int, 15
	CRITICAL_BG, // int, 16
	CRITICAL_LABEL, // int, 17
	GRID_ITEM_CURTAIN = 199, // int, 199
}

// 
// @CondionManager.cs
// 発動に必要な要素のチェックが必要なもの

[System.Serializable]
public enum CONDITION_FLAGS	// Enum: int
{
	PROJECTILE_AVAILABLE, // int, 0
	EFFECT_IS_OVER, // int, 1
	ACCURACY, // int, 2
	ATTACK_COUNT, // int, 3
	ACCURACY_FAIL,	// int, 4
	COUNTER_SKIP,	// int, 5
	NOT_FOG,	// int, 6
	PROJ_AVAILABLE,	// int, 7
}

/**
 * @MenuControlerと@HUDControler
*/
[System.Serializable]
public enum BUTTON_ACTION	// Enum: int
{
	NONE, // int, 0
	CLOSE_WINDOW, // int, 1
	BACK_TO_MENU, // int, 2
	RETRY_LAST_CONNECTION, // int, 3
	CLOSE_APPLICATION, // int, 4
	NOTIFICATION_HISTORY, // int, 5
	AGREEMENT_DETAIL, // int, 6
	AGREEMENT_CONFIRMATION, // int, 7
	AGREEMENT_NEEDED, // int, 8
	AGREEMENT_ACCEPTED, // int, 9
	NAME_UPDATED, // int, 10
	BROWSER_WEBSITE, // int, 11
	INHERIT_MENU, // int, 12
	MAIN_MENU, // int, 13
	INHERIT_TRANSFER, // int, 14
	NOTIFICATION_LIST, // int, 15
	MAIN_MAP, // int, 16
	SUB_MAP, // int, 17
	SET_SELECT, // int, 18
	START_QUEST, // int, 19
	SELECT_QUEST, // int, 20
	PRESENT_MENU, // int, 21
	MENU_BACK, // int, 22
	ACCEPT_PRESENT, // int, 23
	CHANGE_NAME_MENU, // int, 24
	FRIENDS_SEARCH_MENU, // int, 25
	FRIENDS_SEARCH_HELP, // int, 26
	FRIENDS_RESULT_MENU, // int, 27
	FRIENDS_MENU, // int, 28
	MENU_EQUIP, // int, 29
	LIST_UNIT, // int, 30
	MENU_SHOP_BALL, // int, 31
	MENU_SHOP_MONEY, // int, 32
	GASHAPON, // int, 33
	STORY, // int, 34
	STORY_CHAPTER, // int, 35
	STORY_EPISODE, // int, 36
	LIBRARY, // int, 37
	OPTION, // int, 38
	END_QUEST, // int, 39
	SERIAL, // int, 40
	SERIAL_USED, // int, 41
	INVITE, // int, 42
	INVITE_INPUT, // int, 43
	REMIND, // int, 44
	HELP, // int, 45
	FRIENDS_SEND_AP, // int, 46
	SHOP, // int, 47
	EXCHANGE, // int, 48
	GASHAPON_INFO,	// int, 49
	START_GACHA,	// int, 50
	EQUIP_UPDATE,	// int, 51
	DETAIL_UNIT, // int, 52
	TUTO_TRIGGER, // int, 53
	SKIP_STORY, // int, 54
	N_GAMEOVER, // int, 55
	N_GASHA_GO, // int, 56
	GASHAPON_GO,	// int, 57
	N_GASHA_EXCHANGE, // int, 58
	N_GASHA_BUYB, // int, 59
	GASHA_RESULT,	// int, 60
	N_SHOP_BUYBALL, // int, 61
	N_SHOP_EXCHANGE, // int, 62
	N_SHOP_GOBUYBALL,	// int, 63
	SHOP_BUYBALL_OK,	// int, 64
	SHOP_EXCHANGE_OK,	// int, 65
	N_FRIEND_CLEAR_CHALLENGE,	// int, 66
	N_QUEST_HISCORE,	// int, 67
	N_QUEST_AP_SHORT,	// int, 68
	N_QUEST_ASKED_AP,	// int, 69
	N_QUEST_RECOVERED_AP,	// int, 70
	CHECK_OVERLIMIT,	// int, 71
	N_LOGIN_BOUNUS,	// int, 72
	N_QUEST_ITEMSET,	// int, 73
	N_HELP_MAIN,	// int, 74
	N_HELP_SUB,	// int, 75
	FRIEND_GET_LIST,	// int, 76
	FRIEND_GET_REQUEST,	// int, 77
	FRIEND_ID_SEARCH,	// int, 78
	PICKUP_FRIEND,	// int, 79
	N_CONFIRM_APPROV,	// int, 80
	N_CONFIRM_DISSOLVE,	// int, 81
	N_CONFIRM_REJECT,	// int, 82
	N_CONFIRM_PREFER,	// int, 83
	N_FRIEND_APPROV,	// int, 84
	N_FRIEND_DISSOLVE,	// int, 85
	N_FRIEND_REJECT,	// int, 86
	N_FRIEND_PREFER,	// int, 87
	N_COMM_ALERT,	// int, 88
	N_E_WORDLIST,	// int, 89
	N_Q_WORDLIST,	// int, 90
	N_Q_FRIEND_PREFER_CONFIRM,	// int, 91
	N_Q_FRIEND_PREFER,	// int, 92
	N_Q_F_PREFER_MAX,	// int, 93
	N_QUEST_RECOVERED_AP_RESULT,	// int, 94
	COMMODITY_DETAIL,	// int, 95
	HELP_GET_N1,	// int, 96
	HELP_GET_N2,	// int, 97
	EVENT_LIST,	// int, 98
	CHECK_HANDICAP,	// int, 99
	LEVELUP_MENU,	// int, 100
	EVENT_DAILY,	// int, 101
	CLEAR_CACHE,	// int, 102
	SKIP_TITLE,	// int, 103
	CLEAR_CACHE_CONFIRM,	// int, 104
	LEVELUP_PERFORM,	// int, 105
	SELECT_FRIEND,	// int, 106
	SHOP_NO_HISTORY,	// int, 107
	HELP_L1,	// int, 108
	HELP_L2,	// int, 109
	INQUIRY,	// int, 110
	FULL_DOWNLOAD,	// int, 111
	GASHAPON_RESULT_DISP_IMMEDIATE,	// int, 112
	BACK_TO_MENU_EXEC,	// int, 113
	END_QUEST_GAME_OVER,	// int, 114
	CANCEL_CONNECTION,	// int, 115
	HOME_BUTTON,	// int, 116
	ACCOUNT_RESET,	// int, 117
	AGREEMENT_CAUTION,	// int, 118
	AGREEMENT_REFUSE,	// int, 119
	ALL_HIDE_MAP,	// int, 120
	AP_SELECT,	// int, 121
	BACK,	// int, 122
	BACKGROUND_SHOP,	// int, 123
	BackTitle = PRESENT_BACK,	// N_Present: out of the present box, which the next opening fills afresh (124 unused)
	BACK_GACHA = 125,	// int, 125
	BACK_HOME,	// int, 126
	BACK_TO_DESTINATION,	// int, 127
	BILLING_BULLY,	// int, 128
	BILLING_EXCHANGE,	// int, 129
	BILLING_HELP,	// int, 130
	BTTN_OK,	// int, 131
	BUY_COIN,	// int, 132
	CAUTION_RETURN,	// int, 133
	CHANGE_NAME,	// int, 134
	CLOSE,	// int, 135
	CONFIRM_CLEAR,	// int, 136
	DATA_CLEAR,	// int, 137
	DECK,	// int, 138
	DIALOG_EVENT_CALLBACK_CHECK_FRIEND_REQUEST = LOGIN_BONUS,	// the next login bonus in the window (139 unused)
	DIALOG_LACK_DATA = 140,	// int, 140
	DIALOG_LACK_DATA_PICKUP,	// int, 141
	DIALOG_NOT_MAKE_FRIEND,	// int, 142
	EQUIP,	// int, 143
	EQUIP_EXECUTE,	// int, 144
	EVOLUTION_QUESTION,	// int, 145
	EVOLUTION_START,	// int, 146
	EXCHANGE_COIN,	// int, 147
	EXCHANGE_END,	// int, 148
	EX_DETAIL_EQUIP_NOW,	// int, 149
	EX_DETAIL_LEVELUP,	// int, 150
	EX_LINK_BACK,	// int, 151
	FINISH_QUEST,	// int, 152
	FRIEND,	// int, 153
	FRIENDS_APPROV,	// int, 154
	FRIENDS_DISSOLVE,	// int, 155
	FRIENDS_DISSOLVE_EXECUTE,	// int, 156
	FRIENDS_DISSOLVE_REQ,	// int, 157
	FRIENDS_HELP,	// int, 158
	FRIENDS_MAKE_EXECUTE,	// int, 159
	FRIENDS_MAKE_REQ,	// int, 160
	FRIENDS_PERFER_CLEAR,	// int, 161
	FRIENDS_PREFER_REQUEST,	// int, 162
	FRIENDS_RECEIVE_FRAGMENT,	// int, 163
	FRIENDS_REJECT,	// int, 164
	FRIENDS_REJECT_EXECUTE,	// int, 165
	FRIENDS_REJECT_REQ,	// int, 166
	FRIENDS_REQUEST_FRAGMENT,	// int, 167
	FRIENDS_RESULT,	// int, 168
	FRIENDS_SEARCH,	// int, 169
	FRIENDS_SEARCH_NOW,	// int, 170
	FRIEND_ACCEPTLIST,	// int, 171
	FRIEND_CLEAR,	// int, 172
	FRIEND_GETLIST,	// int, 173
	FRIEND_REQUEST_RECEIVED,	// int, 174
	FRIEND_SEARCH,	// int, 175
	GAMEOVER = RETIRE_QUEST,	// RewardMenu.questEnd after a game over: back to the menu
	GASHAPON_DETAIL = 177,	// int, 177
	GASHAPON_DETAILINFO,	// int, 178
	GASHAPON_GO_BUY_COIN,	// int, 179
	GASHAPON_GO_EXCHANGE_MONEY,	// int, 180
	GASHAPON_INFO_CLOSE,	// int, 181
	GASHAPON_ONE_ORDER,	// int, 182
	GASHAPON_ORDER,	// int, 183
	GASHAPON_SKIP,	// int, 184
	GO_FLOWER,	// int, 185
	GO_HOME,	// int, 186
	GO_MAP,	// int, 187
	GO_MONEY,	// int, 188
	GO_QUEST,	// int, 189
	GO_QUEST_RESULT = FINISH_QUEST,	// RewardMenu.questEnd: the ending story, then the map
	GO_SHOP_COIN = 191,	// int, 191
	GO_SHOP_COIN_BACK,	// int, 192
	GO_SHOP_MONEY,	// int, 193
	GO_TO_TITLE,	// int, 194
	GO_VIEW_PARTY,	// int, 195
	GUIDE_MENU,	// int, 196
	HELP_L1_L3,	// int, 197
	HELP_L3,	// int, 198
	INHERIT,	// int, 199
	INHERIT_HELP,	// int, 200
	INHERIT_SESSION_COMPLETE,	// int, 201
	LEVELUP_LIST,	// int, 202
	LIB_BACK_EQUIP,	// int, 203
	LOGIN_BONUS,	// int, 204
	MAINTENANCE,	// int, 205
	MENU_CANCEL,	// int, 206
	MENU_HELP_L1,	// int, 207
	MENU_HELP_L2,	// int, 208
	MENU_QUIT,	// int, 209
	MENU_RETRY,	// int, 210
	MENU_TITLE,	// int, 211
	MODAL_CLOSE = GO_MAP,	// SubMap's back key: the main map (212 unused)
	NEED_COIN = 213,	// int, 213
	NOTIFICATION,	// int, 214
	N_QUEST_USEDAPF,	// int, 215
	OPEN_ITEM_SHOP,	// int, 216
	OPEN_POSSESION = N_QUEST_HISCORE,	// ListButton's ranking button: quest/scores
	OPEN_TEAM_EDITING = AP_SELECT,	// a quest row: the helper list from friend/pickup
	OVERLIMIT = 219,	// int, 219
	PATCH_DOWNLOAD,	// int, 220
	PREFER_FRIEND,	// int, 221
	PREFER_FRIEND_MAX,	// int, 222
	PRESENT_BACK,	// int, 223
	PRESENT_OK,	// int, 224
	QUEST,	// int, 225
	QUESTLIST_TO_SELECT_SEASON_PARTNER_MENU = GO_QUEST,	// QuestList's back key: the area map (226 unused)
	QUEST_BATTLE_START = QUEST_UNAVAILABLE,	// N_Quest_ItemSet start: the handicap check, then StartQuest
	QUEST_OK = 228,	// int, 228
	QUEST_RECOVER_AP,	// int, 229
	QUEST_SETAP,	// int, 230
	QUEST_UNAVAILABLE,	// int, 231
	QUEST_USEAP,	// int, 232
	QUEST_USEAPF,	// int, 233
	REMIND_INFO,	// int, 234
	RESET_PRESENT,	// int, 235
	RETIRE_QUEST,	// int, 236
	SELECT_SEASON_PARTNER_MENU,	// int, 237
	SEND_FRIENDS,	// int, 238
	SETTING,	// int, 239
	SHOP_ABOUT_TRADING,	// int, 240
	SHOP_VIEW = GO_SHOP_COIN,	// N_Quest_AP_short with too few jewels: the jewel shop
	SHOW_DAILY_EVENT = 242,	// int, 242
	SHOW_RESULT_DETAIL = GASHAPON_SKIP,	// DrawLotteryCallback: the unit is drawn, on to the gacha scene
	SHOW_SKILL_EXPLAIN_STOCK = 244,	// int, 244
	SHOW_UNIT_SKILL_EXPLAIN,	// int, 245
	SKIP_LOGIN,	// int, 246
	SKIP_TUTORIAL,	// int, 247
	START_TUTORIAL,	// int, 248
	STORY_MAIN,	// int, 249
	TEAM_EDITING,	// int, 250
	TITLE,	// int, 251
	TO_MONEY_GET,	// int, 252
	TRANSFER_INHERIT,	// int, 253
	TUTORIAL_AUTOPROCEED,	// int, 254
	VIEW_LIST,	// int, 255
	HELP_INDEX = HELP_L1,	// H_Help_L1 asks for the index; Execute requests it under HELP_L1
	HELP_PAGE = HELP_L1_L3,	// H_Help_L2 asks for the page of H_Help_L1.selected_id
	HELP_L1_PEN = MENU_HELP_L2,	// List_Help_C1 stores the id, then the page menu opens
	CHECK_BONUS = LOGIN_BONUS,	// CheckLoginBonusCallback opens the bonus window
	NEW_INVITE_PAGE = INVITE,
	FRIEND_INVITE_INPUT = INVITE_INPUT,	// InviteMenu sets input_id, which Execute sends
	CLOSE_ALL_PANELS = ALL_HIDE_MAP,
	GACHA_LIST = GO_GACHA,
	COG_RECEIVE = PRESENT_OK,	// Present queues id and flag, PRESENT_OK sends them
	FRIEND_APPROV = N_CONFIRM_APPROV,	// FriendsMenu asks; N_F_C_APPROV's answer comes back through FriendsMenu.Update
	FRIEND_APPROV_GOES = FRIENDS_APPROV,	// after the answer, the request
	FRIEND_DISSOLVE = N_CONFIRM_DISSOLVE,
	FRIEND_DISSOLVE_GOES = FRIENDS_DISSOLVE_EXECUTE,
	FRIEND_REJECT = N_CONFIRM_REJECT,
	FRIEND_REJECT_GOES = FRIENDS_REJECT_EXECUTE,
	FRIEND_PREFER = N_CONFIRM_PREFER,
	FRIEND_PREFER_GOES = FRIENDS_MAKE_EXECUTE,
	GASHAPON_CONFIRM = GASHAPON_ONE_ORDER,	// GashaView with enough money: the draw question
	GASHAPON_NOT_ENOUGH = GASHAPON_GO_EXCHANGE_MONEY,	// checkEnoughMoney compares money
	GO_TO_GASHAPON_GC = GASHAPON_ORDER,	// N_Gasha_go yes: the draw
	GO_TO_GASHAPON_GA = GO_SHOP_MONEY,	// N_Gasha_exchange yes with jewels: the exchange
	GO_TO_JEWEL_TRADE = NEED_COIN,	// N_Gasha_exchange yes without jewels
	JEWEL_TRADE = GO_SHOP_COIN,	// N_GameOver buy; Shop.OnMenuClose reads afterShop
	MODAL_POPUP_PBUY = GO_FLOWER,	// N_Shop_buyBall shows ShopBall.selected
	MODAL_POPUP_EXCHANGE = GO_MONEY,	// N_Shop_exchange shows ShopMoney.selected
	MODAL_POPUP_NOT_EXCHANGE = NEED_COIN,
	SHOW_FRIEND_PARTNER_CHANGE_CONFORM_DIALOG = FRIENDS_PREFER_REQUEST,
	DIALOG_EVENT_CALLBACK_CHECK_OVERLIMIT = OVERLIMIT,	// the post-reward checks
	DIALOG_EVENT_CARD_RESULT = GASHAPON_DETAIL,	// the unit DrawLotteryCallback gave DetailUnit
	DIALOG_INSUFFICENT_PAY = QUEST_USEAPF,	// too little AP: the AP-short window
	NOT_ENOUGH_AP_MODAL_CLOSE = N_QUEST_USEDAPF,	// AP bought: the recovered window replaces it
	QUEST_START_CONNECTION = N_QUEST_ITEMSET,	// questStartWithCheck: the item window, then StartQuest
	TUTORIAL_QUEST_START_CONNECTION = QUEST_OK,
	HUDMANAGER_RETRY_CONNECTION_1 = MENU_RETRY,
	QUIT = MENU_QUIT,
	GAME_END = MENU_QUIT,	// the maintenance and ban popups end the game
	GO_GACHA = GASHAPON,	// TutorialManager opens the gacha with (BUTTON_ACTION)33
}

/*
 * @ConnectionManager
 */
[System.Serializable]
public enum CONNECTION_TYPE	// Enum: int
{
	NONE, // int, 0
	INIT, // int, 1
	REGISTER, // int, 2
	SCORELIST, // int, 3
	SENDSCORE, // int, 4
	CREATE_INHERIT_SESSION, // int, 5
	INHERIT_TRANSFER, // int, 6
	MIRROR_DB, // int, 7
	QUEST_START, // int, 8
	PRESENT_LIST, // int, 9
	ACCEPT_PRESENT, // int, 10
	CHANGENAME, // int, 11
	QUEST_CLEAR, // int, 12
	FRIENDS_SEARCH_INIT, // int, 13
	FRIENDS_SEARCH, // int, 14
	FRIENDS_SEARCH_ADD, // int, 15
	FRIENDS_SEARCH_CLOSE, // int, 16
	FRIENDS_GETLIST, // int, 17
	EQUIP_GETLIST, // int, 18
	SERIAL_GETLIST, // int, 19
	SERIAL_USED, // int, 20
	INVITE_INPUT, // int, 21
	FRIENDS_SEND_AP, // int, 22
	SHOP, // int, 23
	EXCHANGE, // int, 24
	EQUIP_UPDATE,	// int, 25
	DETAIL_UNIT,	// int, 26
	N_GAMEOVER,	// int, 27
	DRAW_LOTTERY,	// int, 28
	GASHAPON,	// int, 29
	N_GASHA_GO,	// int, 30
	GASHAPON_GO,	// int, 31
	N_GASHA_EXCHANGE,	// int, 32
	N_GASHA_BUYB,	// int, 33
	SHOP_BUYBALL_OK,	// int, 34
	SHOP_EXCHANGE_OK,	// int, 35
	N_FRIEND_CLEAR_CHALLENGE,	// int, 36
	N_QUEST_HISCORE,	// int, 37
	N_QUEST_AP_SHORT,	// int, 38
	N_QUEST_ASKED_AP,	// int, 39
	N_QUEST_RECOVERED_AP,	// int, 40
	LIBRARY,	// int, 41
	N_LOGIN_BOUNUS,	// int, 42
	CONTINUE,	// int, 43
	N_HELP_MAIN,	// int, 44
	N_HELP_SUB,	// int, 45
	FRIEND_GET_LIST,	// int, 46
	FRIEND_GET_REQUEST,	// int, 47
	FRIEND_ID_SEARCH,	// int, 48
	FRIEND_PICKUP,	// int, 49
	N_FRIEND_APPROV,	// int, 50
	N_FRIEND_DISSOLVE,	// int, 51
	N_FRIEND_REJECT,	// int, 52
	N_FRIEND_PREFER,	// int, 53
	QUEST_FAILED,	// int, 54
	N_E_WORDLIST,	// int, 55
	N_Q_WORDLIST,	// int, 56
	N_Q_FRIEND_PREFER,	// int, 57
	STORY_EPISODE,	// int, 58
	EVENT_LIST,	// int, 59
	LEVELUP,	// int, 60
	EVENT_DAILY,	// int, 61
	LEVELUP_SIMULATE,	// int, 62
	CHANGE_NAME,	// int, 63
	CONTINUE_QUEST,	// int, 64
	DAILY_EVENT,	// int, 65
	EQUIP_LEVEL_UP,	// int, 66
	EQUIP_SIMULATE,	// int, 67
	FRIENDS_ADD,	// int, 68
	FRIENDS_ASK_FRAGMENT,	// int, 69
	FRIENDS_PERFER_CLEAR,	// int, 70
	FRIENDS_RECEIVE_FRAGMENT,	// int, 71
	FRIENDS_SEND,	// int, 72
	FRIEND_APPROVE,	// int, 73
	FRIEND_DISSOLVE,	// int, 74
	FRIEND_LIST,	// int, 75
	FRIEND_LIST_FIRST_ARRIVAL,	// int, 76
	FRIEND_QUEST_REFER,	// int, 77
	FRIEND_REFER,	// int, 78
	FRIEND_REJECT,	// int, 79
	FRIEND_REQUEST,	// int, 80
	GASHAPON_LIST,	// int, 81
	HELP_MAIN,	// int, 82
	HELP_SUB,	// int, 83
	INITIALIZE,	// int, 84
	NEW_TUTORIAL,	// int, 85
	N_HELP_L2,	// int, 86
	N_QUEST_SELECT_AP = PICKUP_FRIEND,	// AP_SELECT: the helper list
	N_QUEST_SET_AP = 88,	// int, 88
	N_QUEST_USE_AP,	// int, 89
	N_UNIT_EVOLUTION,	// int, 90
	N_VIEW_PARTY,	// int, 91
	PICKUP_FRIEND,	// int, 92
	QUEST_FAIL,	// int, 93
	QUEST_HISCORE,	// int, 94
	RECOVER_AP,	// int, 95
	SERIAL_LIST,	// int, 96
	SERVER_SYNCHRONIZE,	// int, 97
	SHOP_BUY_BALL,	// int, 98
	SHOP_EXCHANGE,	// int, 99
	STORY_EPISODES,	// int, 100
	TRANSFER_INHERIT_SESSION,	// int, 101
	WANTED_QUEST,	// int, 102
	WORD_LIST,	// int, 103
	WORD_LIST_STOCK,	// int, 104
	SHOP_LIST = SHOP,	// ShopBall requests (CONNECTION_TYPE)23
	EXCHANGE_LIST = EXCHANGE,	// ShopMoney requests (CONNECTION_TYPE)24
	ENCYCLOPEDIA = LIBRARY,
	FRIEND_SEARCH = FRIENDS_SEARCH,	// the key queued on input
	DRAWJUDGE = DRAW_LOTTERY,
	GAME = INITIALIZE,
	STAGE_CLEAR = QUEST_CLEAR,
	NAME_USE_ITEM = QUEST_FAIL,	// N_GameOver give-up: stage id and exp
	NAME_CONTINUE = CONTINUE_QUEST,
	ACTION_USER = REGISTER,
	INHERIT_SET = CREATE_INHERIT_SESSION,
	INHERIT_GET = TRANSFER_INHERIT_SESSION,
	PRESENT = PRESENT_LIST,
	PRESENTLIST = PRESENT_LIST,
	PRESENTRECEIVE = ACCEPT_PRESENT,
	PARTYEDIT = SERVER_SYNCHRONIZE,	// MirrorDb of the tables named on input
	PARTYEDITEDIT = EQUIP_UPDATE,
	TEAM_EDITING = EQUIP_SIMULATE,	// LevelupList queues one unit id
	CONNECTION_BUYBALL_INFO = SHOP_LIST,
	CONNECTION_EXCHANGE_INFO = EXCHANGE_LIST,
	MONEY_EXCHANGE = SHOP_EXCHANGE,
	PURCHASE_INFORM = SHOP_BUY_BALL,
	N_QUEST_AP_RECOVER = RECOVER_AP,
	SERIAL_INPUT = SERIAL_USED,
	FRIEND_SEARCH_ADD = FRIENDS_ADD,
	FRIEND_SEARCH_DEL = FRIENDS_SEARCH_CLOSE,
	FRIENDS_APPROV = FRIEND_APPROVE,
	FRIENDS_MAKE_EXECUTE = FRIEND_REFER,
	FRIENDS_DISSOLVE = FRIEND_DISSOLVE,
	FRIENDS_DISSOLVE_EXECUTE = FRIEND_DISSOLVE,
	FRIENDS_REJECT = FRIEND_REJECT,
	FRIENDS_REJECT_EXECUTE = FRIEND_REJECT,
	N_HELP_L1 = HELP_MAIN,
	N_HELP_L3 = HELP_SUB,	// the help id queued on input
	STORY_ICON_BTN = STORY_EPISODES,
}

[System.Serializable]
public enum EASING_TYPE	// Enum: int
{
	LINEAR, // int, 0
	EASEIN, // int, 1
	EASEOUT, // int, 2
	EASEINOUT, // int, 3
	DEFAULT,	// int, 4
	SMOOTH = EASEINOUT,	// Utils.Ease gives it SmoothStep
}

[System.Serializable]
public enum EVENT_1_1	// Enum: int
{
	/// <summary>
	/// Each SERIF_n to SERIF_n_MAX pair marks an inclusive range of steps. END is one past the last
	/// step, so it equals the step count. Changing a MAX shifts every member after it.
	/// </summary>
	NARRATOR_1, // int, 0
	SERIF_1, // int, 1
	SERIF_1_MAX = 19, // int, 19
	END, // int, 20
}
[System.Serializable]
public enum EVENT_1_5_A	// Enum: int
{
	SERIF_1, // int, 0
	SERIF_1_MAX = 3, // int, 3
	END, // int, 4
}
[System.Serializable]
public enum EVENT_1_5_B	// Enum: int
{
	SERIF_1, // int, 0
	SERIF_1_MAX = 22, // int, 22
	NARRATOR_1, // int, 23
	END, // int, 24
}
[System.Serializable]
public enum EVENT_2_5_A	// Enum: int
{
	SERIF_1, // int, 0
	SERIF_1_MAX = 3, // int, 3
	END, // int, 4
}
[System.Serializable]
public enum EVENT_2_5_B	// Enum: int
{
	SERIF_1, // int, 0
	SERIF_1_MAX = 8, // int, 8
	SERIF_2, // int, 9
	SERIF_2_MAX = 13, // int, 13
	END, // int, 14
}
[System.Serializable]
public enum EVENT_2_4	// Enum: int
{
	SERIF_1, // int, 0
	SERIF_1_MAX = 7, // int, 7
	SERIF_2, // int, 8
	SERIF_2_MAX, // int, 9
	END, // int, 10
}
[System.Serializable]
public enum DAILY_1_4	// Enum: int
{
	SERIF_1, // int, 0
	SERIF_1_MAX = 5, // int, 5
	END, // int, 6
}
[System.Serializable]
public enum DAILY_1_3	// Enum: int
{
	SERIF_1, // int, 0
	SERIF_1_MAX = 3, // int, 3
	END, // int, 4
}
[System.Serializable]
public enum DAILY_1_2	// Enum: int
{
	SERIF_1, // int, 0
	SERIF_1_MAX = 7, // int, 7
	END, // int, 8
}
[System.Serializable]
public enum DAILY_1_1	// Enum: int
{
	SERIF_1, // int, 0
	SERIF_1_MAX = 12, // int, 12
	END, // int, 13
}
[System.Serializable]
public enum DAILY_2_4	// Enum: int
{
	SERIF_1, // int, 0
	SERIF_1_MAX = 6, // int, 6
	END, // int, 7
}
[System.Serializable]
public enum DAILY_2_3	// Enum: int
{
	SERIF_1, // int, 0
	SERIF_1_MAX = 3, // int, 3
	END, // int, 4
}
[System.Serializable]
public enum DAILY_2_2	// Enum: int
{
	SERIF_1, // int, 0
	SERIF_1_MAX = 4, // int, 4
	END, // int, 5
}
[System.Serializable]
public enum DAILY_2_1	// Enum: int
{
	SERIF_1, // int, 0
	SERIF_1_MAX = 3, // int, 3
	END, // int, 4
}
[System.Serializable]
public enum DAILY_3_4	// Enum: int
{
	SERIF_1, // int, 0
	SERIF_1_MAX = 7, // int, 7
	END, // int, 8
}
[System.Serializable]
public enum DAILY_4_4	// Enum: int
{
	SERIF_1, // int, 0
	SERIF_1_MAX = 8, // int, 8
	END, // int, 9
}
[System.Serializable]
public enum DAILY_4_3	// Enum: int
{
	SERIF_1, // int, 0
	SERIF_1_MAX = 6, // int, 6
	END, // int, 7
}
[System.Serializable]
public enum DAILY_4_2	// Enum: int
{
	SERIF_1, // int, 0
	SERIF_1_MAX = 8, // int, 8
	END, // int, 9
}
[System.Serializable]
public enum DAILY_4_1	// Enum: int
{
	SERIF_1, // int, 0
	SERIF_1_MAX = 8, // int, 8
	END, // int, 9
}
[System.Serializable]
public enum DAILY_5_4	// Enum: int
{
	SERIF_1, // int, 0
	SERIF_1_MAX = 6, // int, 6
	END, // int, 7
}
[System.Serializable]
public enum DAILY_5_3	// Enum: int
{
	SERIF_1, // int, 0
	SERIF_1_MAX = 3, // int, 3
	END, // int, 4
}
[System.Serializable]
public enum DAILY_5_2	// Enum: int
{
	SERIF_1, // int, 0
	SERIF_1_MAX = 6, // int, 6
	END, // int, 7
}
[System.Serializable]
public enum DAILY_5_1	// Enum: int
{
	SERIF_1, // int, 0
	SERIF_1_MAX = 4, // int, 4
	END, // int, 5
}
[System.Serializable]
public enum DAILY_6_4	// Enum: int
{
	SERIF_1, // int, 0
	SERIF_1_MAX = 5, // int, 5
	END, // int, 6
}
[System.Serializable]
public enum EVENT_1_4	// Enum: int
{
	SERIF_1, // int, 0
	SERIF_1_MAX = 14, // int, 14
	END, // int, 15
}
[System.Serializable]
public enum DAILY_3_1	// Enum: int
{
	SERIF_1, // int, 0
	SERIF_1_MAX = 8, // int, 8
	END, // int, 9
}
[System.Serializable]
public enum DAILY_3_2	// Enum: int
{
	SERIF_1, // int, 0
	SERIF_1_MAX = 6, // int, 6
	END, // int, 7
}
[System.Serializable]
public enum DAILY_3_3	// Enum: int
{
	SERIF_1, // int, 0
	SERIF_1_MAX = 7, // int, 7
	END, // int, 8
}
[System.Serializable]
public enum DAILY_6_1	// Enum: int
{
	SERIF_1, // int, 0
	SERIF_1_MAX = 7, // int, 7
	END, // int, 8
}
[System.Serializable]
public enum DAILY_6_2	// Enum: int
{
	SERIF_1, // int, 0
	SERIF_1_MAX = 5, // int, 5
	END, // int, 6
}
[System.Serializable]
public enum DAILY_6_3	// Enum: int
{
	SERIF_1, // int, 0
	SERIF_1_MAX = 5, // int, 5
	END, // int, 6
}
[System.Serializable]
public enum EVENT_1	// Enum: int
{
	NARRATOR_1, // int, 0
	SERIF_1, // int, 1
	SERIF_1_MAX = 6, // int, 6
	END, // int, 7
}
[System.Serializable]
public enum EVENT_2_2	// Enum: int
{
	SERIF_1, // int, 0
	SERIF_1_MAX = 5, // int, 5
	SERIF_2, // int, 6
	SERIF_2_MAX = 13, // int, 13
	END, // int, 14
}
[System.Serializable]
public enum EVENT_2_1	// Enum: int
{
	SERIF_1, // int, 0
	SERIF_1_MAX = 6, // int, 6
	SERIF_2, // int, 7
	SERIF_2_MAX, // int, 8
	SERIF_3, // int, 9
	END, // int, 10
}
[System.Serializable]
public enum EVENT_2_3	// Enum: int
{
	SERIF_1, // int, 0
	SERIF_1_MAX = 9, // int, 9
	END, // int, 10
}
[System.Serializable]
public enum EVENT_2	// Enum: int
{
	NARRATOR_1, // int, 0
	/// <summary>
	/// NARRATOR_1 to NARRATOR_1_MAX covers steps 0 and 1, so SERIF_1 starts at 2.
	/// </summary>
	NARRATOR_1_MAX, // int, 1
	SERIF_1, // int, 2
	SERIF_1_MAX = 8, // int, 8
	SERIF_2, // int, 9
	SERIF_2_MAX = 12, // int, 12
	END, // int, 13
}
[System.Serializable]
public enum EVENT_1_2	// Enum: int
{
	NARRATOR_1, // int, 0
	SERIF_1, // int, 1
	SERIF_1_MAX = 15, // int, 15
	END, // int, 16
}
[System.Serializable]
public enum EVENT_1_3	// Enum: int
{
	SERIF_1, // int, 0
	SERIF_1_MAX = 5, // int, 5
	END, // int, 6
}
[System.Serializable]
public enum EVENT_3	// Enum: int
{
	NARRATOR_1, // int, 0
	SERIF_1, // int, 1
	SERIF_1_MAX = 4, // int, 4
	END, // int, 5
}
