/*
 * Sets up and handles one entry in a quest list. Init stores an index into Stage.headers, Start
 * reads that header to fill sibling widgets under the parent, and the press handlers select the
 * quest. A press tints the background grey. If Update sees movement input while pressed, the press
 * becomes a drag and the release does nothing. A release that is still a press checks AP and
 * usable character sets, then either records the quest and opens team editing or shows a popup.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class ListButton : MonoBehaviour
{
	public UILabel lbl_hiscore;
	public UILabel lbl_costAP;
	public GenericButton btn_hiscore;
	public UISprite bg;
	private Vector3 oldPos;
	private Vector3 newPos;
	private int index;
	private bool pressing;
	private bool dragging;
	private YuGUI yu;
	public virtual void Awake()
	{
		yu = (YuGUI)transform.GetComponent("YuGUI");
	}
	public virtual void Start()
	{
		// index is set by Init and defaults to 0, so header 0 is read if Init has not run before
		// Start.
		var header = Stage.headers[index];
		float alpha = 0f;
		if (Singleton<NetManager>.Instance.db.IsQuestCleared(header.id))
		{
			alpha = 1;
		}
		UISprite s1 = (UISprite)transform.parent.FindChild("08_Cleared").GetComponent("UISprite");
		Color c1 = s1.color;
		c1.a = alpha;
		s1.color = c1;
		alpha = 0f;
		// A quest counts as new when it has no score and is not cleared. The same test later
		// decides whether the reward panel is visible.
		if (header.score <= 0 && !Singleton<NetManager>.Instance.db.IsQuestCleared(header.id))
		{
			alpha = 1;
		}
		UISprite s2 = (UISprite)transform.parent.FindChild("09_New").GetComponent("UISprite");
		Color c2 = s2.color;
		c2.a = alpha;
		s2.color = c2;
		UILabel label1 = (UILabel)transform.parent.FindChild("02_lbl_Stage").GetComponent("UILabel");
		// Unnamed quests show stage and position, both 1-based, so stage 0 at index 2 gives 1-3.
		// Named quests are wrapped in halfwidth corner brackets.
		if (header.name == string.Empty)
		{
			label1.text = ((Stage.currentStage + 1) + "-") + (index + 1);
		}
		else
		{
			label1.text = header.name;
			label1.text = ((System.Char.ConvertFromUtf32(0xFF62)) + (label1.text)) + (System.Char.ConvertFromUtf32(0xFF63));
		}
		// Only category 1 gets a chapter and episode prefix; categories 0 and 2 keep the title
		// unchanged.
		if (header.category == 0)
		{
		}
		else if (header.category == 1)
		{
			label1.text = ((((((header.chapter + "章") + header.episode) + "話 ") + label1.text)));
		}
		else if (header.category == 2)
		{
		}
		// The background sprite is chosen by category, for example quest_bg1.
		bg.spriteName = "quest_bg" + (System.Convert.ToInt32(header.category));
		UILabel label2 = (UILabel)transform.parent.FindChild("10_reward").FindChild("lbl_title_reward").GetComponent("UILabel");
		UISprite rewardBg = (UISprite)transform.parent.FindChild("10_reward").FindChild("img_bg_reward").GetComponent("UISprite");
		UISprite rewardImg = (UISprite)transform.parent.FindChild("10_reward").FindChild("zom_img_reward").FindChild("img_item_reword").GetComponent("UISprite");
		Color c3;
		if (header.score <= 0 && !Singleton<NetManager>.Instance.db.IsQuestCleared(header.id))
		{
			alpha = 1f;
			c3 = label2.color;
			c3.a = alpha;
			label2.color = c3;
			alpha = 1f;
			c3 = rewardBg.color;
			c3.a = alpha;
			rewardBg.color = c3;
			alpha = 1f;
			c3 = rewardImg.color;
			c3.a = alpha;
			rewardImg.color = c3;
			rewardImg.spriteName = getItemImage(header.reward_type, header.reward_id);
		}
		else
		{
			alpha = 0f;
			c3 = label2.color;
			c3.a = alpha;
			label2.color = c3;
			alpha = 0f;
			c3 = rewardBg.color;
			c3.a = alpha;
			rewardBg.color = c3;
			alpha = 0f;
			c3 = rewardImg.color;
			c3.a = alpha;
			rewardImg.color = c3;
		}
		UILabel label3 = (UILabel)transform.parent.FindChild("01_Difficulty").GetComponent("UILabel");
		label3.text = string.Empty + (header.difficulty);
		// label1 is reused here for the AP cost label.
		label1 = (UILabel)transform.parent.FindChild("03_lbl_costAp").GetComponent("UILabel");
		label1.text = string.Empty + (header.ap);
	}
	public virtual void Update()
	{
		if (pressing)
		{
			// Any of the four move states counts as a drag.
			if (Singleton<Manager>.Instance.inputState == INPUT_STATE.MOVE_UP || Singleton<Manager>.Instance.inputState == INPUT_STATE.MOVE_DOWN || Singleton<Manager>.Instance.inputState == INPUT_STATE.MOVE_LEFT || Singleton<Manager>.Instance.inputState == INPUT_STATE.MOVE_RIGHT)
			{
				dragging = true;
				pressing = false;
				bg.color = Color.white;
			}
		}
	}
	public virtual void OnPress(bool isPressed)
	{
		if (Singleton<HudManager>.Instance.transition)
		{
			return;
		}
		if (isPressed)
		{
			pressing = true;
			dragging = false;
			oldPos = transform.parent.parent.localPosition;
			bg.color = new Color(0.8f, 0.8f, 0.8f);
		}
		else if (pressing)
		{
			bg.color = Color.white;
			// The quest's AP cost is compared with the player's maximum AP, not the current AP. A
			// cost above the maximum opens the item shop popup instead of the quest.
			if (Stage.headers[index].ap > Singleton<NetManager>.Instance.db.status().ap_max)
			{
				Singleton<ModalManager>.Instance.GenericPopupOneButton(string.Empty, StaticText.Parse(TEXT.GET_AP, MODAL_TYPE.NONE), TEXT.ITEM_SHOP, BUTTON_ACTION.OPEN_ITEM_SHOP);
			}
			else
			{
				if (yu.IsValidCharaSetExist())
				{
					pressing = false;
					// Indexes past Stage.GetQuestCount() are stored as quest -1, while the AP cost
					// is still read from Stage.headers at this index.
					if (index >= Stage.GetQuestCount())
					{
						Stage.currentQuest = -1;
					}
					else
					{
						Stage.currentQuest = index;
					}
					HudManager.selected_quest_ap = Stage.headers[index].ap;
					Singleton<SoundManager>.Instance.PlayButton(11);
					Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.OPEN_TEAM_EDITING);
					// The grey press tint is removed on every release; the quest path also clears
					// it here.
					bg.color = Color.white;
				}
				else
				{
					Singleton<ModalManager>.Instance.GenericPopupOneButton(string.Empty, "使用できるキャラセットがありません。", TEXT.TEAM_EDITING, BUTTON_ACTION.TEAM_EDITING);
				}
			}
		}
	}
	public virtual void OnPressBtnHiscore()
	{
		// The quest id is queued in NetManager's input, and the index is stored for the hiscore
		// window, before that window opens.
		Singleton<NetManager>.Instance.input.Add(Stage.headers[index].id);
		N_Quest_Hiscore.headIndex = index;
		Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.OPEN_POSSESION);
	}
	public virtual string getItemImage(int ty, int id)
	{
		string imageName = string.Empty;
		// Reward type 0 maps id 5 to item-5, type 1 gives money, type 2 gives the id itself, and
		// any other type gives an empty name.
		if (ty == 0)
		{
			imageName = "item-" + id;
		}
		else if (ty == 1)
		{
			imageName = "money";
		}
		else if (ty == 2)
		{
			imageName = (string.Empty) + id;
		}
		return imageName;
	}
	public virtual void Init(int id)
	{
		index = id;
	}
	public virtual void Main()
	{
	}
}
