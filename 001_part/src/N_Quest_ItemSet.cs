/*
 * Lets the player pick paid items before a quest starts. initButtons sets up slot n from
 * Settings.itemSlot[n-1], where a value of 0 hides the slot. A slot's button code is its positive
 * slot number to select it, or the negative number to deselect it. Toggle flips that sign after
 * each action, keeps spendingMoney within the money read at Start, mirrors the total into
 * Header.temporaryCost and collects item ids in selection. Start and back are handed to @delegate
 * by message, and isAvailable lets only the first of them through.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class N_Quest_ItemSet : MonoBehaviour
{
	public Transform[] buttons;
	public UILabel lbl_selected;
	public Transform @delegate;
	private int money;
	private int jewel;
	private int ap;
	private int spendingMoney;
	private int price_chain_auto;
	private int price_chain_expand;
	private int price_exp_up;
	/// <summary>
	/// Cleared by the first start or back, so any later start or back press is ignored.
	/// </summary>
	private bool isAvailable;
	[NonSerialized]
	public static int selected_quest_ap;
	private UnityScript.Lang.Array selection;
	public virtual void Start()
	{
		selection = new UnityScript.Lang.Array();
		lbl_selected.text = string.Empty;
		initButtons();
		money = Singleton<NetManager>.Instance.db.status().money;
		jewel = Singleton<NetManager>.Instance.db.status().jewel;
		ap = Singleton<NetManager>.Instance.db.status().ap;
		spendingMoney = 0;
		isAvailable = true;
	}

	private void initButtons()
	{
		var num = 1;
		var array = buttons;
		var i = 0;
		var length = array.Length;
		while (i < length)
		{
			Transform transform = array[i];
			// Slot values are 1-based item ids; itemSlot[0] = 3 gives sprite "quest_item_3" and
			// the price from items()[2]. A 0 hides the slot's parent, price included.
			var num2 = Settings.itemSlot[num - 1];
			if (num2 == 0)
			{
				transform.parent.gameObject.SetActive(false);
			}
			else
			{
				((GenericButton)transform.GetComponent("GenericButton")).customMessage = RuntimeServices.op_Addition(string.Empty, num);
				((UISprite)transform.FindChild("0_Item").GetComponent("UISprite")).spriteName = RuntimeServices.op_Addition("quest_item_", num2);
				((UILabel)transform.parent.FindChild("3_price").FindChild("6_lbl_price").GetComponent("UILabel")).text = RuntimeServices.op_Addition(Singleton<NetManager>.Instance.db.items()[(int)num2 - 1].price, string.Empty);
			}
			// num stays one ahead of i, so slot numbers and button codes start at 1.
			num = num + 1;
			i = i + 1;
		}
	}

	private void inputAddForNetMNG()
	{
		// Quest id first, then the item list; this order is what the network input expects. They
		// replace the quest id and empty list the AP check queued, as QuestStart reads the first two.
		Singleton<NetManager>.Instance.input.Clear();
		Singleton<NetManager>.Instance.input.Add(Stage.headers[Stage.currentQuest].id);
		// Ids are joined by commas, so items 2 and 5 give "2,5" and no selection gives an empty
		// string.
		Singleton<NetManager>.Instance.input.Add(selection.Join(","));
	}

	public virtual void OnPressBtn(string act_type)
	{
		if (act_type == "start")
		{
			if (isAvailable)
			{
				isAvailable = false;
				inputAddForNetMNG();
				@delegate.SendMessage("OnCallGoNextSC");
			}
		}
		else if (act_type == "back")
		{
			if (isAvailable)
			{
				isAvailable = false;
				QuestItemSelection.setAvailable(true);
				// The AP check set transition for the start; going back, the screen beneath takes
				// taps again.
				Singleton<HudManager>.Instance.transition = false;
				@delegate.SendMessage("OnCallGoBackSC");
			}
		}
		else
		{
			// "2" selects slot 2; "-2" is turned into 2 with on = false, which deselects it.
			var parseInt = UnityBuiltins.parseInt(act_type);
			var on = true;
			if (parseInt < 0)
			{
				on = false;
				parseInt = -parseInt;
			}
			Toggle(parseInt, on);
		}
	}

	public virtual void Toggle(int id, bool on)
	{
		if (on)
		{
			// The price is checked against money not yet committed: with 1000 money, 700 spent and
			// a price of 400, the delegate shows the shortage window instead.
			if (Singleton<NetManager>.Instance.db.items()[(int)Settings.itemSlot[id - 1] - 1].price <= money - spendingMoney)
			{
				((GenericButton)buttons[id - 1].GetComponent("GenericButton")).customMessage = RuntimeServices.op_Addition(string.Empty, -id);
				spendingMoney += Singleton<NetManager>.Instance.db.items()[(int)Settings.itemSlot[id - 1] - 1].price;
				Header.temporaryCost = spendingMoney;
				selection.Add(Singleton<NetManager>.Instance.db.items()[(int)Settings.itemSlot[id - 1] - 1].id);
				buttons[id - 1].FindChild("7_img_set").gameObject.SetActive(true);
				((UISprite)buttons[id - 1].FindChild("0_Item").GetComponent("UISprite")).color = new Color(0.6f, 0.6f, 0.6f);
				lbl_selected.text = Singleton<NetManager>.Instance.db.items()[(int)Settings.itemSlot[id - 1] - 1].description;
				Singleton<SoundManager>.Instance.PlayButton(5);
			}
			else
			{
				@delegate.SendMessage("OnCallWindowSW", true);
			}
		}
		else
		{
			((GenericButton)buttons[id - 1].GetComponent("GenericButton")).customMessage = RuntimeServices.op_Addition(string.Empty, id);
			// Deselecting gives back exactly the price that selecting added, so spendingMoney
			// returns to its earlier total.
			spendingMoney -= Singleton<NetManager>.Instance.db.items()[(int)Settings.itemSlot[id - 1] - 1].price;
			Header.temporaryCost = spendingMoney;
			// Removes the entry by item id value.
			selection.Remove(Singleton<NetManager>.Instance.db.items()[(int)Settings.itemSlot[id - 1] - 1].id);
			buttons[id - 1].FindChild("7_img_set").gameObject.SetActive(false);
			((UISprite)buttons[id - 1].FindChild("0_Item").GetComponent("UISprite")).color = Color.white;
			lbl_selected.text = string.Empty;
			Singleton<SoundManager>.Instance.PlayButton(3);
		}
	}

	public virtual void Update()
	{
		// Escape closes the window only when no transition or tutorial is running, and it
		// re-enables item selection first.
		if (!Singleton<HudManager>.Instance.transition && !TutorialManager.activated && Input.GetKeyDown(KeyCode.Escape))
		{
			QuestItemSelection.setAvailable(true);
			Singleton<ModalManager>.Instance.Hide();
		}
	}

	public virtual void Main()
	{
	}
}
