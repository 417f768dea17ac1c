/*
 * Shows the combo count and chain multiplier on the HUD, driven each frame by
 * HudManager.comboCount, grid.chainCounter and comboTimer. Each change in comboCount to a nonzero
 * value spawns a ComboOrb and queues a 0.5 second timer. The displayed number rises by one only
 * when a timer expires, so the label trails the real count. Start creates the timer lists that
 * Update relies on.
 */
using UnityEngine;
using UnityScript.Lang;

public class Combo : MonoBehaviour {

	public UISprite handle;
	
	public UILabel lvl;

	public Transform chainParent;
	public UILabel chainLabel;

	public UISprite combo;

	int chaining = 0;
	
	int current;
	int display;

	
	float delay = 0.5f;
	
	/// <summary>
	/// timers holds the remaining seconds for each pending increment; garbage collects the indexes
	/// of expired timers during the loop.
	/// </summary>
	Array timers;
	Array garbage;

	float duration;
	float sizeTimer;
	float alpha;


	// Use this for initialization
	public virtual void  Start (  ){
		timers = new Array();
		garbage = new Array();
	}
	
	// Update is called once per frame
	public virtual void  Update (  ){
		transform.localPosition = new Vector3( transform.localPosition.x ,-Screen.height / 2 + (Singleton< HudManager >.Instance.grid.bg.localScale.y - Grid.BG_MARGIN),transform.localPosition.z);
		
		int dif = 0;
		
		// A change to zero resets and hides the display. Any other change adds exactly one timer,
		// however large the jump.
		if(this.current != Singleton< HudManager >.Instance.comboCount){
			dif = Singleton< HudManager >.Instance.comboCount - this.current;
			
			this.current = Singleton< HudManager >.Instance.comboCount;
			
			if(this.current == 0){
				
				this.display = 0;
				
				lvl.transform.parent.gameObject.SetActive(false);
				combo.gameObject.SetActive(false);
			} else {
				timers.Add(delay);
				
				Orb obj = (Orb)((Component)Singleton< PrefabPool >.Instance.Instantiate("ComboOrb")).GetComponent("Orb");
				obj.transform.parent = Singleton< HudManager >.Instance.hudParent;
				
				// The orb's start and end heights depend on whether openFactor is zero.
				if(Singleton< HudManager >.Instance.openFactor != 0)
					obj.Init( new Vector2(Utils.GetFrameX(0.35f),Utils.GetY(0)), new Vector2(Utils.GetFrameX(-0.22f),Utils.GetY(-0.5f)), 0.5f, -1, new Color(1,1,1));
				else	
					obj.Init( new Vector2(Utils.GetFrameX(0.35f),Utils.GetY(-0.35f)), new Vector2(Utils.GetFrameX(-0.22f),Utils.GetY(0.1f)), 0.5f, -1, new Color(1,1,1));
			}
		}
		
		// A chain starting from 0 plays sequence 0, and dropping back to 0 plays sequence 1. Each
		// new value is copied to chara.chainCount and shown as 1 plus 0.1 per chain, so chain 3
		// gives "x1.3".
		if(this.chaining != Singleton< HudManager >.Instance.grid.chainCounter){
			if(this.chaining == 0){
				chainParent.SendMessage("StartSequence",0);
				this.chaining = Singleton< HudManager >.Instance.grid.chainCounter;
				Singleton< Manager >.Instance.chara.chainCount = Singleton< HudManager >.Instance.grid.chainCounter;
				chainLabel.text = "x"+(1+ chaining * 0.1f);
			} else {
				if(Singleton< HudManager >.Instance.grid.chainCounter == 0) {
					this.chaining = 0;
					chainParent.SendMessage("StartSequence",1);
				} else {
					this.chaining = Singleton< HudManager >.Instance.grid.chainCounter;
					Singleton< Manager >.Instance.chara.chainCount = Singleton< HudManager >.Instance.grid.chainCounter;
					chainLabel.text = "x"+(1+ chaining * 0.1f);
				}
			}
		}
		
		float tm = new float();
		for(int i = 0;i < timers.length;i++){
			tm = (float)timers[i];

			// Timers are frozen while a MsgBox is shown.
			if(MsgBox.lastInstance == null) {
				tm -= TimeManager.deltaTime;
			}

			timers[i] = tm;
			
			if(tm < 0) {
				garbage.Add(i);
				
				this.display++;
				lvl.text = string.Empty + this.display;
				
				lvl.transform.parent.gameObject.SetActive(true);
				combo.gameObject.SetActive(true);
				
				lvl.transform.parent.SendMessage("StartSequence",0);
				
				sizeTimer = 0;
			}
		}
		
		// From the last, so that the indexes still to go do not shift.
		for(int g = garbage.length - 1; g >= 0; g--){
			timers.RemoveAt((int)garbage[g]);
		}
		garbage.Clear();
		
		// The fade follows the remaining combo time: comboTimer at half of comboDuration gives
		// EaseOut at 0.5.
		alpha = Utils.EaseOut(0,1.0f,Singleton< HudManager >.Instance.comboTimer / Settings.comboDuration);
		combo.color = new Color(combo.color.r, combo.color.g, combo.color.b, alpha);
		
		lvl.color = new Color(lvl.color.r, lvl.color.g, lvl.color.b, alpha);
	        
	}

	public virtual void  Main (  ){}
}
