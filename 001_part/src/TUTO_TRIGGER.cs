using UnityEngine;

/// <summary>
/// Serialized by index, so new triggers belong at the end to keep existing assigned values.
/// </summary>
[System.Serializable]
public enum TUTO_TRIGGER {
	GAME_ENTER_WAIT,			//スタート直後の待ち
	TEXT_OVER,					//テキスト表示完了
	TUTO_PHASE_CHANGE,			//指示フラグ変更
	MISS,						//ミスした時
	ATTACK,						//攻撃した時
	STORY,						//ストーリー会話情報変更
	CLEAR_LAST_CHAR,			//最後の１文字を消した時
	CLEAR_ALL_CHAR,				//全ての文字を消した時
	ENEMY_ATTACK,				//敵が攻撃してきた時
	ENEMY_DEAD,					//敵が倒された時
	SPECIAL_WORD,				//ストーリー用限定語を発動させた時
	USE_ITEM,					//アイテムを使用した時
	SUMMON,						//パーティーを呼んだ時
	/// <summary>
	/// Unlike BUTTON_PRESSED, this press is flagged for tutorial use only.
	/// </summary>
	PRESSED,					//ボタンが押された時（TUTO専用注意!）
	LOADING_OVER,				//ロード処理完了
	
	MAP_LOADED,					//マップシーンがロードされた時
	EQUIP_MENU,					//装備ボタンが押された時（装備一覧開いたとき）
	UNIT_LIST,					//所持武器リスト内の武器をクリックしたとき
	MENU_OVER,					//メニュー表示処理完了
	MAP_BUTTON_PRESSED,			//マップボタンが押された時
	QUEST_LIST_LOADED,			//クエスト情報ロード完了
	CHARASET_LOADED,			//パーティ編成シーンがロードされた時
	CHARASET_FLICKED,			//パーティ編成のキャラ１を押された時
	QUEST_START_PRESSED,		//クエスト開始ボタンを押された時
	
	BUTTON_PRESSED,				//ボタンが押された時
	/// <summary>
	/// Marked unimplemented but still holds its index, so removing it would shift UNIT_SELECTED and
	/// later members.
	/// </summary>
	EVOLUTION_OVER,				//(今回未実装)進化
	FRIEND,						//(今回未実装)協力者使用
	
	UNIT_SELECTED,				//パーティ編成で武器を装備させた時
	GACHA_MENU_LOADED,			//ガチャメニューがロードされた時
	GACHA_STARTED,				//ガチャ開始
  GACHA_RESULT				//ガチャ結果表示
}
