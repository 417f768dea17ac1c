using UnityEngine;
using System.Collections;

/// <summary>
/// A letter tile: fall, slide, fade, twinkle, spin and a magnetic wobble toward the drag point,
/// each run by its own timer in Update.
/// </summary>
[System.Serializable]
public class GridItem : MonoBehaviour
{
	public int index;					//Index number (for id)
										//Variables for location infomation
	public float x, y, w, h;			//Item parameters
	
	public int val;						//Item value (Character Code)
	public string val_str;				//Item value (String)
	
	private Color lastSelectionColor = new Color(0.9764706f, 0.9607843f, 0.5411765f);
	
	private GridStack stack;			//Parent Stack
	private Grid grid;					//Parent Grid
	
	public bool clicked;
	
	private float updatePos;
	private float updatePosTimer;
	private float updatePosTimerMax = Utils.ITEM_FALL_SPEED;
	
	public int bonusId;
	
	private float twinkle_timer;
	
	//Alpha Change Animaion Parameters
	private float startAlpha;					//Alpha starting value
	private float endAlpha;						//Alpha ending value
	private float nowAlpha;						//Current Alpha value
	
	private float alphaEndTime = 1f;			//Animation ending time
	private float alphaNowTime = 1f;			//Animation current time
	
	private bool alphaChange;					//Starting animation
	private int actionAfterFade;				//The action performed after the animation
	
	private bool slideDir = true;
	private float slidePos;
	
	private float slideTimer;
	private float slideTimerMax = Utils.HUD_OPEN_SPEED;
	
	public GameObject paralysis;
	
	public UISprite curtain, bg, circle;	//Card control object (dark color)
	public UILabel label;
	public Transform ball;
	
	private Color changeColor;					//Color after animation	
	private float glowingAlpha = 0.6f;			//Clicked value 

	private bool chainUseNewItems;			//Change adjoining card
	
	private bool hover;
	private Vector2 magneticDif;
	private Vector2 magneticStart;
	private float magneticTimer;
	private float magneticDuration = 0.25f;

	public virtual void Init(int id, float xPos, float size, GridStack parent)                    //Instance Generation (ID, X-axis position, card size, the parent instance)
	{
		x = xPos;												//xList[rowNum] Cards by value to designate X-axis
		index = id;												//Index value to replace the card number id
		w = h = size;											//Card in width, length is the same size
		stack = parent;											//Parent instance object designation
		grid = stack.grid;
		// Row position from the index: each row is one tile height above the bottom bar, so row 0
		// sits at the bottom.
		y = -Screen.height / 2 + w / 2 + id * w + Utils.BOTTOM_BAR_HEIGHT;	//Generating card outside the screen below (Drop)
		
		//Content value assigned by location values
		val = grid.GetContentValue(stack.index, index);
		// val is a character code; Convert.ToChar throws if it is outside the UTF-16 range.
		val_str = System.Convert.ToChar(val).ToString();

		//Card start-up position
		if (stack.index < 3)
			slidePos = x - Screen.width / 2;
		else
			slidePos = x + Screen.width / 2;
		
		//Card Location
		transform.parent.localScale = Vector3.one * (size / 100f);
		transform.parent.localPosition = new Vector3(x, y, 0);
		label.text = val_str;
		label.color = new Vector4(0,0,0,1);
		bg.depth = 1;
		label.depth = 3;
		circle.depth = 2;
		curtain.depth = 199;
		curtain.color = new Vector4(1f,1f,1f, nowAlpha);;

		bonusId = grid.GetBonus(stack.index, index);

		if (bonusId >= 0)
			circle.spriteName = "panel-circle" + (bonusId + 2);
	}

	public virtual void Start()
	{
	}

