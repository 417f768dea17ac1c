/*
 * Runs the post-quest reward screen as a phase machine driven by static flags. Start reads the
 * server result in NetManager.output and fills the reward row and the experience bar. The result
 * holds the reward kind, index and count, then the old exp, new exp and level-up count. Update
 * animates the bar in phase 0, and Skip moves through the phases. Ending goes through
 * BeforeEnd_PreferFriend, which either sets didQuestEnd or opens a friend dialog whose callbacks
 * set the other flags. Update then consumes one flag per frame.
 */
using UnityEngine;

[System.Serializable]
public class RewardMenu : MonoBehaviour {
    
	[System.NonSerialized]
	public static int phase = 0;
	[System.NonSerialized]
	public static int boxState = 0;
	[System.NonSerialized]
	public static UnityScript.Lang.Array newBuffer;
	/// <summary>
	/// Set by BeforeEnd_PreferFriend or serQuestEnd and cleared by the next Update before questEnd
	/// runs, so each set triggers one questEnd.
	/// </summary>
	[System.NonSerialized]
	public static bool didQuestEnd;
	[System.NonSerialized]
	public static bool didBeforeEnd_PreferFriendCallBack;
	[System.NonSerialized]
	public static bool didBeforeEnd_PreferMAX_FRIEND;
	
	private float DELAY = 1.5f;
	private float MIN_TIME = 0.5f;
	private float MAX_TIME = 4.0f;
	private float user_timer = 0;
	private float user_duration = 1;
	private float user_old_exp;
	private float user_new_exp;
	private int user_level;
	public bool gameOver;
	private float last_ratio = -1;
	private float chara_last_ratio = -1;
	private float weapon_last_ratio = -1;
	private float spirit_last_ratio = -1;
	
	
	public List_lib_unit	unitChara;
	public List_lib_unit	unitWeapon;
	public List_lib_unit	unitSpirit;
	
	public UISprite 
	    rewardItem,
	    rewardThumb;
	
	public GameObject rewardIcon;
	
	public UILabel
	    rewardLabel,
	    scoreLabel,
	    expLabel,
	    targetLabel,
	    expPercentLabel,
	    enemyCountLabel,
	    levelLabel;
	
	public UISprite exp;
	
	public Transform
	    rewardBg,
	    rewardTitle;
	
	public Transform levelUp;
	public Transform charaLevelUp;
	public Transform weaponLevelUp;
	public Transform spiritLevelUp;
	
	public UILabel charaPlusHp;
	public UILabel weaponPlusHp;
	public UILabel spiritPlusHp;
	public UILabel charaPlusAttack;
	public UILabel weaponPlusAttack;
	public UILabel spiritPlusAttack;
	public UILabel charaPlusHeal;
	public UILabel weaponPlusHeal;
	public UILabel spiritPlusHeal;
	
	private bool pop_needed = false;
	private bool chara_pop_needed = false;
	private bool weapon_pop_needed = false;
	private bool spirit_pop_needed = false;
	
	public Transform charaPop;
	public Transform weaponPop;
	public Transform spiritPop;
	private int popPointer = 0;

	private string[] typeToIcon = new string[]{"icon-hp", "icon-rec", "icon-atk"};

	public Transform treasures;
	
	private Transform effect;
	
	private YuGUI yu;
	
	/// <summary>
	/// Animation length is one hundredth of the exp gained, clamped to 0.5–4 s. For example, 30→180
	/// gives 1.5 s, and 30→40 gives 0.1, raised to 0.5.
	/// </summary>
	public virtual float Timerize (float from, float to) {
		var time = (to - from)/100;
		return (time >= MIN_TIME) ? (time <= MAX_TIME) ? time : MAX_TIME : MIN_TIME;
	}
	
	public virtual void Awake () {
		yu = transform.GetComponent ("YuGUI") as YuGUI;
	}
	
