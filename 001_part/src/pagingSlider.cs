/*
 * Turns a dragged Transform into a horizontal pager whose pages sit at x = -unitWidth * page.
 * Dragging moves the target freely. Releasing it turns the drag into a step of -1, 0 or 1, and
 * transSliderAbstract sets endPos and timer, which Update uses to ease the target over duration
 * seconds. OnCallLeft and OnCallRight step the same way from code.
 */
using System;
using UnityEngine;

[Serializable]
public class pagingSlider : MonoBehaviour
{
	public Transform target;

	public float unitSize;

	public float duration;

	public string callback;

	public bool idle;

	public int size;

	private float displacement;

	private float timer;

	private float startPos;

	private float endPos;

	private int dir;

	private int page;

	private int tmpStartPos;

	private int tmpEndtPos;

	private int unitWidth;

	public pagingSlider()
	{
		this.unitSize = 640f;
		this.callback = string.Empty;
		this.idle = true;
		this.duration = 0.3f;
	}

	public virtual void Start()
	{
		// unitSize is scaled by Utils.SCREEN_RATIO; at a ratio of 1 each page is 640 wide.
		this.unitWidth = (int)(this.unitSize * Utils.SCREEN_RATIO());
		this.page = this.calcPagePos((int)this.target.localPosition.x, this.unitWidth);
	}

	public virtual void OnDrag(Vector2 delta)
	{
		if (!TutorialManager.activated)
		{
			float num = this.target.localPosition.x + delta.x;
			Vector3 val = this.target.localPosition;
			val.x = num;
			this.target.localPosition = val;
		}
	}

	public virtual void OnPress(bool isPressed)
	{
		if (isPressed)
		{
			this.tmpStartPos = (int)this.target.localPosition.x;
			this.page = this.calcPagePos((int)this.target.localPosition.x, this.unitWidth);
		}
		else
		{
			this.tmpEndtPos = (int)this.target.localPosition.x;
			this.transSliderRelative(this.roundDistanse(this.tmpStartPos, this.tmpEndtPos));
		}
	}

	public virtual void transSliderRelative(int stepNum)
	{
		int page = this.page + stepNum;
		this.transSliderAbstract(page);
	}

	public virtual void transSliderAbstract(int pageNum)
	{
		int num = pageNum;
		if (0 <= num && num <= this.size - 1)
		{
			this.endPos = (float)(this.unitWidth * num * -1);
		}
		else
		{
			this.endPos = (float)(this.unitWidth * this.page * -1);
			int num2 = this.calcPagePos((int)this.target.localPosition.x, this.unitWidth);
			if (num < num2)
			{
				float num3 = this.target.localPosition.x - 40f;
				Vector3 val = this.target.localPosition;
				val.x = num3;
				this.target.localPosition = val;
			}
			else if (num2 < num)
			{
				float num5 = this.target.localPosition.x + 40f;
				Vector3 val3 = this.target.localPosition;
				val3.x = num5;
				this.target.localPosition = val3;
			}
		}
		this.timer = this.duration;
	}

	public virtual void Update()
	{
		if (0 < this.timer)
		{
			this.timer = (float)(this.timer - TimeManager.deltaTime);
			// Lerp starts from the current x each frame with a factor eased from 0 to 1, so the
			// move closes on endPos and stops once 0.01 seconds or less remain.
			float num = Mathf.Lerp(this.target.localPosition.x, this.endPos, Utils.EaseOut(0f, 1f, 1f - this.timer / this.duration));
			Vector3 val = this.target.localPosition;
			val.x = num;
			this.target.localPosition = val;
			if (0.01f < this.timer)
			{
				return;
			}
			this.timer = 0;
			this.idle = true;
			// With a callback it is a carousel: the pages moved go to it, which fills its views
			// again around the one reached, and the target goes back to the page it left.
			if (this.callback != string.Empty)
			{
				int moved = this.calcPagePos((int)this.target.localPosition.x, this.unitWidth) - this.page;
				this.target.localPosition = new Vector3((float)(this.unitWidth * this.page * -1), this.target.localPosition.y, this.target.localPosition.z);
				this.SendMessage(this.callback, moved);
			}
			this.page = this.calcPagePos((int)this.target.localPosition.x, this.unitWidth);
		}
	}

	private int roundDistanse(int posS, int posE)
	{
		// A fifth of a page counts as a step: at width 640 the unit is 128, so a drag of -200
		// gives -1, negated to 1, one page forward, while 100 truncates to 0 and snaps back.
		int num = (posE - posS) / (this.unitWidth / 5) * -1;
		if (1 <= num)
		{
			num = 1;
		}
		else if (num <= -1)
		{
			num = -1;
		}
		else
		{
			num = 0;
		}
		return num;
	}

	private int calcPagePos(int pos, int uWidth)
	{
		// Negates x and adds 2, so a position up to 2 short of a boundary counts as the next page:
		// at width 640, x -638 gives 640 / 640, page 1.
		return (pos * -1 + 2) / uWidth;
	}

	public virtual void OnCallRight()
	{
		// Ignored while an ease is still running.
		if (timer <= 0)
		{
			transSliderRelative(1);
		}
	}

	public virtual void OnCallLeft()
	{
		if (timer <= 0)
		{
			transSliderRelative(-1);
		}
	}

	public virtual void Main()
	{
	}
}
