using UnityEngine;

	//// STORY_1_4_2_B
	///
	/// 暴走していない場合
	[System.Serializable]
	public enum STORY_1_4_2_B {
		/// <summary>
		/// Members number up from 0 in order, and Unity stores serialized enum fields by their int
		/// value, so inserting or reordering entries shifts every later index and changes saved
		/// values. END is always one past the last index, e.g. 14 here.
		/// </summary>
		SERIF_1, //2:登場ダッシュ
		NARRATOR_1,
		SERIF_2, //2:登場ジャンプ①
		SERIF_3, //2:登場ジャンプ②
		SERIF_4,//4の2:やるべき事だし当然
		SERIF_4_MAX,
		SERIF_5,//5の2:僕にしかできない事
		SERIF_5_MAX,
		SERIF_6, //6:0.5秒息をとめる
		SERIF_7, //7の2:終了
		/// <summary>
		/// SERIF_7 falls on 9 by count, so pinning SERIF_7_MAX to 11 leaves 10 unnamed inside
		/// SERIF_7's run, and SERIF_8 and SERIF_9 become 12 and 13.
		/// </summary>
		SERIF_7_MAX = 11,
		SERIF_8, //8:たんすの角の視界。
		SERIF_9, //9:ヒジリ暴走
		END
	}
	////  STORY_1_4_3_A
	[System.Serializable]
	public enum STORY_1_4_3_A : int{
		/// <summary>
		/// The indices are 0 to 5, and END is 6.
		/// </summary>
		SERIF_1,
		SERIF_2,
		SERIF_3,
		SERIF_4,
		SERIF_5,
		SERIF_6,
		END
	}
	////
	/// 暴走してない場合
	[System.Serializable]
	public enum STORY_1_4_3_B : int{
		SERIF_1,
		SERIF_2,
		SERIF_3,
		SERIF_4,
		END
	}
	////  STORY_1_4_4_A
	[System.Serializable]
	public enum STORY_1_4_4_A : int{
		/// <summary>
		/// A _MAX member is the next index after its base member, so SERIF_2 and SERIF_2_MAX are 1
		/// and 2, SERIF_5 and SERIF_5_MAX are 6 and 7, and END is 8.
		/// </summary>
		SERIF_1,//1しか見れない
		SERIF_2,
		SERIF_2_MAX,
		SERIF_3,//3
		NARRATOR_1,
		SERIF_4,//4
		SERIF_5,
		SERIF_5_MAX,
		END
	}
	////  STORY_1_4_4_B
	////
	/// 暴走してない場合
	[System.Serializable]
	public enum STORY_1_4_4_B : int{
		SERIF_1,
		SERIF_2,
		SERIF_2_MAX,
		SERIF_3,
		SERIF_4,
		SERIF_4_MAX,
		NARRATOR_1,
		END
	}
	////  STORY_1_4_5_A
	[System.Serializable]
	public enum STORY_1_4_5_A : int{
		/// <summary>
		/// NARRATOR_1 is counted like any line, so it takes 10 and pushes SERIF_8 to 11.
		/// </summary>
		SERIF_1, //2:「えみん」（反応なし）
		SERIF_1_MAX,//「えみん！」（反応なし）
		SERIF_2, //2の2:「えみん！」（2秒後反応）
		SERIF_3,//3:「エミです」（2秒後に反応）
		SERIF_4,
		SERIF_4_MAX,
		SERIF_5,//6:「で」
		SERIF_5_MAX,
		SERIF_6, //5の2:「きのうから」
		SERIF_7, //7:「大変だったんだねですぞ」
		NARRATOR_1,
		SERIF_8, //12の2:「暴走してて」
		SERIF_9, //14:寝る又はエミが起きる
		SERIF_9_MAX, //寝てる場合の台詞
		SERIF_10,
		END
	}
	//// STORY_1_4_5_B
	/// 暴走してない場合
	[System.Serializable]
	public enum STORY_1_4_5_B : int{
		/// <summary>
		/// Only the base and _MAX pairs take indices here: 0 and 1, 2 and 3, then SERIF_3 at 4.
		/// </summary>
		SERIF_1, //14の2:「えみん」（エミ起きてる）
		SERIF_1_MAX,//２の2:「えみん」（エミ寝てる）
		SERIF_2,//14の3:「エミです」
		SERIF_2_MAX,//2の3:「エミです」
		SERIF_3,//なんでまた
		END
	}
	//// STORY_1_4_6_A
	[System.Serializable]
	public enum STORY_1_4_6_A : int{
		SERIF_1, //1:なに聖フーディーン「ただいまです」
		SERIF_1_MAX, 
		SERIF_2,//2:フーお帰り
		SERIF_3,//3:エミ登場
		SERIF_3_MAX,
		SERIF_4,//5:なに聖フーディーン「わかります」
		SERIF_5,
		SERIF_6,//10:何者かを発見
		NARRATOR_1,
		SERIF_7,//12の2:「ハキにもライトニングできる力があります」
		/// <summary>
		/// SERIF_7 counts to 9, so the pinned 13 leaves 10 to 12 for SERIF_7's run. SERIF_8 is 14
		/// and SERIF_14 is 22, which makes END 23.
		/// </summary>
		SERIF_7_MAX = 13, 
		SERIF_8,//20:ステージを守るためにその隙に
		SERIF_9,
		SERIF_10,//40:0.5秒間息をとめる
		SERIF_11,//61:敵をチラ見
		SERIF_12,//62:「これぞまさに、ディーン道！」
		SERIF_12_MAX,
		SERIF_13,//62の2
		SERIF_13_MAX,
		SERIF_14, //71 :「あれれ？」
		END
	}
	//// STORY_1_4_7_A
	[System.Serializable]
	public enum STORY_1_4_7_A : int{
		SERIF_1, //ソロモンだ、ソロモンがいるぞ！
		/// <summary>
		/// The pin at 2 joins SERIF_1's run with the next index, so SERIF_2 is 3, SERIF_3 is 4 and
		/// END is 5.
		/// </summary>
		SERIF_1_MAX = 2,
		SERIF_2, //ほうほう
		SERIF_3, //エミットです
		END
	}
	//// STORY_1_4_8_A
	[System.Serializable]
	public enum STORY_1_4_8_A : int{
		SERIF_1, //4:エミに褒められて照れるフーディーン
		SERIF_2, //5:喜んでるまま、そのノリを継続した台詞を文脈上話す
		/// <summary>
		/// SERIF_2 counts to 1, so the pin at 3 spans 1 to 3. SERIF_3 is 4, SERIF_5_MAX is 7 and
		/// END is 8.
		/// </summary>
		SERIF_2_MAX = 3,
		SERIF_3,//6:エミが火を操れる台詞
		SERIF_4,//100:進む
		SERIF_5,//101:坂の頂点に着いたらエミ発見
		SERIF_5_MAX,
		END
	}
	//// STORY_1_4_9_A
	[System.Serializable]
	public enum STORY_1_4_9_A : int{
		SERIF_1,//2:状況がわからないので想像するはめに
		SERIF_2,//3:台詞的には今しか可能性がない
		SERIF_3,//4:ブライトの方を凝視する
		SERIF_4,//5:話を止めてくれない
		SERIF_5,//6:で
		SERIF_5_MAX, //7:きのうから
		SERIF_6,//8:台詞的には今しか可能性がない
		SERIF_7,//9:台詞的には今しか可能性がない
		SERIF_8,//11:は
		SERIF_9, //12:だいじょービンビンです
		END
	}
	[System.Serializable]
	public enum STORY_1_5_1_A : int{
		/// <summary>
		/// NARRATOR_1 comes first, so it takes 0 and SERIF_1 is 1.
		/// </summary>
		NARRATOR_1, //2:お菓子の家再び、
		SERIF_1,//3:「疲れた時には甘いの食べるですのよ！」
		SERIF_2,//11:エミを先に気付かせる
		SERIF_3,//300:「あ、あれ見て！」「なにっと！」
		SERIF_3_MAX,//「！」
		SERIF_4,
		SERIF_4_MAX,
		SERIF_5,//303:ハキ「危ないエミ離れて！」（台詞必要ならtxp）
		SERIF_6, //304:ハキ心実況「これはいかにあれは私の力によるものではありません、彼女自身の正体じゃい力だそうです、毒々しさは相変わらず」
		SERIF_7,//ー：結構な時間心実況、
		END
	}
	//// STORY_1_5_2_A
	[System.Serializable]
	public enum STORY_1_5_2_A : int{
		/// <summary>
		/// All 23 lines are plain sequential entries, 0 to 22, so END is 23.
		/// </summary>
		SERIF_1,//1:エミットがフーディーンにダッシュで急接近(08.00)
		SERIF_2,//の1:フーディーンが頭打って起きる（IN）
		SERIF_3,//2:フーディンが土下座して言い訳(IN)
		SERIF_4,//2の2:ハキがニヤける
		SERIF_5,//の3:ライバルキャラはそんなの許さねえとスナリ武弐につっかかるがエミちゃんから静止(ヌメル泥の王アウトリガー)
		SERIF_6,//の4:アウトリガーは現れた！！
		SERIF_7,//5:テロップ(08.42)
		SERIF_8,//の5:ディアルトと戦う気マンマン
		SERIF_9,//6:おかしな状況に盛り上がる二人
		SERIF_10,//7:エミットが気付く前の前振り
		SERIF_11,//の7:エミットの呟き
		SERIF_12,//8:ディアルトは見たことない物を見た
		SERIF_13,//9:「え、何？」
		SERIF_14,//の9:オネットとポルットが確認（こいつ、よく考えるとスナリ武弐と喋っていいのか）
		SERIF_15,//10:お前もディ系じゃねーかwあんたら声かぶってるw
		SERIF_16,//11:テロップ(08.44)
		SERIF_17,//11:熱と聖光が集まり始める
		SERIF_18,//12:[ー］放さんかいこの化物集中できねえ
		SERIF_19,//ー：こういう雑談
		SERIF_20,//13:と思った瞬間攻撃集中が解けた
		SERIF_21,//14:素直じゃなくても結局はいい人なんだよね
		SERIF_22,//15:アウトリガー二周目
		SERIF_23,//16:ディがいい人すぎる　
		END
	}
	////  STORY_1_5_3_A
	[System.Serializable]
	public enum STORY_1_5_3_A : int{
		SERIF_1,//0.5秒間息をとめる
		SERIF_2,//1の2:「なにしやがるコノヤロー」
		SERIF_3,//2:フーディーンの願望
		SERIF_4,//3:オネットの嗜虐
		SERIF_5,//左に戻した後、会話前の配置に戻す
		SERIF_6,//2:「逃がすかコノヤロー」
		SERIF_7,//3:台詞的には今しか可能性がない
		SERIF_8,
		SERIF_9,//5:ハキ心実況「まさに」
		SERIF_10,//6へ続き：「私にしかわからない境地、というのはこういうことなのでしょうか」
		/// <summary>
		/// This enum has no SERIF_11, so SERIF_12 is 10, not 11. Names above SERIF_10 are one more
		/// than their index.
		/// </summary>
		SERIF_12,//8:テロップ(08.46)
		SERIF_13,//8の2:ハキ非常に冷静にポルットを倒す
		SERIF_14,//9:二人の純粋な子供の雰囲気
		END
	}

	// STORY_1_6_1
	[System.Serializable]
	public enum STORY_1_6_1_A : int{
		SERIF_1,//1:ノーラ回想
		SERIF_2,//の2:奇声を発してヒビる
		SERIF_3,//の2っ目
		SERIF_4,//の2の2:ノーラ登場
		SERIF_5,//3:ディアルトの義務感
		SERIF_6,
		END
	}
	
	// ディアルト用の配列番号
	[System.Serializable]
	public enum STORY_1_6_2_A : int{
		SERIF_1, //うーん困りました　大丈夫ですか
		SERIF_2, //お二人のお名前教えてください。
		SERIF_3, //その件に関しましては
		SERIF_4, //相変わらずお強い
		SERIF_5, //私が気づかなかったはずがありません
		SERIF_6,
		SERIF_7,
		SERIF_8,
		SERIF_9,
		END
	}

	// エミっと用の配列番号
	[System.Serializable]
	public enum STORY_1_6_3_B : int{
		SERIF_1, //うーん困りました　あなたは、だれ？
		SERIF_2, //わたしはエミっとじゃぬ この人たち氏。めいりゅーとつきげつです
		SERIF_3, //もどってきてるの？
		SERIF_4, //どうして、ここに
		SERIF_5,
		SERIF_6,
		SERIF_7, //。。。
		SERIF_8,
		SERIF_9,
		END
	}
	
	// STORY_1_6_4_A
	[System.Serializable]
	public enum STORY_1_6_4_A : int{
		SERIF_1,
		SERIF_2,
		SERIF_3,
		SERIF_4,
		SERIF_5,
		SERIF_6,
		SERIF_7,
		SERIF_8,
		SERIF_9,	
		END
	}
	
	// STORY_1_6_5_A
	[System.Serializable]
	public enum STORY_1_6_5_A : int{
		SERIF_1, //全然タイプが違います	
		SERIF_2,//見た目が全然ダメだ
		SERIF_3,//同じ両生でなぜ	
		SERIF_4,
		SERIF_5,
		SERIF_6,
		SERIF_7,
		SERIF_8,
		SERIF_9,	
		SERIF_10,	
		SERIF_11,	
		SERIF_12,
		SERIF_13,
		SERIF_14,//使い方もプログラムされてた		
		SERIF_15, //見た目にウキウキ		
		END
	}
	
	// STORY_1_6_6_B
	[System.Serializable]
	public enum STORY_1_6_6_B : int{
		SERIF_1, //ジャマです	
		SERIF_2, //なにこれ？
		SERIF_3, //ねぇ、それなに？	
		SERIF_4,
		SERIF_5, //いきなり攻撃するとか
		SERIF_6,//うわ強い火
		SERIF_7,
		SERIF_8,
		SERIF_9,	
		END
	}
	
	// STORY_1_6_7_A
	[System.Serializable]
	public enum STORY_1_6_7_A : int{
		SERIF_1, //今度こそ見逃しません		
		SERIF_2,//あなたが何か知っているの
		SERIF_3,//威嚇攻撃
		SERIF_4,
		SERIF_5,//なにその顔腹立つ	
		SERIF_6,//残念です。手の内を知られては
		SERIF_7, //やっばいです殺される
		SERIF_8, //やっばいです殺される
		END
	}
	
	// ディアルト用のValue
	[System.Serializable]
	public enum STORY_1_6_7_B : int{
		SERIF_1, //全部思い出しました
		SERIF_2, //アルミナ村で一度だけ
		SERIF_3, //最初に会った時も火のエレメントを
		SERIF_4, //すべてを知るエミっとじゃぬ先輩
		SERIF_5, //まさか。。
		SERIF_6, //私に攻撃を放っていましたね
		END
	}
	
	// STORY_1_6_8_A
	[System.Serializable]
	public enum STORY_1_6_8_A : int{
		SERIF_1, //ダメだと言ったはずです
		SERIF_2, //人間に都合の良い神ですね
		SERIF_3,
		SERIF_4,//え？　突然何を！
		SERIF_5,
		SERIF_6,
		SERIF_7,//え、そう
		SERIF_8,
		SERIF_9,//何を言ってるんだよデタラメ
		SERIF_10,//私がこの世界に危険をもたらすとでも言うつもりですか
		SERIF_11,//ディアルトの方が
		SERIF_12,
		SERIF_13,
		SERIF_14,//フーが暴走して炭化させたパターン
		SERIF_15,
		SERIF_16,
		SERIF_17,
		SERIF_18,
		SERIF_19,
		SERIF_20,
		SERIF_21,
		SERIF_22,
		SERIF_23,
		SERIF_24,
		SERIF_25,
		SERIF_26,
		SERIF_27,//多分見せれない	
		END
	}
	
	// STORY_1_6_8_B
	[System.Serializable]
	public enum STORY_1_6_8_B : int{
		SERIF_1,
		SERIF_2,
		SERIF_3,
		SERIF_4,
		END
	}
	
	// STORY_1_7_1_A
	[System.Serializable]
	public enum STORY_1_7_1_A : int{
		SERIF_1,		
		SERIF_2,//火に弱いかにジャアク
		SERIF_3,
		SERIF_4,//最大限答えたじゃないですか	
		SERIF_5,//最大限答えたじゃないですか	
		SERIF_6,
		SERIF_7,		
		SERIF_8,
		SERIF_9,
		SERIF_10,
		SERIF_11,
		SERIF_12,
		SERIF_13,
		SERIF_14,
		SERIF_15,
		SERIF_16,
		SERIF_17,
		SERIF_18,
		SERIF_19,
		SERIF_20,	
		END
	}
	
	// STORY_1_7_2_A
	[System.Serializable]
	public enum STORY_1_7_2_A : int{
		SERIF_1, //え強すぎじゃね		
		SERIF_2,
		SERIF_3,
		SERIF_4,
		SERIF_5,//テーマ変更-1th	
		END
	}
	
	// STORY_1_7_2_B
	[System.Serializable]
	public enum STORY_1_7_2_B : int{
		SERIF_1, //おいボクを倒さずここを進めると思うなよ		
		SERIF_2, //来るぞ。中央突破してが無事に生き残れると思うな。。
		SERIF_3,//あのハゲなんか許せない
		SERIF_4, //なんとしてもエミちゃんを守る
		SERIF_5, //なに卑怯とか言っちゃってるわけ
		SERIF_6,
		SERIF_7,
		SERIF_8,
		SERIF_9,
		SERIF_10,//父さんのためにも
		SERIF_11,//2ー「おわっ外した」としてつかえた	
		END
	}
	
	// STORY_1_7_3_B
	[System.Serializable]
	public enum STORY_1_7_3_B : int{
		SERIF_1, //ゆるさねぇええていねいに倒してやんよ		
		SERIF_2, //うわ強い
		SERIF_3, //ふ、フン。前回は大人げない手を使いましたが今回は気合が違います	
		SERIF_4,
		SERIF_5, //よくそんな減らず口を	
		SERIF_6, //おムぇの描いたろくじゅういち白呉シンパじゃい力はムよ	
		SERIF_7, //面白い。いっそうのこと向かってこい	
		SERIF_8,
		SERIF_9,		
		END
	}
	
	// STORY_1_7_4_A
	[System.Serializable]
	public enum STORY_1_7_4_A : int{
		SERIF_1,//4th	
		SERIF_2,
		SERIF_3,
		SERIF_4,
		SERIF_5,
		SERIF_6,
		SERIF_7,
		SERIF_8,
		SERIF_9,
		SERIF_10,//うわ
		SERIF_11,//ボーク	
		END
	}
	
	// STORY_1_7_4_B
	[System.Serializable]
	public enum STORY_1_7_4_B : int{
		SERIF_1,//やーーーーーー		
		SERIF_2,//ウウg	
		SERIF_3,
		SERIF_4,//ギャアアア	
		SERIF_5, //クワアアア
		SERIF_6,
		SERIF_7,
		END
	}
	
	// STORY_1_7_5_A
	[System.Serializable]
	public enum STORY_1_7_5_A : int{
		SERIF_1, //おおそっかこいつらもいたな		
		SERIF_2, //おおおおおおおおおおお
		SERIF_3,
		SERIF_4,
		SERIF_5,
		SERIF_6,
		SERIF_7, //うわファランクス	
		SERIF_8,
		SERIF_9,//三方より
		SERIF_10,
		SERIF_11, //その上からシュリケン	
		SERIF_12,
		SERIF_13,
		SERIF_14,
		SERIF_15, //るる～
		SERIF_16,
		SERIF_17,
		SERIF_18,
		END
	}
	
	// STORY_1_7_6_A
	[System.Serializable]
	public enum STORY_1_7_6_A : int{
		SERIF_1,
		SERIF_2,	
		/// <summary>
		/// SERIF_3 to SERIF_5 are not declared, so SERIF_6 is 2. Every later name is four more than
		/// its index: SERIF_34 is 30 and END is 31.
		/// </summary>
		SERIF_6, //まずい今攻撃されたらぬとぬふ死ぬかもしれない
		SERIF_7,
		SERIF_8,
		SERIF_9,
		SERIF_10,
		SERIF_11,
		SERIF_12,
		SERIF_13,
		SERIF_14, //しようがなねぇな援護してやっか
		SERIF_15, //ぬとぬふ大丈夫ですか。
		SERIF_16,
		SERIF_17,
		SERIF_18,
		SERIF_19,
		SERIF_20,
		SERIF_21,
		SERIF_22,
		SERIF_23,
		SERIF_24,
		SERIF_25,
		SERIF_26, //声小さかったか	
		SERIF_27,
		SERIF_28,
		SERIF_29,
		SERIF_30,
		SERIF_31,
		SERIF_32,
		SERIF_33, //大丈夫ですか死んでませんこと
		SERIF_34, //すっこんでろ	
		END
	}
	
	// STORY_1_7_7_A
	[System.Serializable]
	public enum STORY_1_7_7_A : int{
		SERIF_1, //え	
		SERIF_2,
		SERIF_3,
		SERIF_4,
		SERIF_5,
		SERIF_6,
		SERIF_7,
		SERIF_8,
		SERIF_9,
		SERIF_10,
		SERIF_11,
		SERIF_12,
		SERIF_13,
		SERIF_14,//そう簡単に逃げられると思うなよ	
		END
	}
	
	[System.Serializable]
	public enum STORY_1_7_8_B : int{
		SERIF_1,	
		SERIF_2,
		SERIF_3,
		SERIF_4,
		SERIF_5,
		SERIF_6,
		SERIF_7,
		SERIF_8,
		SERIF_9, //ナイス
		SERIF_10,
		SERIF_11, //火達磨燃えてしまうがいいわ	
		SERIF_12,
		SERIF_13,
		SERIF_14,
		SERIF_15, //悪かったな	
		NARRATOR_1,
		END
	}
	
	[System.Serializable]
	public enum STORY_1_8_10_A : int{
		SERIF_1, //馬鹿お前とっとげぇ	
		SERIF_1_MAX,
		SERIF_2,
		SERIF_3,
		SERIF_3_MAX,
		SERIF_4,
		SERIF_5,
		SERIF_6,
		SERIF_7,
		END
	}
	
	[System.Serializable]
	public enum STORY_1_8_10_B : int{
		SERIF_1, //そう、お前さえ存在しなければ	
		SERIF_2,
		SERIF_3, //100直前
		SERIF_3_MAX, // 暴走
		SERIF_4, //タイマー
		SERIF_5,
		SERIF_6, //8の後二人の会話
		SERIF_7,
		SERIF_8,
		SERIF_9,
		SERIF_10,
		SERIF_11,
		SERIF_12,
		SERIF_13,
		SERIF_14,
		SERIF_15,
		SERIF_16,
		SERIF_17,
		SERIF_18,
		SERIF_19,
		SERIF_20,
		SERIF_21,
		SERIF_22,
		SERIF_23,
		SERIF_24,
		SERIF_25,
		SERIF_26,
		SERIF_27,
		SERIF_28,
		SERIF_29,
		END
	}
	
	[System.Serializable]
	public enum STORY_1_8_11_A : int{
		SERIF_1, //がが	
		SERIF_2,
		SERIF_3,
		SERIF_4,
		SERIF_5,
		SERIF_6,
		SERIF_7,
		SERIF_8,
		SERIF_9,
		SERIF_10,
		SERIF_11,
		SERIF_12,
		SERIF_13,
		SERIF_14,
		SERIF_15,
		SERIF_16, //0.5秒間息をとめる
		END
	}
	
	[System.Serializable]
	public enum STORY_1_8_11_B : int{
		SERIF_1, //どうやら力にまかせるしか	
		SERIF_2,
		SERIF_3, //え
		SERIF_4,
		SERIF_5,
		SERIF_6,
		SERIF_7,
		SERIF_8,
		SERIF_9,
		SERIF_10,
		NARRATOR_1,
		END
	}
	
	[System.Serializable]
	public enum STORY_1_8_1_A : int{
		SERIF_1,
		SERIF_2,
		SERIF_3,
		SERIF_4,
		SERIF_5, //そいつが
		SERIF_6,
		SERIF_7,
		SERIF_8,
		SERIF_9, //「えとさっきいた人だよね１」
		SERIF_10,
		SERIF_11,
		SERIF_12,
		SERIF_13,
		SERIF_14,
		SERIF_14_MAX,
		SERIF_15, //「は？どうすんだよ」
		SERIF_16,
		SERIF_17,
		SERIF_18,
		SERIF_19,
		SERIF_20,
		SERIF_21,
		SERIF_22,
		END
	}
	
	[System.Serializable]
	public enum STORY_1_8_2_A : int{
		SERIF_1, //正直死んで　楽になりたい
		SERIF_2,
		SERIF_3,//意味ない
		SERIF_4, //100「ん？…ハキ？　こっちに」
		END
	}
	
	[System.Serializable]
	public enum STORY_1_8_2_B : int{
		SERIF_1, //もう詰み？
		SERIF_2, //ここまでと
		SERIF_3,
		SERIF_4,//強い強い
		/// <summary>
		/// This enum has no END member, so its count cannot be read from END. The highest index is
		/// SERIF_5 at 4.
		/// </summary>
		SERIF_5, //100-1th「おい本番だぞくだらねぇ会話は後にしろ」
	}
	
	[System.Serializable]
	public enum STORY_1_8_3_B : int{
		SERIF_1, //ほんまですか
		SERIF_2, //な、なわけあるか
		SERIF_3, //せっかくですから死んで
		SERIF_4, //しないよ	
		SERIF_5, //たいへんです陽動作戦がバレてしまいました	
		SERIF_6,
		SERIF_7, //なんでやねん
		SERIF_7_MAX, //ー
		SERIF_8, //よっと
		NARRATOR_1,
		END
	}
	
	[System.Serializable]
	public enum STORY_1_8_4_A : int{
		SERIF_1, //いや逃げてどうすんだよこれシステム上逃げられねぇから
		SERIF_2,//言いたいことはわかるで
		SERIF_3, //エミ&ポルットの回想③（誰得）
		SERIF_4, //ー
		SERIF_5,
		SERIF_6, //違いますよ
		SERIF_7, //ー
		SERIF_8, //ー
		SERIF_9, //行きましょう勇気
		SERIF_10,
		SERIF_11, //来てるぞ
		SERIF_12,
		SERIF_13, //正直ここからは一瞬たりとも	
		SERIF_14,
		SERIF_15,
		END
	}
	
	[System.Serializable]
	public enum STORY_1_8_5_A : int{
		SERIF_1, //くっせより大きい音が出れば聞いてるもの
		SERIF_2,
		SERIF_3,
		SERIF_4,
		SERIF_5,
		SERIF_6, //先程からなんなのだ
		SERIF_7,
		SERIF_8,
		SERIF_9,
		SERIF_10,
		SERIF_11,
		SERIF_12, //深・パープルビート余裕	
		SERIF_13,
		SERIF_14, //言うな
		SERIF_15, //声小	
		SERIF_16,
		END
	}
	
	[System.Serializable]
	public enum STORY_1_8_6_A : int{
		SERIF_1, //ゆるさねぇぜてい寧に殺してやんよ
		SERIF_2,
		SERIF_3, //そ、そんなもの信じます
		SERIF_4, //ー
		SERIF_5,
		SERIF_6,
		SERIF_7,
		SERIF_8, //ー「やれやれ布石は打ってるつもり」
		SERIF_9, //え「ふ」
		END
	}
	
	[System.Serializable]
	public enum STORY_1_8_7_B : int{
		SERIF_1, //ゆるさねぇぜてい寧に殺してやんよ
		SERIF_2,
		SERIF_3, //。ん？
		SERIF_4,
		SERIF_5, //アーストリート先行配置
		/// <summary>
		/// This enum also has no END member. SERIF_6 is the last index, at 5.
		/// </summary>
		SERIF_6, //＃海溝
	}
	
	[System.Serializable]
	public enum STORY_1_8_8_A : int{
		/// <summary>
		/// SERIF_1_MAX and SERIF_11_MAX each take the next index after their base member, so
		/// SERIF_11 is 11, SERIF_11_MAX is 12 and END is 17.
		/// </summary>
		SERIF_1,
		SERIF_1_MAX,
		SERIF_2,
		SERIF_3,
		SERIF_4, //えっ何それこっちじゃないの
		SERIF_5,
		SERIF_6,
		SERIF_7,
		SERIF_8, //…そういうこと？
		SERIF_9,
		SERIF_10,
		SERIF_11,
		SERIF_11_MAX,
		SERIF_12,
		SERIF_13,
		SERIF_14,
		SERIF_15,
		END
	}
	
	[System.Serializable]
	public enum STORY_1_8_8_B : int{
		SERIF_1,
		SERIF_2,
		SERIF_3,
		SERIF_4,
		SERIF_5,
		SERIF_6,
		SERIF_7,	
		END
	}
	
	[System.Serializable]
	public enum STORY_1_8_9_A : int{
		SERIF_1,
		SERIF_1_MAX,
		SERIF_2,
		SERIF_3,
		SERIF_4, //なんだコイツと思ったら急に接近
		SERIF_5,
		SERIF_6,
		SERIF_7,
		SERIF_8,
		SERIF_9,
		SERIF_10,
		SERIF_11,
		END
	}
	
	[System.Serializable]
	public enum STORY_1_8_9_B : int{
		SERIF_1, //つけられ囲まれて
		SERIF_2,
		SERIF_3, //フによる悪夢
		END
	}
	
	[System.Serializable]
	public enum STORY_1_9_1_A : int{
		/// <summary>
		/// NARRATOR_1 and NARRATOR_1_MAX are 0 and 1. SERIF_1 is 2 and is pinned up to 12, which
		/// makes its run span 2 to 12. END is 13.
		/// </summary>
		NARRATOR_1, //エミット一人きりでお留守番・ソロモンが来た
		NARRATOR_1_MAX,
		SERIF_1, //気のせい？	
		SERIF_1_MAX = 12,
		END
	}
	[System.Serializable]
	public enum STORY_1_9_1_B : int{
		SERIF_1, //ソロモンだ、ソロモンがいるぞ！
		/// <summary>
		/// SERIF_1 spans 0 to 11, SERIF_2 and SERIF_2_MAX are 12 and 13, and END is 14.
		/// </summary>
		SERIF_1_MAX = 11,
		SERIF_2, //ほうほうほう
		SERIF_2_MAX,
		END
	}
	
	[System.Serializable]
	public enum STORY_1_9_2_A : int{
		SERIF_1, //ソロモンだ、ソロモンがいるぞ！
		/// <summary>
		/// This scene is a single run from 0 to 10, so END is 11.
		/// </summary>
		SERIF_1_MAX = 10,
		END
	}
	
	[System.Serializable]
	public enum STORY_1_9_3_A : int{
		SERIF_1, //我が友そろも君のソロモンへの伝言である
		/// <summary>
		/// The pins set the runs at 0 to 3, 4 to 12, 13 to 17 and 18 to 20, which makes END 21.
		/// Moving any pin changes where the next member starts.
		/// </summary>
		SERIF_1_MAX = 3,
		SERIF_2, //せめて301
		SERIF_2_MAX = 12,
		SERIF_3, //200\nそれでは予言の前に	
		SERIF_3_MAX = 17,
		SERIF_4, //震えあがりました、二度と逃げようとは思わん	
		SERIF_4_MAX = 20,
		END
	}
	
	[System.Serializable]
	public enum STORY_1_9_3_B : int{
		SERIF_1, //ふ貴様にもわからぬか、そろも氏の暗黒進化▲
		/// <summary>
		/// SERIF_1 spans 0 to 6, SERIF_2 and SERIF_2_MAX are 7 and 8, and END is 9.
		/// </summary>
		SERIF_1_MAX = 6,
		SERIF_2, //こ、怖かった」「間に合ってよかった！
		SERIF_2_MAX,
		END
	}
	
	[System.Serializable]
	public enum STORY_1_9_4_A : int{
		SERIF_1, //きゃあああああああああまじ無理やめてやめ
		/// <summary>
		/// The runs are 0 to 3 and 4 to 7, and END is 8.
		/// </summary>
		SERIF_1_MAX = 3,
		SERIF_2, //いだいいだい
		SERIF_2_MAX = 7,
		END
	}
	
	[System.Serializable]
	public enum STORY_1_9_4_B : int{
		SERIF_1, //ふふふ我が進化に逝かが見送る
		/// <summary>
		/// This is one run from 0 to 7, so END is 8.
		/// </summary>
		SERIF_1_MAX = 7,
		END
	}
	////======================================================================
	/// 表示テキストの配列番号   OK
	////======================================================================
	[System.Serializable]
	public enum TEXT:int { 
		/// <summary>
		/// Every label's number is its position in this list, counted from CHARA_1_NAME at 0.
		/// Adding an entry anywhere but the end shifts the number of every entry after it. Any text
		/// table indexed by these numbers has to keep the same order.
		/// </summary>
		CHARA_1_NAME,							// なになに　フーディン（１）
		CHARA_1_SHORT,							// なになに　フーディン（１・略称）
		CHARA_2_NAME,							// 善悪の偏れ【ディアルト】（２）
		CHARA_2_SHORT,							// 善悪の偏れ（２・略称）
		CHARA_3_NAME,							// 聖光毒【エミっとじゃぬ】（３）
		CHARA_3_SHORT,							// 聖光毒（３・略称）
		
		BUTTON_GIVEUP,							// 諦める			
		BUTTON_CONTINUE, 						// 続ける
		BUTTON_RETRY,							// リトライ
		BUTTON_CLOSE,							// 閉じる（段々表引くやつ用）
		ERROR_CONNECTION,						// 通信エラー
		ERROR_MAINTENANCE,						// しばらくお待ちください…サーバがパンク気味です
		BUTTON_NOTIFICATION_DETAIL,				// 詳しく見る
		BUTTON_BACK,							// 戻る
		TITLE_NOTIFICATION,						// お知らせ
		AGREEMENT,								// 頻繁に更新される「ポークット」につきまして利用者の皆様にはご不便をおかけして申し訳ありません、更新にご協力いただけない方はアプリ内で当社プライバシーポリシーをご確認いただき「利用規約に同意しない」ボタンを押してください。配線により現在のシステムでは更新の通知と利用規約のご確認という形になっております、ご協力の程よろしくお願いいたします
		BUTTON_AGREEMENT,						// 利用規約
		BUTTON_AGREEMENT_ACCEPT,				// 利用規約に同意する
		BUTTON_AGREEMENT_REFUSE,				// 利用規約に同意しない
		BUTTON_YES,								// はい
		BUTTON_NO,								// いいえ
		AGREEMENT_CONFIRM,						// 現在ポークット運営チームではブライト氏のニックネームを考案中です、ニックネームのご提案はよろしければポークット公式ウェブサイトへお願いいたします
		CAUTION,								// 注意
		INPUT_NAME_TITLE,						// 名前入力画面
		INPUT_NAME_DESC,						// お名前をお聞かせください
		BUTTON_OK,								// OKボタン
		AGREEMENT_ALERT,						// ブライト氏
		
		MENU_ENCYCLOPEDIA,						// ライブラリ
		MENU_STORY,								// 今までのは物語	
		MENU_CHANGE_NAME,						// ニックネーム変更
		MENU_INVITE,							// フレンド検索
		MENU_SERIAL,							// シリアル入力
		MENU_WEBSITE,							// 公式サイト
		MENU_DICTIONARY,						// 図鑑
		MENU_ITEM,								// 持ってないものが説明に出てきます
		MENU_OPTION,							// オプション
		MENU_INHERIT,							// 引き継ぎ
		MENU_HELP,								// チュートリアルでよく分からないかもしれないと思いましたので
		MENU_NOTIFICATION,						// すぐに消すお知らせを表示（ミドル規模メンテのお知らせなど
	
		INHERIT_ID,								// IDを入力してください
		INHERIT_PASS,							// パスワードを入力してください
		INHERIT_PASS2,							// パスワードをもう一度入力してください
		INHERIT_DESC,							// 入力してください
		BUTTON_SETTING,							// 設定
		BUTTON_COPY,							// コピー
		INHERIT_CAUTION,						// 忘れたら終了
		INHERIT_TRANSFER_TITLE,					// データ引き継ぎ
		INHERIT_TRANSFER,						// データ引き継ぎの確認
		BUTTON_CANCEL,							// キャンセル
		INHERIT_WRONG,							// 不正なアクセスを検出しました。ご不便をお掛けして申し訳ございませんが、データの引き継ぎが不正を防止できないので一応作りましたなんとなく後付けだけどコードは一番最初に組みました
		INHERIT_PASSWORD,                       // パスワード

		BUTTON_START,							// 次へボタン
		SELECT_AREA,							// エリアを選択してください
		SELECT_STAGE,							// ステージを選択してください
		SELECT_QUEST,							// クエストを選択してください
		SELECT_SET,								// 編成を確認してください
		
		CHARASET,								// 編成ボタン
		ATTACK,									// 攻撃
		DEFENSE,								// 防御
		HEAL,									// 回復
		SUMMON,									// 召還
		
		PRESENT_LIMIT,							// ○月○日○時まで
		PRESENT_UNIT,							// ユニットをプレゼント
		PRESENT_MONEY,							// 資金をプレゼント
		PRESENT_GET_ALL,						//　全て受け取りますか
		PRESENT_GET_NO_UNIT,					//　資金と宝石だけ受け取りますか
		PRESENT_ACCEPTED,						//　その場合宝石は本アプリ外でのみお使いいただけます
		PRESENT,								//　届いてます
		PRESENT_CONFIRM,						//　持ってたら資金かな
		PRESENT_ERROR1,							// まだクエストをクリアできない
		PRESENT_ERROR2,							// 編成数制限（17ユニット
		
		BUTTON_CHANGE,							// 変更ボタン
		CHANGENAME_NAME,						// xxxxxxx変更する名前
		CHANGENAME_CAUTION, 					// 変更には３０リンコ、本アプリ外での宝石が必要です　ご不便をお掛けして申し訳ありません
		NOTIFICATION_CHANGENAME_SUCCESS,			// 名前を変更しました
		
		FRIENDSSEARCH,							// フレンド検索
		FRIENDSSEARCH_TITLE,					// 検索
		FRIENDSSEARCH_EXPLAINED,					// フレンドキーまたはニックネームを入力してください（大文字小文字は無視	
		FRIENDSSEARCH_HELP,							// い場合は一語完全一致で検索を行います
		FRIENDSSEARCH_RESULT_TITLE,				// 検索結果
		FRIENDSSEARCH_RESULT_KEY,				// フレンドキー
		SEARCH_END,								// 検索終了
		REGISTER_COMPLETED,						// OpenServiceだったフレンド登録を以前に行ったことのある可能性のある昔の方が見たらセーフティで許可表示、違う場合も許可表示しても反響時の通信料金変わらないから許可でいいよもうめんどくさいしキーの誤入力とかで無駄な通信沢山するのも嫌だし
		REGISTER_REQUESTED,						// フレンドに登録しました　ご連絡お待ちしております
		REGISTER_UNREQUESTED,					// 自分にリクエストしたら**するぞ　フレンド検索
		/// <summary>
		/// This entry has no comment and sits in the friend-search group, yet it still takes the
		/// next number in sequence.
		/// </summary>
		PRESENT_GET_ALL_NO_UNIT,

		ITEM_LABEL_1,							// 資金（攻撃力アップ
		ITEM_LABEL_101,							// リンコ石（召還数アップ
		ITEM_LABEL_102,							// 宝石１０００個（消費APを減らす
		ITEM_LABEL_201,							// 内緒の氷室石（熱耐性付与
		ITEM_LABEL_202,							// ウニほど守れないネコの石（聖光耐性付与
		ITEM_LABEL_203,							// 暗黒スチームヅカ（攻撃力ダウン
		ITEM_LABEL_204,							// アップルをかじったユニコーン（成功熱量ＵＰ
		ITEM_LABEL_205,							// 多分一本はないはずの指（エミット齧られる
		ITEM_LABEL_301,							// 店主（？？？
		ITEM_LABEL_401,							// 公式ホームページがあります
		
		FRIENDSMENU_TITLE,						// にんげんの闇を見た
		FRIENDSMENU_REWORD_EVERYDAY,			// フレンドから毎日リンコ×２０もらえるからよかったら登録してね
		FRIENDSMENU_ABOUT_REFRESHTIME,			// 次に更新されるのは※時
		FRIENDSMENU_ABOUT_REGISTRY_REWORD,		// フレンド登録したらリンコ×１０もらえるからよかったらゲームで登録してね
		FRIENDSMENU_ABOUT_REGISTRY_30,			// 僕以外とフレンドになると３０リンコもらえるからよかったら友達一人に登録してね
		FRIENDSMENU_BUTTON_ADD,					// フレンド追加ボタン
	
		BUTTON_ON,								// 「オ ン」
		BUTTON_OFF,								// 「オフ」
		
		OPTION_RECOVER_AP,						// 「○○になったらお知らせ」
		OPTION_NOTICE,							// 「お届け物のお知らせ」
		OPTION_NOTICE_FRIENDS,					// 「フレンドからの招待のお知らせ」
		OPTION_BGM,								// 「ＢＧＭ」
		OPTION_SE,								// 「ＳＥ」
		OPTION_VOICE,							// 「ボイス」
		
		GASHAPON_PLAY_GASHAPON,					// 「ガチャをひく」
		GASHAPON_GASHAPON_PREMIUM,				// 「なんころがしゃ」
		GASHAPON_ABOUT_THIS_GASHAPON,			// 「排出確率と特典画像について」
		GASHAPON_PLAY_5000MONEY,				// 「宝石×５個で」
		GASHAPON_GASHAPON_NORMAL,				// 「通常なんころがしゃ」
		GASHAPON_PLAY_1500MONEY,				// 「資金1500ゴールドで」
		GASHAPON_ABOUT_REMAINDER,				// 「残りガシャ数」
		
		SHOP_BUY_BALL,							// 「ランダム召還≪リンコボール≫」
		SHOP_EXCHANGE_MONEY,					// 「宝石⇔資金交換」
		SHOP_REMAINDER,							// 残り	
	
		LIBRARY_BTN_CHAR,						// キャラクター
		LIBRARY_BTN_WEPON,						// つかいて
		LIBRARY_BTN_PET,						// そかんかかん
		
		STORY_BTN_MAIN,							// 「聖なる光に覆われる、エヴィルな基礎！」
		STORY_BTN_PROLOGUE,						// 「悪然を漂わせ、灰色のネーゲルが走る！」
	
		REWARD_TITLE,							// 「全ての敵を倒したぞ！」
		REWARD_QUEST_REWARD,					// リンコ点を獲得
		REWARD_ENEMY_COUNT,						//　敵を倒しました
		REWARD_EXP,								//　経験値を獲得しました
	
		REMIND_REMIND,							// リマインド
		REMIND_INQUIRY,							// お問い合わせ
		REMIND_TERMSOFSERVICE,					// ご利用規約
		REMIND_CREDIT,							// クレジット
		REMIND_RIGHT,							// 権利表記
		
		FRIENDSET,								// このユニットを変更するとリンコポイントも減りますがよろしいですか
		FRIENDSET_REWARD,						// フレンドとの変更ボーナスで手に入ったんです
		
		MENU_TITLE_SHOP,						// ショップ
		MENU_TITLE_FRIENDS,						// フレンド
		MENU_TITLE_GSHAPON,						// 召還
		MENU_TITLE_EQUIP,						// アイテム
		MENU_TITLE_MENU,						// メニュー
		
		GAMEOVER_MAIN, 							// 神の鞭を叩く力が奪われた！
		GAMEOVER_SUB,							// Apまたは体力がなくなりました…
		
		FRIEND_MISSION_TOPIC,					// 「ミッションテーマ」
		CLOSE_APP,								// close後off
		
		BUTTON_RECOVER,							// 回復
		BUTTON_BUY_JEWEL,						// 宝石購入
		BUTTON_LEVELUP_SELECT,					// レベルUP素材要選択（え	
		BUTTON_LEVELUP,							// レベルUP
		BUTTON_RELEVELUP,						// レベルD・

		TUTORIAL_501,							// ０　店
		TUTORIAL_502,							// ０　フレ
		TUTORIAL_503,							// ０　ガチャ
		TUTORIAL_504,							// ０　アイテム
		TUTORIAL_505,							// ０　メニュー
		TUTORIAL_506,							// １　説明省略
		TUTORIAL_507,							// ２　
		TUTORIAL_508,							// ３　
		
		/// <summary>
		/// ITEM_LABEL_3 is declared here, after the tutorial entries, not with the other ITEM_LABEL
		/// entries, so its number follows TUTORIAL_508.
		/// </summary>
		ITEM_LABEL_3,
		
		NGWORD,									// materiaだめ
		
		ERROR_DEACTIVATED,						// すごいいやだけどだめーって場合
		ERROR_INVITE,							// 招待エラー
		ERROR_VERSION_IOS,						// アプリバージョンエラー
		ERROR_VERSION_ANDROID,
		ERROR_LEVELUP_MAX,
		ERROR_LEVELUP_NOTENOUGH,
		GIVEUP_CONFIRM,							// 本当に諦めますか（０１１言わない
		ERROR_QUEST_TOO_EXPENSIVE,  // you don't have enough jewel
	
		/// <summary>
		/// DEBUG_PANEL's value equals the count of all entries before it. The labels after it take
		/// the numbers that follow, or the number of the entry they are set to.
		/// </summary>
		DEBUG_PANEL,	
		ALERT,
		BOOTOMPUP_COMMON_C,
		CANT_LEVELUP_REASON,
		CANT_LEVELUP_TITLE,
		COMMON_94,
		DETAIL_BACK_HOME,
		FRIEND_INVITE_2,
		GET_AP,
		INHERIT_SESSION_CAUTION,
		ITEM_SHOP,
		LOGIN_NAME_ASK_INVALID,
		MAP_GO_OK,
		MSG_SERVER_ERROR,
		NEW_INVITE_SUBMIT_GENERIC_ERROR,
		N_FRIEND_TODAY_CHALLENGE,
		N_MAINTENANCE,
		PD_BAN_USER_VIOLATED,
		SAVE_SESSION_INVALID,
		TEAM_EDITING,
		OK = BUTTON_OK,				// SubFooter labels its OK (TEXT)25
		PD_OK = BUTTON_OK,
		PD_DIALOG_OK = BUTTON_OK,
		YES = BUTTON_YES,
		CONFIRM__YES = BUTTON_YES,
		CLOSE = BUTTON_CLOSE,				// SerialInput labels its close (TEXT)9
		PD_CLOSE = BUTTON_CLOSE,
		RETURN = BUTTON_BACK,
		PD_BUY_87_7 = BUTTON_RETRY,				// the retry button of the connection error
		N_ERROR_CONNECTION = ERROR_CONNECTION,
	};
