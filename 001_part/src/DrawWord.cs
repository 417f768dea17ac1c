/*
 * Shows the word being built from msg_buf and shrinks it when it grows long. On Reset, when the
 * grid's lastResult is set, it copies the word to a second box and plays an animation there.
 */
using UnityEngine;
using UnityScript.Lang;

public class DrawWord : MonoBehaviour {
	public UILabel display_box;
	public Transform drawScaler;
	
	public UILabel display_box2;
	public Transform drawScaler2;
	
	float Wsize = Screen.width / 640.0f;
	[System.NonSerialized]
	public static int WORD_MAX = 6;
	[System.NonSerialized]
	public static int BOX_MAX = 6;
	UISprite sprite;
	float startScale;

	public DrawWord (){}

	// Use this for initialization
	public virtual void  Start (  ){
		
		// startScale is captured once so that each update restores the original size.
		startScale = display_box.transform.localScale.x;
		
	}

	public virtual void UpdateDisplay (Array msg_buf){
		string name = string.Empty;
		foreach ( object o in msg_buf) {
			name += o;
		}
		display_box.text = name;
		display_box.transform.localScale = Vector3.one * startScale;
		
		// Above WORD_MAX letters the scaler shrinks in proportion: 8 letters give 6/8 = 0.75.
		if(Singleton< HudManager >.Instance.grid.wordNum > WORD_MAX)
			drawScaler.transform.localScale = Vector3.one * WORD_MAX / Singleton< HudManager >.Instance.grid.wordNum;
		else drawScaler.transform.localScale = Vector3.one;
	}
	public virtual void  Reset (  ){
		
		if(Singleton< HudManager >.Instance.grid.lastResult){
			display_box2.text = display_box.text;
			drawScaler2.BroadcastMessage("StartSequence",0);
		}
		
		display_box.text = string.Empty;
	}
	
	public virtual void ChangeWord ( string word  ){
		display_box.text = word;
	}

	public virtual void  Main (  ){}
}