	public virtual void Update ()
	{
		if (twinkle_timer > 0)
		{
			twinkle_timer = twinkle_timer - TimeManager.deltaTime;
			
			if (twinkle_timer <= 0) twinkle_timer = 0;
			
			var v = Mathf.Sin(twinkle_timer * 20) * (twinkle_timer * 0.2f);
			Quaternion labelRotation = transform.parent.FindChild("Label").localRotation;
			labelRotation.z = v;
			transform.parent.FindChild("Label").localRotation = labelRotation;
		}

		//If a change in the drop position that activated
		if (updatePosTimer > 0)
		{
			updatePosTimer = updatePosTimer - TimeManager.deltaTime;
			// Eases from updatePos to y as the timer runs down; the final frame snaps to y exactly
			// below.
			var v = Utils.Interpolate(updatePos, this.y, 1 - Mathf.Sin(updatePosTimer / updatePosTimerMax * Mathf.PI/2));
			Vector3 pos = transform.parent.localPosition;
			pos.y = v;
			transform.parent.localPosition = pos;
			
			if (updatePosTimer <= 0)
			{
				updatePosTimer = 0;
				pos = this.transform.parent.localPosition;
				pos.y = this.y;
				this.transform.parent.localPosition = pos;
			}
		}
		
		if (slideTimer > 0)
		{
			slideTimer = slideTimer - TimeManager.deltaTime;
			
			if (slideDir)
			{
				// The third argument falls from 1 to 0, so the tile moves from x toward slidePos;
				// the end snap puts it at slidePos.
				var v = Mathf.SmoothStep(slidePos,
									x,
									slideTimer/slideTimerMax);

				Vector3 pos = transform.parent.localPosition;
				pos.x = v;
				transform.parent.localPosition = pos;
			}
			else
			{
				var v = Mathf.SmoothStep(x,
									slidePos,
									slideTimer/slideTimerMax);
				
				Vector3 pos = transform.parent.localPosition;
				pos.x = v;
				transform.parent.localPosition = pos;
			}
			
			if (slideTimer <= 0)
			{
				slideTimer = 0;
				Vector3 pos = transform.parent.localPosition;
				if (slideDir)
					pos.x = slidePos;
				else
					pos.x = x;
				transform.parent.localPosition = pos;
			}
		}
		
		//Changing the colors on the active
		if (alphaChange)
		{
			// Computed before the time advance, so a negative alphaNowTime set by WhiteOn or RedOn
			// holds startAlpha as a delay.
			nowAlpha = Mathf.SmoothStep(startAlpha,			//Starting Alpha
												endAlpha,				//End of the Alpha
												(alphaNowTime / alphaEndTime));	//Time/End Time of Current Progress
			
			alphaNowTime = alphaNowTime + TimeManager.deltaTime;

			//Animation Termination Handling End
			if (nowAlpha == endAlpha)
			{
				nowAlpha = endAlpha;
				alphaChange = false;
				
				//The action after animation
				if (actionAfterFade == 1)
				{
					label.text = val_str;
					UISprite uiSprite = (UISprite)transform.GetComponent("UISprite");
										
					bonusId = grid.GetBonus(stack.index, index);
					
					if (bonusId >= 0)
						circle.spriteName = "panel-circle" + (bonusId + 2);
					else
						circle.spriteName = "panel-circle";
					WhiteOff();
				}
				else if (actionAfterFade == 2)
				{
					// 2 is set only for the last tile of a red flash, so Submit runs once per
					// sequence.
					Singleton<HudManager>.Instance.Submit(false);
				}
			}
			
			curtain.color = new Vector4(changeColor.r, changeColor.g, changeColor.b, nowAlpha);
		}
		else if(clicked) 
			curtain.color = new Vector4(1f,1f,1f, glowingAlpha);

		if (hover)
		{
			// Drag is in screen pixels with the origin at a corner; adding half the screen turns
			// the tile's centred local position into the same space.
			var ico = Singleton<Manager>.Instance.drag - (Vector2)(transform.parent.localPosition + new Vector3(Screen.width / 2, Screen.height / 2));

			// Half the gap each frame, so the label follows the finger with lag; the circle moves
			// at 0.6 of that for depth.
			magneticDif = (ico - magneticDif) * 0.5f;

			label.transform.localPosition = magneticDif;
			circle.transform.localPosition = magneticDif * 0.6f;
			
			magneticTimer = magneticDuration;
			magneticStart = magneticDif;
		}
		else if (magneticDif != Vector2.zero)
		{
			magneticTimer -= TimeManager.deltaTime;

			// magneticTimer is used directly as the Lerp factor, so the return takes
			// magneticDuration seconds only while that is at most 1.
			magneticDif = Vector2.Lerp(Vector2.zero, magneticStart, magneticTimer);

			label.transform.localPosition = magneticDif;
			circle.transform.localPosition = magneticDif * 0.6f;
		}

		if (spin > 0)
		{
			spin -= TimeManager.deltaTime;
			
			if (spin <= 0)
			{
				spin = 0;
				// At the end the y angle is set to 0 rather than 360 so the tile lands flat.
				var v = 0;
				var dir = transform.parent.localRotation;
				var ang = dir.eulerAngles;

				ang.y = v;
				dir.eulerAngles = ang;
				transform.parent.localRotation = dir;
			}
			else
			{
				var v = (1-spin/spinMax) * 360;
				var dir = transform.parent.localRotation;
				var ang = dir.eulerAngles;
				
				ang.y = v;
				dir.eulerAngles = ang;
				transform.parent.localRotation = dir;
			}
		}
	}
	
	public virtual void Reset()
	{
		clicked = false;
		hover = false;
		AlphaReSet();
	}
	
