/*
 * Greys out and locks the pause button while play isn't running, and otherwise lets a release
 * pause time and open the pause menu. Blocked means a modal is open, the game or timer hasn't
 * started, or the wave is over. Update calls Activate only when this blocked state differs from
 * locked, so the colour changes only on transitions.
 */
using UnityEngine;

[System.Serializable]
public class PauseButton : MonoBehaviour {
	public bool locked;
	
	private UISprite spr;
	private bool test = true;
	
	public PauseButton () {}
	
	public virtual void Start () {
		spr = GetComponent("UISprite") as UISprite;
	}
	
	public virtual void Update () {
		test =
		ModalManager.activated
		|| !Singleton<Manager>.Instance.started
		|| !TimeManager.started
		|| Singleton<Manager>.Instance.wave.IsOver();
		
		if (!locked && test)
			Activate(false);
		else if (locked && !test)
			Activate(true);
	}
	
	public virtual void OnPress (bool isPressed) {
		if ((ModalManager.activated || locked) || (!Singleton<Manager>.Instance.started || !TimeManager.started || Singleton<Manager>.Instance.wave.IsOver()))
			return;
		
		if (isPressed)
			spr.color = Color.yellow;
		else {
			spr.color = Color.white;
			
			// The press acts on release only, and only if time isn't already paused, so a release
			// can't open a second pause menu.
			if (!TimeManager.paused) {
				Singleton<TimeManager>.Instance.Pause(true);
				
				Singleton<ModalManager>.Instance.Show(
				    MODAL_TYPE.MENU_PAUSE,
				    transform,
				    false
				);
			}
		}
	}
	
	public virtual void OnFocus () {
		Singleton<TimeManager>.Instance.Pause(false);
		StartCoroutine(Singleton<HudManager>.Instance.OnFocus(true));
	}
	
	public virtual void Activate (bool on) {
		spr.color = !on ? new Color(0.5f, 0.5f, 0.5f) : Color.white;
		locked = !on;
	}
	
	public virtual void Main () {}
}
