/*
 * Shows the login bonus dialog from data queued on NetManager's output. ShowNext reads a type
 * value first: 1 is followed by login and consecutive-login records, anything else by a campaign
 * header and one reward per campaign day. The matching coroutine then fills labels and icons, lays
 * out the day slots, waits, moves the stamp over the current day and broadcasts StartSequence.
 * Only after that can a decide input close the dialog through Update, and OnClose destroys the
 * effect the coroutine created and sets the HUD focus callback, so ShowNext must run before the
 * dialog closes.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class LoginBonus : MonoBehaviour
{
	public UILabel topLabel;

	public Transform topContent;

	public UILabel bottomLabel;

	public Transform bottomContent;

	public UILabel backLabel;

	public Transform backContent;

	public Transform[] days;

	public Transform stamp;

	private int msgType;

	private BinaryLoader.bonus_result_data rD_flag_all;

	private BinaryLoader.bonus_login_data rD_LB;

	private BinaryLoader.bonus_renzoku_data rD_RB;

	private BinaryLoader.bonus_campaign_struct0 rD_CP;

	private BinaryLoader.bonus_campaign_struct1[] rewards;

	private Transform effect;

	/// <summary>
	/// Set at the end of either coroutine, so input before the animations start cannot close the
	/// dialog; cleared on use so Hide is called once.
	/// </summary>
	private bool skippable;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (skippable && Singleton<Manager>.Instance.inputState == INPUT_STATE.DECIDABLE)
		{
			skippable = false;
			Singleton<ModalManager>.Instance.Hide();
		}
	}

	public virtual void OnOpen()
	{
	}

	public virtual void OnClose()
	{
		UnityEngine.Object.Destroy(effect.gameObject);
		Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.LOGIN_BONUS_END;
	}

	public virtual void ShowNext()
	{
		// The queue must hold the records in exactly this order; each Shift consumes one.
		msgType = RuntimeServices.UnboxInt32(Singleton<NetManager>.Instance.output.Shift());
		if (msgType == 1)
		{
			rD_LB = (BinaryLoader.bonus_login_data)Singleton<NetManager>.Instance.output.Shift();
			rD_RB = (BinaryLoader.bonus_renzoku_data)Singleton<NetManager>.Instance.output.Shift();
			StartCoroutine_Auto(displayNormalDialog());
		}
		else
		{
			rD_CP = (BinaryLoader.bonus_campaign_struct0)Singleton<NetManager>.Instance.output.Shift();
			// Campaign rewards follow the header, one per day, e.g. days 5 reads five more
			// records.
			rewards = new BinaryLoader.bonus_campaign_struct1[(int)rD_CP.days];
			int num = 0;
			while (num < rD_CP.days)
			{
				ref BinaryLoader.bonus_campaign_struct1 reference = ref rewards[num];
				reference = (BinaryLoader.bonus_campaign_struct1)Singleton<NetManager>.Instance.output.Shift();
				num++;
			}
			StartCoroutine_Auto(displayCampaignDialog());
		}
	}

	/// <summary>
	/// Builds the reward text: type 0 is the item name with を{amount}個 when amount is positive,
	/// type 1 is text 63 prefixed by the amount, type 2 is the supplied name, and any other type
	/// gives an empty string.
	/// </summary>
	public virtual string GetName(int type, int id, int amount, string name)
	{
		string text = string.Empty;
		if (type == 0)
		{
			text = Text.Get(RuntimeServices.UnboxInt32(Utils.ITEM_INDEX[id]));
			if (amount > 0)
			{
				text = RuntimeServices.op_Addition(text, RuntimeServices.op_Addition(RuntimeServices.op_Addition("を", amount), "個"));
			}
		}
		else if (type == 1)
		{
			text = Text.Get(63);
			if (amount > 0)
			{
				text = RuntimeServices.op_Addition(amount, text);
			}
		}
		else if (type == 2)
		{
			text = name;
		}
		return text;
	}

	/// <summary>
	/// Types 0 to 2 set the reward sprite; any other type, as used with -1 for day slots, only
	/// writes amount to the Day label. The Amount label is left untouched when amount is 0 or less.
	/// </summary>
	public virtual void SetIcon(Transform parent, int type, int id, int amount)
	{
		if (type == 0)
		{
			(parent.FindChild("Item").GetComponent("UISprite") as UISprite).spriteName = RuntimeServices.op_Addition("item-", id);
			(parent.FindChild("Item").GetComponent("UISprite") as UISprite).enabled = true;
			if (amount > 0)
			{
				(parent.FindChild("Amount").GetComponent("UILabel") as UILabel).text = RuntimeServices.op_Addition("x", amount);
			}
		}
		else if (type == 1)
		{
			(parent.FindChild("Item").GetComponent("UISprite") as UISprite).spriteName = "money";
			(parent.FindChild("Item").GetComponent("UISprite") as UISprite).enabled = true;
			if (amount > 0)
			{
				(parent.FindChild("Amount").GetComponent("UILabel") as UILabel).text = RuntimeServices.op_Addition("x", amount);
			}
		}
		else if (type == 2)
		{
			(parent.FindChild("Icon").GetComponent("UISprite") as UISprite).spriteName = RuntimeServices.op_Addition(string.Empty, id);
			(parent.FindChild("Icon").GetComponent("UISprite") as UISprite).enabled = true;
		}
		else
		{
			(parent.FindChild("Day").GetComponent("UILabel") as UILabel).text = RuntimeServices.op_Addition(string.Empty, amount);
		}
	}

	public virtual IEnumerator displayNormalDialog()
	{
		effect = Singleton<PrefabPool>.Instance.AddTo(rD_LB.login_bonus.effect, transform.parent);
		topLabel.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("[ffe89a]", GetName((int)rD_LB.login_bonus.type, (int)rD_LB.login_bonus.id, rD_LB.login_bonus.amount, rD_LB.login_bonus.reward_name)), "[-]プレゼントしたよ！");
		SetIcon(topContent, (int)rD_LB.login_bonus.type, (int)rD_LB.login_bonus.id, (int)rD_LB.login_bonus.amount);
		bottomLabel.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(rD_RB.renzoku_bonus.days, "日間連続ログインで[ffe89a]"), GetName((int)rD_RB.renzoku_bonus.type, (int)rD_RB.renzoku_bonus.id, rD_RB.renzoku_bonus.amount, rD_RB.renzoku_bonus.reward_name)), "[-]プレゼント！");
		// Index of today's slot: with 7 days and 3 remaining, current is 4, so slots 0 to 3 show
		// finished stamps with full alpha, slot 4 keeps its stamp tween enabled and slots 5 and 6
		// have the tween off.
		int current = rD_RB.renzoku_bonus.days - rD_RB.renzoku_bonus.remaining;
		int num = 0;
		while (num < (int)rD_RB.renzoku_bonus.days)
		{
			if (num < current)
			{
				(days[num].Find("Stamped").GetComponent("Tweener") as MonoBehaviour).enabled = false;
				Color color = (days[num].Find("Stamped").GetComponent("UISprite") as UISprite).color;
				color.a = 1f;
				(days[num].Find("Stamped").GetComponent("UISprite") as UISprite).color = color;
			}
			else if (num > current)
			{
				(days[num].Find("Stamped").GetComponent("Tweener") as MonoBehaviour).enabled = false;
			}
			// Type -1 makes SetIcon write the 1-based day number into the slot's Day label.
			SetIcon(days[num], -1, 0, num + 1);
			days[num].gameObject.SetActive(true);
			num++;
		}
		yield return new WaitForSeconds(1.2f);
		Vector3 vector = stamp.localPosition;
		// The slot's offset is added to bottomContent's position to place the stamp over today's
		// slot horizontally; days[current] must exist, so remaining has to be at least 1 and days
		// needs more than current entries.
		vector.x = bottomContent.localPosition.x + days[current].localPosition.x;
		stamp.localPosition = vector;
		transform.BroadcastMessage("StartSequence", 0);
		// A remaining count of 1 means this login completes the streak, so the back panel also
		// shows the streak reward and starts sequence 1.
		if (rD_RB.renzoku_bonus.remaining == 1)
		{
			yield return new WaitForSeconds(1f);
			backLabel.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("[ffe89a]", GetName((int)rD_RB.renzoku_bonus.type, (int)rD_RB.renzoku_bonus.id, rD_RB.renzoku_bonus.amount, rD_RB.renzoku_bonus.reward_name)), "[-]プレゼントしたよ！");
			SetIcon(backContent, (int)rD_RB.renzoku_bonus.type, (int)rD_RB.renzoku_bonus.id, rD_RB.renzoku_bonus.amount);
			transform.BroadcastMessage("StartSequence", 1);
			backContent.gameObject.SetActive(true);
		}
		skippable = true;
	}

	public virtual IEnumerator displayCampaignDialog()
	{
		effect = Singleton<PrefabPool>.Instance.AddTo(rD_CP.effect, transform.parent);
		topLabel.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("[ffe89a]", rD_CP.description), "[-]\n");
		// pointer picks today's campaign reward and also serves as the current slot index, so it
		// must be below days.
		BinaryLoader.bonus_campaign_struct1 bonus_campaign_struct = rewards[(int)rD_CP.pointer];
		topLabel.text = RuntimeServices.op_Addition(topLabel.text, RuntimeServices.op_Addition(RuntimeServices.op_Addition("[53cbff]", GetName((int)bonus_campaign_struct.type, (int)bonus_campaign_struct.id, bonus_campaign_struct.amount, bonus_campaign_struct.reward_name)), "[-]プレゼントしたよ！"));
		SetIcon(topContent, (int)bonus_campaign_struct.type, (int)bonus_campaign_struct.id, bonus_campaign_struct.amount);
		bottomLabel.text = string.Empty;
		int current = rD_CP.pointer;
		int num = 0;
		while (num < (int)rD_CP.days)
		{
			if (num < current)
			{
				(days[num].Find("Stamped").GetComponent("Tweener") as MonoBehaviour).enabled = false;
				Color color = (days[num].Find("Stamped").GetComponent("UISprite") as UISprite).color;
				color.a = 1f;
				(days[num].Find("Stamped").GetComponent("UISprite") as UISprite).color = color;
			}
			else if (num > current)
			{
				(days[num].Find("Stamped").GetComponent("Tweener") as MonoBehaviour).enabled = false;
			}
			(days[num].Find("Label").GetComponent("UILabel") as UILabel).text = RuntimeServices.op_Addition(num + 1, "回目");
			SetIcon(days[num], (int)rewards[num].type, (int)rewards[num].id, (int)rewards[num].amount);
			days[num].gameObject.SetActive(true);
			num++;
		}
		yield return new WaitForSeconds(1.2f);
		Vector3 vector = stamp.localPosition;
		vector.x = bottomContent.localPosition.x + days[current].localPosition.x;
		stamp.localPosition = vector;
		transform.BroadcastMessage("StartSequence", 0);
		skippable = true;
	}

	public virtual void Main()
	{
	}
}
