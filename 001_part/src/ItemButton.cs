using UnityEngine;

[System.Serializable]
public class ItemButton : MonoBehaviour
{
	public int type = 0;
	
	private UISprite sprite;
	private TweenPosition tween;
	
	public virtual void Start ()
	{
		sprite = (UISprite)GetComponent("UISprite");
		tween = (TweenPosition)GetComponent("TweenPosition");

		SetType(ITEM_TYPE.NONE);
	}
	
	/// <summary>
	/// 0 (NONE) hides the button and disables its collider; any other type replays the entrance
	/// tween and picks sprite "button-item"+type.
	/// </summary>
	public virtual void SetType (ITEM_TYPE t)
	{
		type = (int)t;
		
		if (type == 0)
		{
			sprite.enabled = false;
			collider.enabled = false;
		}
		else
		{
			tween.Reset();
			tween.enabled = true;
			sprite.enabled = true;
			collider.enabled = true;
			sprite.spriteName = "button-item" + type;
		}
	}
	
	/// <summary>
	/// Same as SetType but without restarting the entrance tween.
	/// </summary>
	public virtual void ResetType (ITEM_TYPE t)
	{
		type = (int)t;
		
		if (type == 0)
		{
			sprite.enabled = false;
			collider.enabled = false;
		}
		else
		{
			sprite.enabled = true;
			collider.enabled = true;
			sprite.spriteName = "button-item" + type;
		}
	}

	public virtual void OnPress(bool isPressed)
	{
		if (TutorialManager.itemLock) return;
		if (!TimeManager.started && !TutorialManager.activated) return;

		if (isPressed)
		{
			var v = 25f;
			Vector3 pos = transform.localPosition;
			pos.y = v;
			transform.localPosition = pos;

		}
		else
		{
			var v = 0f;
			Vector3 pos = transform.localPosition;
			pos.y = v;
			transform.localPosition = pos;
			// Runs on release: the effect runs first, then the button empties, so it is used once
			// per item.
			Execute();
			SetType(ITEM_TYPE.NONE);

			TutorialManager.Trigger(TUTO_TRIGGER.USE_ITEM);
			transform.parent.SendMessage("UseItem");
		}
	}
	
	public virtual void Execute()
	{
		Orb o = null;

		switch (type)
		{
		case 1:
			// Type 1 sends six orbs to the summon button.
			o = (Orb)Singleton<PrefabPool>.Instance.Instantiate("Orb").GetComponent("Orb");	//생성
			o.transform.parent = transform.parent.parent;
			o.Init(transform.parent.localPosition,					//시작위치 설정
					Singleton<HudManager>.Instance.summonButton.localPosition,			//종료위치 설정
					1,										//애니매이션의 빠르기
					6,										//몇개의 구슬을 만들것인지
					new Color(116f/255f,53f/255f,238f/255f));			//구슬의 색
			break;

		case 2:
			//Restored HP
			o = (Orb)Singleton<PrefabPool>.Instance.Instantiate("Orb").GetComponent("Orb");
			o.transform.parent = transform.parent.parent;
			//Continue to the rate of 1 Second
			o.InitObject(transform.parent.localPosition,		//Start Position
			             Singleton<Manager>.Instance.chara.centerOfMass,		//The position from which the propelled
			             1,										//The speed of the
			             7,										//The beads will be one number
			             new Color(88f/255f,238f/255f,53f/255f),	//Color of Beads
			             new Vector2(0f, 1.5f));					//The force applied to go up to 1.5 the size of the
			break;

		case 3:
			//Attack Up item effect
			o = (Orb)Singleton<PrefabPool>.Instance.Instantiate("Orb").GetComponent("Orb");
			o.transform.parent = transform.parent.parent;
			
			o.InitObject(transform.parent.localPosition,
			             Singleton<Manager>.Instance.chara.centerOfMass,
			             1,
			             8,
			             new Color(216f/255f,13f/255f,13f/255f),
			             new Vector2(0f, 1.5f));
			break;
		}
	}
}
