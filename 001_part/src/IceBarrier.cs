using UnityEngine;

[System.Serializable]
public class IceBarrier : MonoBehaviour
{
	public UISprite layer0, layer1, layer2;
	public kh shake;
	
	/// <summary>
	/// Each phase takes 11 taps because the counter has to drop below zero; the third phase change
	/// breaks the barrier.
	/// </summary>
	private int counterMax = 10;
	private int counter = 10;
	private int phase;
	
	public virtual void OnPress (bool isPressed)
	{
		if (isPressed)
		{
			//Part of the render is out of there
			Transform tSpark = Singleton<PrefabPool>.Instance.Instantiate("IceSparkle");
			
			//Store the position of the spark animation
			tSpark.position = Camera.main.ScreenToWorldPoint(UICamera.lastTouchPosition + new Vector2(0, Screen.height / 4 + 50));
			// Z is zeroed so the spark stays on the UI plane whatever depth the camera conversion
			// gives.
			tSpark.position = new Vector3(tSpark.position.x, tSpark.position.y, 0);
			
			//Engaging the video work shake
			shake.ReShake(15f, 0.3f, true);

			//Switch the image
			counter = counter - 1;
			if (counter < 0)
			{
				phase = phase + 1;
				
				counter = 10;
				if (phase == 1)
					layer1.enabled = true;
				else if (phase == 2)
					layer2.enabled = true;
				else if (phase == 3)
				{
					//Thick Ice Bokai
					Singleton<PrefabPool>.Instance.Instantiate("IceExplosion");
					//Flash
					Singleton<HudManager>.Instance.Flash(0.2f, Utils.FLASH_LAYER_FRONT, Color.white);
					// Breaking the barrier also clears the ICE status icon on the character.
					Singleton<Manager>.Instance.chara.icon.SendMessage("RemoveEffect", (int)STATUS.ICE);
					//Destroyed itself
					Destroy(this.gameObject);
				}
			}	
		}
	}
}