	public virtual void Start () {
		phase = 0;
		bool ret = false;
		
		// All three unit ids come from the equipment set chosen on the HUD, indexed by
		// selectedSet.
		short pic_c = Singleton<NetManager>.Instance.db.sets()[Singleton<HudManager>.Instance.selectedSet].chara_unit_id;
		short pic_w = Singleton<NetManager>.Instance.db.sets()[Singleton<HudManager>.Instance.selectedSet].weapon_unit_id;
		short pic_s = Singleton<NetManager>.Instance.db.sets()[Singleton<HudManager>.Instance.selectedSet].spirit_unit_id;
		
		unitChara.FillData ((int)pic_c);
		unitWeapon.FillData ((int)pic_w);
		unitSpirit.FillData ((int)pic_s);
		
		// A count of 0 hides the reward row unless gameOver is set. Kind 0 shows an item with its
		// text name, kind 1 shows money, and kind 2 shows a thumbnail named by the index, labelled
		// with output[3].
		if (Singleton<NetManager>.Instance.output.length > 0) {
			int penaltyType	 = System.Convert.ToInt32(Singleton<NetManager>.Instance.output[0]);
			int rewardIndex	 = System.Convert.ToInt32(Singleton<NetManager>.Instance.output[1]);
			int rewardNumber = System.Convert.ToInt32(Singleton<NetManager>.Instance.output[2]);
			
			if (rewardNumber == 0) {
				
				if (!gameOver)
					rewardItem.enabled = false;
				if (!gameOver)
					rewardIcon.SetActive(false);
				if (!gameOver)
					rewardLabel.text = string.Empty;
				
				if (!gameOver)
					rewardBg.gameObject.SetActive(false);
				if (!gameOver)
					rewardTitle.gameObject.SetActive(false);
				
			} else if (penaltyType == 0) {
				rewardLabel.text = Text.Get(System.Convert.ToInt32(Utils.ITEM_INDEX[rewardIndex]));
				rewardLabel.text += " x " + rewardNumber + " " + Text.Get(62);
				rewardItem.spriteName = "item-" + rewardIndex;
				rewardItem.enabled = true;
				rewardIcon.SetActive(false);
				
			} else if (penaltyType == 1) {
				rewardLabel.text = "" + rewardNumber + Text.Get(63);
				rewardItem.spriteName = "money";
				rewardItem.enabled = true;
				rewardIcon.SetActive(false);
				
			} else if (penaltyType == 2) {
				rewardLabel.text = System.Convert.ToString(Singleton<NetManager>.Instance.output[3]);
				rewardThumb.spriteName = "" + rewardIndex;
				rewardItem.enabled = false;
				rewardIcon.SetActive(true);
			}
		}
		
		expLabel.text = "0";
		targetLabel.text = "" + (Singleton<NetManager>.Instance.db.status().target-Singleton<NetManager>.Instance.db.status().exp);
		
		int level_up_counter 	= 0;
		// Exp values are read only when output has more than six entries; otherwise they keep
		// their earlier values and no level-ups are counted.
		if (Singleton<NetManager>.Instance.output.length > 6) {
			user_old_exp 			= System.Convert.ToSingle(Singleton<NetManager>.Instance.output[4]);
			user_new_exp 			= System.Convert.ToSingle(Singleton<NetManager>.Instance.output[5]);
			level_up_counter 		= System.Convert.ToInt32(Singleton<NetManager>.Instance.output[6]);
		}
		// Exp is a percentage of a level, so each level-up adds 100. For example, old 80 and new
		// 30 with one level-up animate 80→130, and the label starts at the current level minus
		// one.
		user_new_exp			+= (level_up_counter * 100);
		user_level				= Singleton<NetManager>.Instance.db.status().level - level_up_counter;
		levelLabel.text			= "" + user_level;
		user_duration 			= Timerize(user_old_exp, user_new_exp);
		// DELAY goes into the timer but not the duration, so for the first 1.5 s the ratio
		// user_timer/user_duration is above 1, SmoothStep clamps, and the bar holds at the old
		// value.
		user_timer				= user_duration + DELAY;
		
		exp.fillAmount 			= user_old_exp/100;
		expPercentLabel.text 	= "" + Mathf.Round(user_old_exp);
	}
	
