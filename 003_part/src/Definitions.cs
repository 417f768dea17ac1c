using System;

/// <summary>
/// Grades are ordered by value from NONE (0) to GOLD (3), so a grade can be compared numerically.
/// </summary>
[Serializable]
public enum TREASURE_BOX_TYPE{
	NONE = 0,
	BRONZE = 1,
	SILVER = 2,
	GOLD = 3,
}

[Serializable]
public enum TREASURE_CONTENT_TYPE{
	NONE = 0 ,				
	MONEY_SMALL , 			//小銭袋
	UNUSED_TYPE_2,			//500円
	MONEY_MEDIUM,			//中銭袋
	UNUSED_TYPE_4,			//1000円
	UNUSED_TYPE_5,			//1500円
	MONEY_BIG,				//大銭袋
	CRYSTAL_SMALL , 		//小クリスタル
	CRYSTAL_MEDIUM,			//中クリスタル
	CRYSTAL_BIG,			//大クリスタル
	UNIT,					//ユニット
}

/// <summary>
/// A dropped treasure's content, numbered as TREASURE_CONTENT_TYPE: the ids Stage.PickupDrop returns
/// and Settings.getTreasureColor colours. 0 drops nothing.
/// </summary>
[Serializable]
public enum TREASURE_TYPE{
	MONEY = 1,				//MONEY_SMALL
	MONEY_MULTI2 = 3,		//MONEY_MEDIUM
	MONEY_MULTI5 = 6,		//MONEY_BIG
	ORB_SMALL,				//CRYSTAL_SMALL
	ORB_MEDIUM,				//CRYSTAL_MEDIUM
	ORB_BIG,				//CRYSTAL_BIG
	ITEM,					//UNIT
}

[Serializable]
public enum TUTORIAL{
	FIXED_LETTERS_1 = 0 ,	//固定文字1　アタック
	FIXED_LETTERS_2,	//固定文字2　パープル
	
	TUTORIAL_1,				//二回攻撃　弓
	TUTORIAL_2,				//ダメージ強化
	TUTORIAL_3 ,			//防御　盾
	TUTORIAL_4,				//反撃
	TUTORIAL_5,				//移動妨害
	TUTORIAL_6,				//速度強化
	TUTORIAL_7,				//アタック→武器
	TUTORIAL_8,				//ハンマー
	TUTORIAL_9,				//石化毒
	TUTORIAL_10,			//麻痺暗闇
	TUTORIAL_11,			//全体攻撃
	TUTORIAL_12,			//呪い
	TUTORIAL_13,			//混乱　秘薬
	TUTORIAL_14,			//復活
	TUTORIAL_15,			//魂を捧げて召喚
	TUTORIAL_16,			//金を捧げて召喚
	TUTORIAL_17,			//魂奪還

	TUTORIAL_201,			//ハート
	TUTORIAL_202,			//DF上昇
	TUTORIAL_203,			//DF+ダメージ半減
	TUTORIAL_204,			//毒→AT上昇
	TUTORIAL_205,			//石化・麻痺→DF上昇

	TUTORIAL_301,			//おとしあな
	TUTORIAL_302,			//一部屋全体
	TUTORIAL_303,			//2行
	TUTORIAL_304,			//ハンマー2連
	TUTORIAL_305,			//レア落とし穴
	TUTORIAL_306,			//開けてろ
	TUTORIAL_307,			//麻痺・暗闇・呪い・石化・毒　→弱化
	TUTORIAL_308,			//閉じてろ
	TUTORIAL_309,			//混乱→ダメージ
	TUTORIAL_310,			//マイナス→強化
	TUTORIAL_311,			//アタック→召喚
	TUTORIAL_312,			//時の指旅人
	TUTORIAL_313,			//クリスタル・お金
	TUTORIAL_314,			//ハードモード
	TUTORIAL_315,			//武器進化
	TUTORIAL_316,			//ペット
	TUTORIAL_317,			//ペット2
	TUTORIAL_318,			//徳操
	TUTORIAL_319,			//徳操ゲージ
	TUTORIAL_320,			//とくそう
	TUTORIAL_321,			//エンド
	TUTORIAL_322,			//暗闇を貫け

}

[Serializable]
public enum TWEEN_COMMAND{
	PLAY = 0,
	REWIND,
	WAIT,
	DURATION,
	NOTIFY,
	DESTROY,
	RESET,
	UNLINK,
	EASING,
	YIELD,
	MESSAGE,
	LOOP,
	DELAY,
	FLIP,
}

[Serializable]
public enum UNIT_STATUS{
	NONE = 0,
	
