/*
 * Shows one letter of HudManager.lastConverted as a scaled label in a centred row. After a timed
 * wait it shrinks the letter and sends it off as an Orb toward the character's centerOfMass, with
 * a Stars effect following it. Init must run first: it sets the size, position, text and tween
 * registers, and Update does nothing until Init makes timerBeforeMove positive. OnDestroy bursts
 * the stars if they were spawned.
 */
using UnityEngine;

public class BigWord : MonoBehaviour {
	public float speed = 0;
	public float wait = 0;
	int wordSize;
	UILabel wordLbl;

	int index = 0;
	/// <summary>
	/// 文字の最終位置がindex0という風にするためのマイナスカウンタ
	/// </summary>
	int reverseIndex = 0;
	int wordMax = 4;

	TweenScale tweenScl;

	float timerBeforeMove = 0;
	float moveTime = 0;

	Transform stars = null;
	
/// <summary>
/// Init this instance.
/// </summary>
	public virtual void  Init ( int idx  ){
		index = idx;
		
		// With 5 letters, index 1 gives reverseIndex 4 and the last letter gets 1.
		reverseIndex =	Singleton< HudManager >.Instance.lastConverted.length - index;
		
		wordSize= (int)Utils.GetFrameX( 0.25f );
		// Each letter beyond wordMax shrinks the size by a further factor of 0.85, so 6 letters
		// give 0.85^2, about 0.72 of the base size.
		if(Singleton< HudManager >.Instance.lastConverted.length > wordMax) wordSize = (int)( wordSize *Mathf.Pow(0.85f,Singleton< HudManager >.Instance.lastConverted.length - wordMax) );
		transform.localScale = Vector3.one * wordSize;
		
		// speed*(index+1) + speed*(length-index) equals speed*(length+1) for every index, so all
		// letters start moving at the same moment; only the Orb time value below differs per
		// letter.
		timerBeforeMove = speed * (index+1) + speed * reverseIndex + wait;
		moveTime = 0.3f;
		
		// Letters are centred on GetFrameX(0), one scale width apart: with 3 letters, indexes 0, 1
		// and 2 sit at -1, 0 and +1 widths.
		transform.localPosition = new Vector3(
												Utils.GetFrameX(0) -transform.localScale.x * (Singleton< HudManager >.Instance.lastConverted.length - 1) / 2.0f + transform.localScale.x * index,
												-Screen.height / 2 + (Singleton< HudManager >.Instance.grid.bg.localScale.y - Grid.BG_MARGIN) + 25,
												0
												);
		
		wordLbl = (UILabel)GetComponent("UILabel");
		wordLbl.depth = 20;
		wordLbl.text =  System.Convert.ToChar(Singleton< HudManager >.Instance.lastConverted[index]) + string.Empty ;
		
		TweenInit();
	}
	
	public virtual void  Start (  ){
	}
/// <summary>
/// Update this instance.
/// </summary>
	public virtual void  Update (  ){
		// The countdown pauses while WordEffect.loading is set.
		if(timerBeforeMove > 0 && !WordEffect.loading)
		{
			timerBeforeMove -= Time.deltaTime;

			if(timerBeforeMove <= 0)
			{
				stars = Singleton< PrefabPool >.Instance.AddTo("Stars",Singleton< Manager >.Instance.gameRoot);
				HudFollower mt = (HudFollower)stars.GetComponent("HudFollower");
				mt.Init(transform);
				stars.SendMessage("Play","Follow");
				stars.SendMessage("SetDuration",2.0f);
			
				Orb obj = (Orb)GetComponent("Orb");

				tweenScl.Reset();
				tweenScl.from = new Vector3(wordSize,wordSize,1);
				tweenScl.to = new Vector3(wordSize*0.5f,wordSize*0.5f,1);
				tweenScl.duration = 0.3f;
				tweenScl.enabled = true;
			
				Transform BDK = Singleton< Manager >.Instance.chara.centerOfMass;
				// The time value is speed*reverseIndex + wait + moveTime, so letters nearer the
				// end of the word get a smaller value.
				obj.InitObject(
					new Vector2(transform.localPosition.x,transform.localPosition.y)
					,BDK
					,speed * reverseIndex + wait + moveTime
					,-1
					,Color.white
					,new Vector2(0,0)
				);
			}
		}
	}

	public virtual void  TweenInit (  ){

		tweenScl = transform.GetComponent("TweenScale") as TweenScale;
		tweenScl.from = new Vector3(wordSize*2,wordSize*2,1);
		tweenScl.to = new Vector3(wordSize,wordSize,1);
		tweenScl.duration = 0.3f;

		float[] setArg = new float[2]{0,speed * (index + 1)};
		transform.SendMessage("SetRegister",setArg);
		float[] setArg2 = new float[2]{1,speed * reverseIndex + wait + moveTime * 0.8f};
		transform.SendMessage("SetRegister",setArg2);

		transform.SendMessage("StartSequence",0);

	}

	public virtual void  OnDestroy (  ){
		if(stars != null){
			stars.SendMessage("Play","Burst");
		}
	}

	public virtual void  Main (  ){}
}
