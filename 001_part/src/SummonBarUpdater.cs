/*
 * Each frame, copies the summonDisplay of the player's spirit, or of the friend's spirit when
 * friend is set, into the fill amount of the sibling UIFilledSprite.
 */
using UnityEngine;

[System.Serializable]
public class SummonBarUpdater : MonoBehaviour
{
	private UIFilledSprite gauge;
	public bool friend;
	public virtual void Start ()
	{
		gauge = (UIFilledSprite)GetComponent("UIFilledSprite");
	}
	
	public virtual void Update ()
	{
		if (friend)
			gauge.fillAmount = Singleton<Manager>.Instance.friendSpirit.summonDisplay;
		else
			gauge.fillAmount = Singleton<Manager>.Instance.spirit.summonDisplay;
	}
	
	public virtual void Main ()
	{
	}
}
