/*
 * Animates a HUD arrow in two phases. Its position tween flies it to the enemy hit target's HUD
 * point; it then follows that target, triggers the attack and, half a second later, runs its color
 * tween, whose end destroys it. Both tweens call OnAnimOver, and phase tells which one finished.
 */
using UnityEngine;

[System.Serializable]
public class Arrow : MonoBehaviour
{
	float timer;
	int phase;
	
	public virtual void Start ()
	{
		TweenPosition tweenPos = (TweenPosition)GetComponent ("TweenPosition");
		tweenPos.eventReceiver = gameObject;
		tweenPos.callWhenFinished = "OnAnimOver";
		
		// The destination is converted from world to HUD space once, at start, so it reflects
		// where the hit target was then.
		tweenPos.to = Utils.WorldToHUD (Singleton<Manager>.Instance.enemy.hitTarget);
		
		
		
		TweenColor tweenColor = (TweenColor)GetComponent ("TweenColor");
		
		tweenColor.eventReceiver = gameObject;
		tweenColor.callWhenFinished = "OnAnimOver";
	}
	
	public virtual void Update ()
	{
		if (timer > 0) {
			timer -= Time.deltaTime;
			// When the 0.5 s delay set in OnAnimOver runs out, phase 1 starts the color tween; its
			// finish callback then reaches OnAnimOver with phase 1.
			if (timer <= 0) {
				timer = 0;
				
				MonoBehaviour script = null;
				if (phase==1) {
					script = (MonoBehaviour)GetComponent ("TweenColor");
					script.enabled = true;
				}
			}
		}
	}
	
	public virtual void OnAnimOver ()
	{
		if (phase == 0) {
			phase = 1;
			
			HudFollower script = (HudFollower)GetComponent ("HudFollower");
			script.enabled = true;
			script.Init (Singleton<Manager>.Instance.enemy.hitTarget);
			
			Singleton<Manager>.Instance.OnNotify (NOTIFICATION.ATTACK_PERFORM);
			Singleton<Manager>.Instance.chara.SlashDown ();
			
			timer = .5f;
		} else if (phase == 1) {
			Destroy (gameObject);
		}
	}
	
}
