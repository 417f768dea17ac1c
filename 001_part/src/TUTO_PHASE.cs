using UnityEngine;

/// <summary>
/// Members run in tutorial order from START to END; EVOLUTION and GACHA sit after END and are
/// marked unimplemented.
/// </summary>
[System.Serializable]
public enum TUTO_PHASE {
	START,						//チュートリアルスタート時
	PANEL,						//パネル移動（進む）説明
	PANEL_TRY,					//パネル移動誘導
	COLOR_PANEL,				//パネルカラー説明
	SECOND_WAVE,				//WAVE2説明
	MAINMAP,					//マップ周り説明
	EQUIP,						//装備周り説明
	EQUIP_BACK,					//マップから戻る誘導
	NEXT_QUEST,					//次クエストへすすめる誘導
	CHARASET,					//パーティ編成周り説明
	SECOND_BATTLE,				//戦闘編集説明
	GET_HIT,					//被ダメージ説明
	GET_DAMAGE,					//ダメージ受け完了
	THIRD_BATTLE,				//3戦目説明 & 敵の攻め激化
	SPECIAL_WORD,				//タイトルコール必要性説明
	SUMMON,						//パーティー呼び出し説明
	END,						//チュートリアルエンド
	
	/// <summary>
	/// Kept after END so adding them never renumbers the walked phases.
	/// </summary>
	EVOLUTION,					//（今回未実装）進化説明
	GACHA						//（今回未実装）ガチャ説明
}
