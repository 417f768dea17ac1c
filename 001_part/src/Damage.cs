/*
 * Shows a damage number that merges repeated hits. Later Init calls add to the total, enlarge the
 * label and count it up over 0.3 seconds in Update.
 */
using UnityEngine;

public class Damage : MonoBehaviour {

	bool init = false;
	int before = 0;
	int after = 0;

	float timer = 0;
	float duration = 0.3f;
	
	bool isLast;
	UILabel lbl;
	string prefix;
	
	float scale = 1.0f;
	
	public Damage (){}
	
	
	// Use this for initialization
	public virtual void  Start (  ){
	}
	
	public virtual void Init ( string pre, int nDamage , Color color, bool last ){
		// before == 0 marks the first hit. A first hit of 0 leaves it at 0, so the next call is
		// again taken as the first.
		if(this.before == 0){
			this.prefix = pre;
			this.lbl = (UILabel)this.GetComponent("UILabel");
			
			this.before = nDamage;
			this.after = nDamage;
		} else {
			this.after += nDamage;
			this.timer = this.duration;
			
			this.scale += 0.1f;
		}
		
		this.lbl.text = prefix + nDamage;
		this.lbl.depth = 15;
		
		TweenColor tc = (TweenColor)this.GetComponent("TweenColor");
		tc.from = color;
		
		this.lbl.color = color;
		
		color.a = 0;
		
		tc.to = color;
		
		this.isLast = last;
		
		this.transform.parent.localScale = scale * Vector3.one * Utils.SCREEN_RATIO();
		
		if(last)this.SendMessage("StartSequence",0);
	}
	
	// Update is called once per frame
	public virtual void  Update (  ){
		
		if(timer > 0) {
			timer -= TimeManager.deltaTime;
			
			// Lerp(after, before, t) runs from before to after as timer falls: going from 100 to
			// 150, the halfway point shows 125.
			this.lbl.text = this.prefix + Mathf.Round(Mathf.Lerp(this.after,this.before,timer/this.duration));
			
			if(timer<=0){
				timer = 0;
				this.before = this.after;
				
				this.lbl.text = this.prefix + this.after;
			}
			
		} else {
			// Only the last number drifts up, at 100 units per second, and only after counting
			// ends.
			if(this.isLast)this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y + 100 * Time.deltaTime, this.transform.localPosition.z);
		}
		
	}
	
	public virtual void  Main (  ){}
}
