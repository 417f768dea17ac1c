/*
 * Quest-list row: Init takes the quest header at an index in Stage.headers and, for quest types 1
 * to 5, sets the background sprite through a helper inherited from YuGUI.
 */
using UnityEngine;
using System;

[Serializable]
public class ListItem : YuGUI
{
	public			UISprite			img_bg;					// BG

	public			UISprite			img_quest_type;			// クエストのタイプ
	public			UISprite			img_new;				// new

	public			UISprite			img_hard_Lv;			// 難易度LV
	public			UISprite			img_hard_Lv_star;		// 難易度アイコン

	public			UISprite			img_clear;				// クリアー
	
	public			UILabel				lbl_ap_num;				// APの数

	public			UILabel				lbl_reward;				// 報酬金額
	public			UILabel				img_reward;				// なか

	public			UISprite			img_Hiscore;			// ハイスコア関係
	public			UISprite			lbl_Hiscore;			// ハイスコア関係

	public virtual void Init( int seq )
	{
		qD	= Stage.headers[ seq ];
		
		// Any other type keeps the background sprite the prefab already has.
		if ( 1 <= qD.type && qD.type <= 5 )
			img_bg.spriteName = getQuestBGImageNamge( qD.type );
	}


	/// <summary>
	/// Header from the last Init call.
	/// </summary>
	private QuestDescriptor qD;
}