	/// <summary>
	/// Release is handled before the guards below so hover always clears and the ball sequence
	/// starts even when input is blocked.
	/// </summary>
	public virtual void OnPress (bool isPressed)
	{
		if (!isPressed)
		{
			hover = false;

			if (TimeManager.started)
				ball.SendMessage("StartSequence", 0);
		}
		
		if (!TimeManager.started && !TutorialManager.activated) return;
		if (ModalManager.activated) return;
		if (!AttackButton.activated) return;
		if (ReloadButton.reloading) return;

		//Clicked or release if the pre-button locks
		if (isPressed)
		{
			if (!locked)
				hover = true;

			// Pressing an already selected tile deselects it instead of selecting it again.
			if (clicked)
			{
				TutorialManager.Trigger(TUTO_TRIGGER.CLEAR_LAST_CHAR);

				Clear();
			}
			else
			{
				clicked = true;
				grid.OnAction(stack.index, index, true);
				PushButton();
				
			}
		}
	
		
	}
	
	public virtual void Clear()

	{
		Reset();

		//Cancel (release) the buttons on the 
		grid.OnAction(stack.index, index, false);
		PutButton();
	}
	
	public virtual void Twinkle()
	{
		if (!clicked)
			twinkle_timer = 1;
	}
	
	//Terminate the instance
	public virtual IEnumerator Clean(int delay)
	{
		grid.DeleteBonusCharacters(stack.index, index);

		if (grid.lastResult)
		{
			yield return new WaitForSeconds(0.1f * delay);
			Singleton<PrefabPool>.Instance.AddTo("FX_explode", Singleton<HudManager>.Instance.hudParent, transform.parent.localPosition);
		}
		
		Destroy(transform.parent.gameObject);
	}
	
	//Change ID on the remaining card
	public virtual void SetNewId(int id)
	{
		index = id;															//ID number Replace
		y = -Screen.height / 2 + w / 2 + id * w + Utils.BOTTOM_BAR_HEIGHT;	//To change the location (Location value is dependent on the ID, so when the ID changes, the position should be changed together)
		updatePos = this.transform.parent.localPosition.y;					//DropAnimation Current Position (when animated, the GridItem instance is running)
		updatePosTimer = updatePosTimerMax;									//Animation Time

		if (!grid.chainVersion2)
			CheckSurrounding();
	}

	//Generating the card dropping from the top
	public virtual void FallFromTop()
	{
		// topNum stacks tiles dropped in one frame above each other so they do not start
		// overlapping.
		y = Screen.height / 2 + Utils.GetY(0.1f) * stack.topNum;			//Position outside the screen from the top of
		
		//Positions of the transition (Drop animation is not active)
		Vector3 pos = transform.parent.localPosition;
		pos.y = y;
		transform.parent.localPosition = pos;

		y = -Screen.height / 2 + w / 2 + index * w + Utils.BOTTOM_BAR_HEIGHT;					//You want to change the final position
		updatePos = this.transform.parent.localPosition.y;
		updatePosTimer = updatePosTimerMax;
		
		stack.topNum = stack.topNum + 1;

		if (chainUseNewItems && !grid.chainVersion2)
			CheckSurrounding();
	}
	
	//Animation settings
	public virtual void PushButton()
	{
		alphaChange = true;
		
		startAlpha = nowAlpha;
		endAlpha = glowingAlpha;
		
		alphaNowTime = 0;
		alphaEndTime = 0.1f;
		
		actionAfterFade = 0;
		
		changeColor = lastSelectionColor;
	}
	
	//Animation settings
	public virtual void PutButton()
	{
		alphaChange = true;
		
		startAlpha = nowAlpha;
		endAlpha = 0;
		
		alphaNowTime = 0;
		alphaEndTime = 0.1f;
		
		actionAfterFade = 0;
	}
	
	//Alpha value re-setting
	public virtual void AlphaReSet()
	{
		alphaChange = false;
		
		startAlpha = 0;
		endAlpha = 0;
		
		alphaNowTime = 0;
		alphaEndTime = 0.1f;
		
		actionAfterFade = 0;
		
		curtain.color = new Vector4(1f,1f,1f, 0);
	}
	
	//Animation settings
	public virtual void WhiteOn(float delay)
	{
		alphaChange = true;
		
		startAlpha = 0;
		endAlpha = 1;
		
		// A negative start time delays the fade by that many seconds; see Update.
		alphaNowTime = 0 - delay;
		alphaEndTime = 0.1f;
		
		actionAfterFade = 1;
	}
	
	//Animation settings
	public virtual void WhiteOff()
	{
		alphaChange = true;
		
		startAlpha = 1;
		endAlpha = 0;
		
		alphaNowTime = 0;
		alphaEndTime = 0.1f;
		
		actionAfterFade = 0;

		
		// Only the tile at the grid's recorded change end fires REFRESH, once the whole change
		// sequence has fully faded out.
		if (stack.index == grid.changeEndCol && index == grid.changeEndRow)
		{
			Singleton<Manager>.Instance.OnNotify(NOTIFICATION.REFRESH);
		}
	}

