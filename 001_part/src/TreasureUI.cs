/*
 * Animates one reward box chosen by id from HudManager.drops; ids past the end deactivate the box.
 * Start picks the skin and content and increments RewardMenu.boxState. Update waits a staggered
 * delay while RewardMenu.phase is 1, opens the box, then after 0.5 s reveals the content and
 * decrements boxState. ForceOpen reveals the content at once and hides the box parts.
 */
using UnityEngine;

[System.Serializable]
public class TreasureUI : MonoBehaviour
{
	public  int id;
	public  Transform @base;
	public  Transform lid;
	public  ParticleSystem effect;
	public  UISprite item;
	public  UILabel itemLbl;
	public  Transform icon;
	public  UISprite iconSpr;
	public  Transform bg;
	
	private  float timer;
	private  TreasureContent tc;
	private  bool unitType;
	private  float showTimer;
	private  bool finished;
	
	public virtual void Start ()
	{
		if (id < Singleton<HudManager>.Instance.drops.length)
		{
			tc = ((TreasureContent)Singleton<HudManager>.Instance.drops[id]);
			// Boxes open in turn, e.g. id 0 after 0.1 s and id 2 after 0.5 s.
			timer = 0.1f + id * 0.2f;
			RewardMenu.boxState++;
			// Colors 2 and 3 swap in alternate box sprites; any other value keeps the prefab's
			// sprites.
			if (tc.color == 2)
			{
				(@base.GetComponent("UISprite") as UISprite).spriteName = "box-2b";
				(lid.GetComponent("UISprite") as UISprite).spriteName = "box-2a";
			}
			else if (tc.color == 3)
			{
				(@base.GetComponent("UISprite") as UISprite).spriteName = "box-1b";
				(lid.GetComponent("UISprite") as UISprite).spriteName = "box-1a";
			}
			switch(tc.type)
			{
			// Type 10 shows a unit icon named by param, hidden until the reveal. The other handled
			// types hide the item sprite and label until then.
			case 10:
				item.enabled = false;
				itemLbl.text = "";
				iconSpr.spriteName = "" + tc.param;
				icon.gameObject.SetActive(false);
				unitType = true;
				break;
			case 1:
			case 3:
			case 6:
				item.enabled = false;
				itemLbl.enabled = false;
				item.spriteName = "money";
				// Types 1, 3 and 6 show the money sprite with param followed by a currency suffix.
				itemLbl.text = tc.param + "銭";
				icon.gameObject.SetActive(false);
				break;
			case 7:
				item.enabled = false;
				itemLbl.enabled = false;
				item.spriteName = "item-3";
				itemLbl.text = "x" + tc.param;
				icon.gameObject.SetActive(false);
				break;
			case 8:
				item.enabled = false;
				itemLbl.enabled = false;
				item.spriteName = "item-3";
				itemLbl.text = "x" + tc.param;
				icon.gameObject.SetActive(false);
				break;
			case 9:
				item.enabled = false;
				itemLbl.enabled = false;
				item.spriteName = "item-3";
				itemLbl.text = "x" + tc.param;
				icon.gameObject.SetActive(false);
				break;
			}
		}
		else
			this.gameObject.SetActive(false);
	}
	
	public virtual void Update ()
	{
		// The countdown runs only in reward phase 1, so the boxes wait until that phase starts.
		if(timer > 0 && RewardMenu.phase == 1)
		{
			timer -= Time.deltaTime;
			if (timer <= 0)
			{
				timer = 0;
				@base.SendMessage("StartSequence",20);
				lid.SendMessage("StartSequence",20);
				effect.Play();
				showTimer = 0.5f;
			}
		}
		if (showTimer > 0)
		{
			showTimer -= Time.deltaTime;
			if (showTimer <= 0)
			{
				// finished tells ForceOpen that the content is already revealed.
				finished = true;
				showTimer = 0;
				RewardMenu.boxState--;
				if (unitType)
					icon.gameObject.SetActive(true);
				else
				{	
					item.enabled = true;
					itemLbl.enabled = true;
				}
				bg.gameObject.SetActive(true);
			}
		}
	}
	
	public virtual void ForceOpen ()
	{
		if(!finished)
		{
			if (unitType)
				icon.gameObject.SetActive(true);
			else
			{	
				item.enabled = true;
				itemLbl.enabled = true;
			}
		}
		@base.gameObject.SetActive(false);
		lid.gameObject.SetActive(false);
		effect.gameObject.SetActive(false);
	}
	
	public virtual void Main ()
	{
	}
}