	public virtual void Skip () {
		// Phase 0 jumps the bar and labels to the final database values, with fill = exp/target,
		// e.g. 45 of 150 shows 30.
		if (phase == 0) {
			levelLabel.text = "" + Singleton<NetManager>.Instance.db.status().level;
			exp.fillAmount = (float)Singleton<NetManager>.Instance.db.status().exp * 1.0f / (float)Singleton<NetManager>.Instance.db.status().target * 1.0f;
			expPercentLabel.text = "" + Mathf.Round((float)Singleton<NetManager>.Instance.db.status().exp * 1.0f / (float)Singleton<NetManager>.Instance.db.status().target * 1.0f * 100.0f);
			
			expLabel.text = "" + Parameters.expAmount;
			phase = 1;
		} else if (phase == 1) {
			// With boxState 0 the ending starts at once. Otherwise this skip opens the treasures,
			// and the next skip, in phase 2, starts the ending.
			if (boxState == 0)
			{
				BeforeEnd_PreferFriend();
				phase = 3;
			}
			else
			{
				if (!gameOver)
					treasures.BroadcastMessage("ForceOpen");
				boxState = 0;
				phase = 2;
			}
		}
		else
		{
			BeforeEnd_PreferFriend();
			phase = 3;
		}
	}
	
	public virtual void Update () {
		
		if (user_timer > 0 && phase == 0) {
			user_timer -= TimeManager.deltaTime;
			
			// SmoothStep goes from new to old as the timer falls, so the shown value eases from
			// old exp up to new exp. Taking %100 wraps the bar once per level.
			var shown_exp = Mathf.SmoothStep (user_new_exp, user_old_exp, user_timer/user_duration);
			exp.fillAmount = (shown_exp%100)/100;
			expPercentLabel.text = "" + Mathf.Round (shown_exp%100);
			expLabel.text = "" + Mathf.Round (Mathf.SmoothStep((float)Parameters.expAmount, 0, user_timer/user_duration));
			
			// A fill lower than last frame's means the bar wrapped past 100, which is counted as a
			// level-up with effect, sound and label. last_ratio starts at -1, so the first frame
			// never counts.
			if (last_ratio > exp.fillAmount) {
				if (effect != null)
					GameObject.Destroy (effect.gameObject);
				effect = Singleton<PrefabPool>.Instance.AddTo ("RankUpFX", transform.parent);
				Singleton<SoundManager>.Instance.PlaySound (22);
				user_level++;
				levelLabel.text = "" + user_level;
				pop_needed = true;
			}
			
			last_ratio = exp.fillAmount;
			// When the timer runs out, the level-up banner plays if any wrap happened, and the
			// phase moves to 1.
			if (user_timer <= 0 && pop_needed) levelUp.BroadcastMessage ("StartSequence", 11);
			if (user_timer <= 0) phase = 1;
		}
		
		
		// Only one pending flag is handled per frame, in this priority order, and each is cleared
		// before its handler runs.
		if (didQuestEnd) {
			didQuestEnd = false;
			questEnd();
		}
		else if (didBeforeEnd_PreferFriendCallBack) {
			didBeforeEnd_PreferFriendCallBack = false;
			preferFriend();
		}
		else if (didBeforeEnd_PreferMAX_FRIEND) {
			didBeforeEnd_PreferMAX_FRIEND = false;
			preferFriendMax();
		}
	}
	
	/// <summary>
	/// popPointer is advanced before use, so the first call targets the child Pop1 under each of
	/// the three pop parents.
	/// </summary>
	public virtual void AddPopAll (int type) {
		popPointer++;
		AddPop(charaPop, type);
		AddPop(weaponPop, type);
		AddPop(spiritPop, type);
	}
	
