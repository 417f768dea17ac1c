/*
 * Steps a title screen through phases. ShowTitle activates the handle, plays the title music only
 * on its first call, and advances the phase. Skip at phase 1 snaps the logo tweens to their end
 * and plays the PressStart tween at once. Skip at phase 2 fades to black, plays sound 3 and stops
 * the music. Skip does nothing at any other phase.
 */
using UnityEngine;

[System.Serializable]
public class Title : MonoBehaviour
{
	private int phase;
	public Transform handle;
	
	public virtual void ShowTitle ()
	{
		handle.gameObject.SetActive(true);
		if(phase == 0)
			Singleton<SoundManager>.Instance.PlayBGM("Title");
		phase++;
	}
	
	public virtual void Skip ()
	{
		if (phase == 1)
		{
			// Sample(1, true) jumps each tween to its final state, and disabling it stops it from
			// playing on.
			int j = 0; Component[] components = handle.Find("Logo").GetComponentsInChildren(typeof(UITweener)); for (int count = components.Length; j < count; j++) {(components[j] as UITweener).Sample(1, true); (components[j] as UITweener).enabled = false;}
			((GameObject.Find("PressStart").transform.GetChild(0).GetComponent("UITweener") as UITweener)).delay = 0;
			((GameObject.Find("PressStart").transform.GetChild(0).GetComponent("UITweener") as UITweener)).Reset();
			((GameObject.Find("PressStart").transform.GetChild(0).GetComponent("UITweener") as UITweener)).Play(true);
			phase = 2;
		}
		else if (phase == 2)
		{
			Singleton<HudManager>.Instance.Flash(1, Utils.FLASH_LAYER_FRONT, Color.black, FLASH_TYPE.TO_COLOR);
			Singleton<SoundManager>.Instance.PlaySound(3);
			Singleton<SoundManager>.Instance.StopBGM();
			phase = 3;
		}
	}
	
	public virtual void Main ()
	{
	}
}
