/*
 * Friend high-score row: FillData reads the friend at an index in N_Quest_Hiscore.data.friends and
 * shows the name with さん, the score with pt, and an avatar sprite named by its number.
 */
using UnityEngine;
using System;

[Serializable]
public class List_Quest_Hiscore : MonoBehaviour
{
	public UILabel					lbl_name_friend;										// friendの名前
	public UILabel					lbl_score_friend;					
	public UISprite					spr_ava_friend;

	public void Start()
	{
	}

	public void FillData( int seq ) {
		lbl_name_friend.text			= "" + N_Quest_Hiscore.data.friends[ seq ].name + "さん";
		// For example, a highscore of 1500 shows "1500pt".
		lbl_score_friend.text			= "" + System.Convert.ToInt32( N_Quest_Hiscore.data.friends[ seq ].highscore ) + "pt";
		spr_ava_friend.spriteName		= "" + System.Convert.ToInt32( N_Quest_Hiscore.data.friends[ seq ].avatar );
	}
}