	/// <summary>
	/// type indexes typeToIcon: 0 hp, 1 rec, 2 atk.
	/// </summary>
	public virtual void AddPop (Transform parent, int type) {
		((parent.FindChild("Pop" + popPointer).FindChild("Icon")).GetComponent("UISprite") as UISprite).spriteName = typeToIcon[type];
		parent.FindChild("Pop" + popPointer).BroadcastMessage("StartSequence", 11); 
	}
	
	public virtual void BeforeEnd_PreferFriend () {
		UnitDescriptor fD = Singleton<NetManager>.Instance.friendData;
		
		// Tutorials, game overs and partners who are already friends end the quest directly. Any
		// other partner gets the change-confirm dialog, after the friend data is handed to
		// N_Q_F_prefer.
		if (TutorialManager.activated || gameOver ) {
			didQuestEnd = true;
		} else if (fD.friend) {
			didQuestEnd = true;
		} else {
			N_Q_F_prefer.fD = Singleton<NetManager>.Instance.friendData;
			Singleton<ModalManager>.Instance.Execute (BUTTON_ACTION.SHOW_FRIEND_PARTNER_CHANGE_CONFORM_DIALOG);
		}
	}
	
	public static void BeforeEnd_PreferFriendCallBack (bool b ){
		didBeforeEnd_PreferFriendCallBack = b;
	}
	
	public static void serQuestEnd () {
		didQuestEnd = true;		
	}
	
	public virtual void questEnd () {
		
		RewardMenu that = this;
		
		Singleton<ModalManager>.Instance.HideAll ();
		
		// All modals are closed first. Then it goes to game over, to an OK popup naming units that
		// couldn't pass the limit, or to the quest result.
		if (gameOver) {
			//game over
			Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.GAMEOVER);
			
		} else if ( 0 < N_Present.overlimitConvertedLength ) {
			//limitover
			Singleton<ModalManager>.Instance.GenericPopupOneButton(""
				, that.getExchangedInfo()
				, TEXT.OK
				, BUTTON_ACTION.GO_QUEST_RESULT);
		} else {
			Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.GO_QUEST_RESULT);
		}
	}
	
	
	private string getExchangedInfo () {
		
		RewardMenu that = this;
		string info = "";
		
		if (0 < N_Present.overlimitConvertedLength ) {
			info = that.getExchangeUnitNames() + "はすでに上限の為、限界突破できませんでした。";
		}
		
		return info;
	}
	
	/// <summary>
	/// Joins the unit names for the ids in N_Present.overData with ", ". names starts null, and C#
	/// concatenation treats null as empty, so a single unit yields just its name.
	/// </summary>
	private string getExchangeUnitNames () {
		
		int length = N_Present.overData.Length;
		string names = null;
		
		for (int index = 0;index < length;index++) {
			BinaryLoader.db_units_struct1 unit;
			unit = (BinaryLoader.db_units_struct1)Singleton<NetManager>.Instance.db.FindUnitById((int)N_Present.overData[index]);
			names += unit.name;
			
			if (index +1 < length) 
				names += ", ";
		}
		
		return names;
	}
	
	
	
	
	public virtual void preferFriend () {
		
		// The friend's public id is queued on NetManager.input before the PREFER_FRIEND action
		// runs.
		Singleton<NetManager>.Instance.input.Add (Singleton<NetManager>.Instance.friendData.public_id);
		
		Singleton<ModalManager>.Instance.Execute (BUTTON_ACTION.PREFER_FRIEND);
	}
	
	public virtual void preferFriendMax( ) {
		
		Singleton<ModalManager>.Instance.Execute (BUTTON_ACTION.PREFER_FRIEND_MAX);
		
	}
	
	
	public virtual void Main () {}
}