	public virtual void RedOn(float delay, bool last)
	{
		changeColor = Color.red;
		alphaChange = true;
		
		startAlpha = 0;
		endAlpha = glowingAlpha;
		
		// Each delay step is 0.1 s, so a delay of 3 starts 0.3 s late.
		alphaNowTime = 0 - delay * 0.1f;
		alphaEndTime = 0.2f;

		if (last)
			actionAfterFade = 2;
	}
	
	//If the content change (UpdateChange )
	public virtual void UpdateChange(float delay, bool all)
	{
		// Unless all is set, selected tiles keep their letter during a content change.
		if (!all)
			if (clicked)
				return;
		
		val = grid.GetContentValue(stack.index, index);
		val_str = System.Convert.ToChar(val).ToString();
		
		WhiteOn(delay);
		// Set after WhiteOn, which does not set the colour, so the cover fades in white.
		changeColor = new Color(1 ,1 ,1 );
	}

	public virtual void ForceChange()
	{
		val = grid.GetContentValue(stack.index, index);
		val_str = System.Convert.ToChar(val).ToString();

		label.text = val_str;
		UISprite uiSprite = (UISprite)transform.GetComponent("UISprite");
		
		bonusId = grid.GetBonus(stack.index, index);
		
		if (bonusId >= 0)
			circle.spriteName = "panel-circle" + (bonusId + 2);
		else
			circle.spriteName = "panel-circle";
	}


	
	/// <summary>
	/// Gives the tile a new letter in place and shows it unselected: the next letter that a
	/// dictionary word lacks on the grid (Grid.FindAdditionnalChar), else a random one; and maybe a
	/// colour.
	/// </summary>
	public virtual void ForceItem()
	{
		GridContent c = grid.FindAdditionnalChar() as GridContent;
		int v = (c != null) ? c.val : Hiragana.Shuffle(1)[0];
		// During the tutorial a tile takes its cell's fixed letter again, as Grid.CreateGrid gives it.
		if (TutorialManager.activated && TutorialManager.fixedWords != null && TutorialManager.fixedWords.length > 0)
			v = System.Convert.ToInt32(TutorialManager.fixedWords[(index * grid.cols + stack.index) % TutorialManager.fixedWords.length]);
		if (c != null)
		{
			// Placed, so the next call moves on to the word's next missing letter.
			c.stack = stack.index;
			c.item = index;
		}
		grid.content[stack.index, index] = v;
		grid.statistics[v - Hiragana.HIRAGANA_START].Add(new GridContent(v, stack.index, index));
		// As a new tile does, it may take a colour.
		grid.CheckMissingBonus(stack.index, index);
		Reset();
		ForceChange();
	}

	//Move to same position
	public virtual void Hide(float duration)
	{
		// Zero duration jumps straight to slidePos; Update would divide by a zero slideTimerMax.
		if (duration == 0)
		{
			Vector3 pos = transform.parent.localPosition;
			pos.x = slidePos;
			transform.parent.localPosition = pos;
		}
		else
		{
			slideDir = true;
			slideTimer = duration;
			slideTimerMax = duration;
		}
		
	}
	
	//Move to the opposite direction of the position
	public virtual void Show (float duration)
	{
		if (duration == 0)
		{
			Vector3 pos = transform.parent.localPosition;
			pos.x = x;
			transform.parent.localPosition = pos;
		}
		else
		{
			slideDir = false;
			slideTimer = duration;
			slideTimerMax = duration;
		}
	}
	
	//Check for chaining the surrounding.
	public virtual void CheckSurrounding()
	{
		grid.CheckSurrounding(stack.index, index);
	}
	
	private bool locked;

	//Locked on / off
	public virtual void Lock(bool on)
	{
		locked = on;
		// The collider is turned off too, so a locked tile gets no press events at all.
		collider.enabled = !locked;
	}

	//On if grayed out
	public virtual void Darken(bool on)
	{
		if (on)
		{
			bg.color = new Color(0.5f, 0.5f, 0.5f);
			circle.color = new Color(0.5f, 0.5f, 0.5f);
		}
		else
		{
			bg.color = new Color(1f, 1f, 1f);
			circle.color = new Color(1f, 1f, 1f);
		}
	}

	private float spin;
	private float spinMax = 1.5f;

	public virtual void Spin()
	{
		spin = spinMax;
	}

	public virtual bool Paralysis(bool on)
	{
		if (on)
		{
			// Returns true only when this call switches paralysis on; a tile that was already
			// paralysed returns false.
			if (paralysis.activeSelf)
				return false;

			paralysis.SetActive(true);
			collider.enabled = false;

			return true;
		}
		
		paralysis.SetActive(false);
		collider.enabled = true;

		return false;
	}
}