	HP,		//ヘルス・ポイント
	AT,		//アタック・タージ
	DF,		//ディフェンス
	HL,		//ヘタレ度
	
	SK,		//スキル値
}

[Serializable]
public enum UNIT_TYPE{
	NONE = 0,
	CHARA = 1,
	WEAPON = 2,
	PET = 3,
}

[Serializable]
public enum VOICE{
	ATTACK1 = 0,
	ATTACK2,
	ATTACK3,
	ATTACK4,
	SPECIAL_WORD,
	SUMMON,
	DAMAGE,
	VICTORY,
	GAMEOVER,
}

[Serializable]
public enum WEAPON_TYPE{
	SWORD = 0,
	HAMMER,
	SPEAR,
	BOW,
	GUN,
	MORNING,
	UNARMED,
		
	NONE = 99,
}

[Serializable]
public enum WORDEFFECT_TARGET{
	NONE = 0,
	PLAYER,
	CURRENT,
	ALL,
	
	SUMMON,
	SPIRIT,
	/// <summary>
	/// When FRIEND is used, the attacker has to be set as the unit the effect is attached to.
	/// </summary>
	FRIEND,		//添付するユニットからみた味方全員。盾使用した場合のペット達　使用時は攻撃者に付与ユニットの設定を行う
	CHARACTER,
	ENEMY,
	ENEMY_SINGLE,
	ENEMY_WHOLE,
	GROUND,
	SPIRIT_FRIEND,
	TARGET,
}

[Serializable]
public enum WORDEFFECT_TYPE{		
	ATTACK,			//攻撃力
	DEFENSE,		//防御力
	SPEED,			//速度
	DAMAGE,			//ダメージ
	
	FX,				//エフェクト
	CHANCE,			//ラックスキル発動
	COUNTER,		//反射
	GUARD,			//ガード
	
	BEAST,			//獣人化
	POISON,			//毒
	BLACKOUT,		//盲目
	CURSE,			//呪い
	
	CHAOS,			//混乱
	ATROPHY,		//矮化
	FREEZE,			//石化
	SEAL,			//沈黙
	
	PARALYSIS,		//麻痺
	WAIT,			//待機
	FILL,			//穴埋め
	HEAL,			//回復
	
	DAMAGE_MOD,		//補正値　ダメージ
	DAMAGE_MOD_LEVEL,//レベル補正値　ダメージ
	COMBO_ADD,		//コンボ補正値　追加
	COMBO_LOCK,		//コンボ補正値　固定
	
	ATTACK_ADD,		//攻撃力　加算
	HEAL_ADD,		//ヒール　加算
	COLOR_ADD,		//属性強化　アタック時の色追加
	FIXED_DAMAGE,	//固定ダメージ
	
	
	PERCENT_DAMAGE,	//％ダメージ
	SUMMON,			//召喚
	TURN,			//固定ターン
	DRAIN,			//吸収
	
	TREASURE_TO_CRYSTAL,	//クリスタルに変化宝箱の中身
	TREASURE_MONEY_ADD, 	//お金増加率
	ABSORBER,
	ADD_SUMMON,
	ATTACK_DOWN,
	ATTACK_KILL,
	ATTACK_KILL_PERCENT,
	ATTACK_MODE,
	ATTACK_MODIFIER,
	ATTACK_RATE_TEXT,
	ATTACK_UP,
	BEASTMODE,
	BONUS,
	BUTTERFLY_ORB,
	COIN_ADD_BATTLE,
	COMBO,
	COUNTER_ATTACK,
	DAMAGE_CLASS_RATE,
	DAMAGE_INTERNAL,
	DAMAGE_RATE,
	DARK,
	DARK_DRAIN,
	DEFENCE_DOWN,
	DEFENCE_MODE,
	DEFENCE_RATE_TEXT,
	DEFENCE_UP,
	DEFENSE_MODIFIER,
	DELAY,
	ENEMY_ATK_COUNT,
	ENEMY_ATTACK_BAR_NO_SKIP_BACK,
	ENEMY_ATTACK_BAR_SKIP_BACK,
	GUARD_MODE,
	HEALHP,
	MOVEMENT_MODIFIER,
	PICK,
	PIERCING,
	PLAYER_STATE_MODIFIER,
	POWER_RATE,
	PUNISHER,
	RECOVER_RATE,
	REGENERATION,
	REPEATER,
	SHIELD,
	SILENCE,
	SLOW,
	SPEED_DOWN,
	SPEED_RATE_TEXT,
	SPEED_UP,
	STOP,
	STUN,
	TIME,
	TREASURE_CRYSTAL,
	VAMPIRE,
	STASIS = FREEZE,	// an enemy's freezing attack: the ice barrier over the grid
}
