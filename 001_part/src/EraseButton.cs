/*
 * Shows the erase button as disabled (2) when the grid buffer is empty or the tutorial forbids
 * erasing, pressed (1) while held, and idle (0) otherwise. On release it clears the last grid
 * entry and fires the tutorial trigger once the buffer becomes empty.
 */
using UnityEngine;

[System.Serializable]
public class EraseButton : MonoBehaviour {
	private int oldType = -1;
	private bool release = true;

	public UISprite icon;

	public void Start () {
		SetButton(2);
	}

	public void Update () {
		if ( 
			Singleton<HudManager>.Instance.grid.buffer.length < 1
			||
			!TutorialManager.EraseAvailable()
		){
			// release is false while the button is held, so the pressed look is not overwritten
			// each frame.
			if ( oldType != 2 && release ){
				SetButton( 2 );
			}
		}else{
			if ( oldType != 0 && release ){
				SetButton( 0 );
			}
		}
		
	}

	public void OnPress ( bool isPressed ) {
		if ( !TutorialManager.EraseAvailable() || ModalManager.activated ) return;

		if ( isPressed && Singleton<HudManager>.Instance.grid.buffer.length >= 1 ){
			release = false;
			SetButton( 1 );
		}else{
			release = true;
			icon.transform.parent.SendMessage("StartSequence", 0);
			SetButton( 0 );

			if ( !ModalManager.activated && Singleton<HudManager>.Instance.grid.buffer.length >= 1 ){
				Singleton<HudManager>.Instance.grid.ClearLast();

				if ( Singleton<HudManager>.Instance.grid.buffer.length == 0 ) TutorialManager.Trigger( TUTO_TRIGGER.CLEAR_ALL_CHAR );
			}
		}
	}

	public void SetButton ( int type ) {
		UISprite sprite = gameObject.GetComponent<UISprite>();
		sprite.spriteName = "button-erase-" + type;
		oldType = type;

		// In the pressed state the icon uses the same image as the idle state.
		if ( type == 1 ) type = 0;
		icon.spriteName = "button-erase-icon-" + type;
	}
}
