/*
 * On release, the reload button shuffles the HUD grid, spends a turn and spins the reload
 * transform for 1.5 s. SetButton picks the sprite: 1 while pressed, 2 on release or while attacks
 * are blocked or a tutorial runs, and 0 otherwise. After a release, Update switches back to 0 on a
 * later frame once attacks are allowed.
 */
using UnityEngine;

[System.Serializable]
public class ReloadButton : MonoBehaviour {
    
	private bool release = true;
	private int oldType = -1;
	
	[System.NonSerialized]
	public static bool reloading;
	public Transform reload;
	public UISprite icon;
	
	private float buffer;
	private const float bufferMax = 0.5f;
	private float bufferOld;
	
	public virtual void Start () {
		SetButton (0);
	}
	
	public virtual void Update () {
		// buffer counts down after a reload, and reloading stays true until it reaches zero. A
		// negative remainder is reset to exactly 0 on the next frame, and OnPress needs that exact
		// 0.
		if (buffer > 0) {
			buffer -= TimeManager.deltaTime;
			float rotation = CUtils.BounceIn(buffer, 0, 1, bufferMax)*90;
			
			var rot = reload.localRotation;
			var rotEuler = rot.eulerAngles;
			rotEuler.z = rotation;
			rot.eulerAngles = rotEuler;
			reload.localRotation = rot;
			
			if (buffer <= 0)
				reloading = false;
		} else {
			buffer = 0;
			bufferOld = 0;
		}
		
		
		if (!Singleton<Manager>.Instance.attackAvailable || TutorialManager.activated) {
			if (2 != oldType)
				SetButton (2); 
		}else if (oldType != 0 && release) {
			SetButton (0);	
		}
	}

	#region GUI
	
	public virtual void OnPress (bool isPressed) {
		if (
		    TutorialManager.activated ||
		    !Singleton<Manager>.Instance.started ||
		    Singleton<Manager>.Instance.wave.IsAboutToEnd () ||
		    Singleton<Manager>.Instance.wave.IsOver () ||
		    !TimeManager.started ||
		    !Singleton<Manager>.Instance.attackAvailable ||
		    Singleton<HudManager>.Instance.openFactor != 0
		)
			return;
		
		
		if (isPressed) {
			SetButton(1);
			release = false;
		} else {
			SetButton(2);
			release = true;
		}
		
		// A reload fires only when buffer is 0, so a tap during the spin changes the sprite and
		// nothing else.
		if (!isPressed && buffer == 0) {
			buffer = bufferMax*3;
			Singleton<HudManager>.Instance.grid.Shuffle();
			reloading = true;
			Singleton<SoundManager>.Instance.PlayButton (8);
			Singleton<Manager>.Instance.wave.Broadcast("DecrementCounter");
			Singleton<Manager>.Instance.chara.UpdateSummonSkill();
			Singleton<Manager>.Instance.attackBuffer.Add (new AttackBufferCommand (BUFFER_COMMAND_TYPE.UPDATE_TURN, Singleton<Manager>.Instance.chara.transform, 0));
		}
	}
	
	public virtual void SetButton (int type) {
		UISprite spr = gameObject.GetComponent("UISprite") as UISprite;
		spr.spriteName = "button-reload-" + type; 
		oldType = type;
		
		// The icon has no pressed variant, so type 1 reuses icon 0 while the frame keeps sprite 1.
		if (type == 1)
			type = 0;
		icon.spriteName = "button-reload-icon-" + type;
	}
	#endregion

	public virtual void Main () {}
}
