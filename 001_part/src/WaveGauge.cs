/*
 * Watches WaveController.completionDisplay each frame. When it starts changing, it switches the
 * boss window off and shows an enemy index/count label. When it stops changing, it lights the boss
 * window and hides the label if completion has reached 1.
 */
using UnityEngine;

[System.Serializable]
public class WaveGauge : MonoBehaviour
{
	private UISprite gauge;
	private UISprite boss;
	private UILabel label;
	private float lastValue;
	private bool moving;
	
	public virtual void Start ()
	{
		boss = (UISprite)(transform.FindChild("Boss").GetComponent("UISprite"));
		label = (UILabel)(transform.FindChild("WaveLabel").GetComponent("UILabel"));
	}
	
	public virtual void Update ()
	{
		float current = WaveController.completionDisplay;
		// lastValue starts at 0, so a nonzero value on the first frame counts as movement.
		if (lastValue != current && !moving)
		{
			boss.spriteName = "boss-window-off";
			label.text = Stage.GetEnemyIndex() + "/[ffd236]" + Stage.GetEnemyCount();
			label.gameObject.SetActive(true);
			moving = true;
		}
		else if (lastValue == current && moving)
		{
			if (current >= 1)
			{
				boss.spriteName = "boss-window-on";
				label.gameObject.SetActive(false);
			}
			moving = false;
		}
		lastValue = current;
		
	}
	
	public virtual void Main ()
	{
	}
}
