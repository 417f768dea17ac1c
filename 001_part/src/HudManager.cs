/*
 * Runs the HUD and menu flow of the game as one singleton driven by a per-frame state machine:
 * SetState only records the target and marks the phase EXIT, and UpdateState, called from Update,
 * finishes the exit, switches state, then runs each state's ENTRY step once and its UPDATE step on
 * later frames. Server calls go through the RequestConnection coroutine, which dispatches to
 * NetManager and, on success, continues into a HUD state, a scene load or a parked focus callback;
 * failures keep the request so it can be retried. callbackOnFocus works as a one-shot queue that
 * OnFocus takes and clears, and most menu paths set it before loading or connecting so the next
 * OnFocus continues the chain. Word submission, combo timing and play statistics are kept by
 * Submit, ComboOver and OnOrbOver. Menu builders reshape the shared ListPanel and register what
 * they create under PrefabPool handles "menu" and "submenu" so these can be messaged or cleared
 * together.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using Array = UnityScript.Lang.Array;

[Serializable]
public class HudManager : Singleton<HudManager>
{
	/// <summary>
	/// Grid size handed to grid.Init; in this class they are read only when CreateHUD builds the
	/// grid.
	/// </summary>
	public int gridRows = 4;

	public int gridCols = 6;

	/// <summary>
	/// Start turns this on in white over a black background filter, so the screen opens covered;
	/// tween notify 3 later fades it.
	/// </summary>
	public Fade foregroundFilter;

	public Fade backgroundFilter;

	public Transform menuRoot;

	/// <summary>
	/// Added as a component by CreateHUD and null before it, so GO, Submit, OnOrbOver and the slide
	/// states need CreateHUD to have run.
	/// </summary>
	public Grid grid;

	/// <summary>
	/// manager, sound and prefab are cached from their singletons in Start; methods below that use
	/// them expect Start to have run first.
	/// </summary>
	private Manager manager;

	private SoundManager sound;

	private PrefabPool prefab;

	public TimeManager timer;

	public kh shaker;

	/// <summary>
	/// Current HUD state; starts IDLE with phase ENTRY, so the first UpdateState only moves IDLE
	/// into UPDATE.
	/// </summary>
	public HUD_STATE state = HUD_STATE.IDLE;

	/// <summary>
	/// Target written by SetState and applied by the next UpdateState; a second SetState in the
	/// same frame replaces it, so the last call wins.
	/// </summary>
	private HUD_STATE next_state = HUD_STATE.FADEIN;

	private STATE_PHASE phase = STATE_PHASE.ENTRY;

	/// <summary>
	/// Stack of states stored as ints by PushState and read back by PopState.
	/// </summary>
	private Array state_stack = new Array();

	/// <summary>
	/// The single overlay box shared by READY, GO, GAMEOVER and VICTORY; each of those entries
	/// replaces the reference, leaving READY destroys it, and ShowSplash and the CONTINUE_QUEST
	/// callback destroy it if present.
	/// </summary>
	public Transform msgBox;

	private Transform highScore;

	public bool started;

	public bool selectCharacter;

	public bool waitingForInput;

	public bool locked;

	/// <summary>
	/// Outcome of the last Submit, later handed to grid.Clean.
	/// </summary>
	private bool lastResult;

	/// <summary>
	/// Set when RequestConnection renewed a session after a failure; the next UpdateState clears it
	/// and calls RetryLastConnection, so the retry starts from Update on a later frame rather than
	/// inside the failed coroutine.
	/// </summary>
	private bool askForReconnection;

	/// <summary>
	/// Set by flash action 10 before loading the menu; the MENU focus callback clears it and queues
	/// the gacha result dialog.
	/// </summary>
	public bool isAfterGashapon;

	public DrawWord drawWord;

	public Transform missBox;

	public Transform hudParent;

	public Transform menuParent;

	public Transform storyParent;

	public Transform splashParent;

	public Transform gachaParent;

	public Transform summonButton;

	public Transform filter;

	public Transform frontFilter;

	public Transform backFilter;

	public Transform hpGauge;

	public Transform startButton;

	public Transform loadingBar;

	public Transform topGauge;

	public Transform unitVisual;

	public Transform centerButtons;

	/// <summary>
	/// Countdown for the grid slide in ATTACK_WAIT and OPERATION_WAIT; slideTimerMax is the full
	/// slide length in seconds.
	/// </summary>
	private float slideTimer;

	private float slideTimerMax = Utils.HUD_OPEN_SPEED;

	/// <summary>
	/// True while the grid is hidden (attack view). Show and QuickShow act only when it is true,
	/// Hide and QuickHide only when it is false.
	/// </summary>
	private bool opened;

	/// <summary>
	/// State entered once OPERATION_WAIT has finished sliding the grid back; Show sets it to INPUT.
	/// </summary>
	private HUD_STATE redirectAfterClose = HUD_STATE.INPUT;

	/// <summary>
	/// When true, finishing OPERATION_WAIT starts the TimeManager timer and clears the flag, so the
	/// timer restarts once per hide/show cycle; ATTACK_WAIT entry and Summon set it.
	/// </summary>
	public bool timeFlag = true;

	/// <summary>
	/// Slide position written by this class: 0 with the grid fully shown, 1 with it fully hidden,
	/// and -1 set by ShowSplash.
	/// </summary>
	public float openFactor = 1f;

	/// <summary>
	/// last_conn, last_cb_state and last_cb_load keep the arguments of a failed RequestConnection
	/// so RetryLastConnection can repeat it unchanged.
	/// </summary>
	private CONNECTION_TYPE last_conn;

	private HUD_STATE last_cb_state;

	private LOADING_TYPE last_cb_load;

	/// <summary>
	/// Seconds left before the reward modal after a victory; VICTORY entry loads it from
	/// postBattleDelay (4 seconds).
	/// </summary>
	private float postBattleTimer;

	private float postBattleDelay = 4f;

	/// <summary>
	/// One-shot action taken and reset to NONE by OnFocus(true); callbackOnFocusAfterConnection
	/// holds it aside while a RequestConnection runs and gives it back on success.
	/// </summary>
	public HUD_CALLBACK callbackOnFocus;

	public HUD_CALLBACK callbackOnFocusAfterConnection;

	/// <summary>
	/// SetMenu copies menuPage into lastMenuPage only when menuPage is not NONE, so lastMenuPage is
	/// the last real page even across HideSubMenu, which sets NONE; the builders use it to decide
	/// whether to restart background music.
	/// </summary>
	public MENU_PAGE menuPage;

	public MENU_PAGE lastMenuPage;

	/// <summary>
	/// Delays the loading bar by one frame at both ends of a download; see UpdateState.
	/// </summary>
	private bool delayDownloadDisplay = true;

	public int selectedSet;

	public UICamera cam;

	public Transform targetDisplay;

	public Array drops;

	/// <summary>
	/// Three drop counters; OnOrbOver type 10 compares each with the number shown on the top gauge
	/// and refreshes only those that differ.
	/// </summary>
	public int[] dropCount;

	public int waveTreasure;

	public bool checkOverlimit;

	public bool closeAllMenu;

	/// <summary>
	/// Seconds left to extend the combo. Submit reloads it on each hit and INPUT counts it down;
	/// when it runs out ComboOver adds comboCount to statComboCount and zeroes both.
	/// </summary>
	public float comboTimer;

	public int comboCount;

	public Transform fontParent;

	public int statCharCount;

	public int statSummonCount;

	public int statColorCount;

	public int statComboCount;

	public int statMissCount;

	public int statSuccessCount;

	public int statFriendSummonCount;

	public int statSpecialCount;

	public Array statWordLength;

	public Array statSuccessWords;

	public Array statMissWords;

	/// <summary>
	/// Set from Dictionary.converted by a checked Submit; AddBigWord creates one BigWord per entry.
	/// </summary>
	public Array lastConverted;

	public bool menuLoaded;

	/// <summary>
	/// True while a menu transition or purchase runs; builders clear it half a second after their
	/// sequence starts, and while it is true GAMEOVER does not open its modal.
	/// </summary>
	public bool transition;

	public bool gotoLevelUp;

	/// <summary>
	/// Cost of the chosen quest, compared with the player's current AP by CheckAPAmount; static, so
	/// it is shared by all instances.
	/// </summary>
	[NonSerialized]
	public static int selected_quest_ap;

	/// <summary>
	/// True after a Submit with checkResult false; such a submit skips the dictionary check and the
	/// attack and turn steps.
	/// </summary>
	public bool chaining;

	/// <summary>
	/// dropCount has exactly three slots, matching the three label/icon pairs read in OnOrbOver
	/// type 10.
	/// </summary>
	public HudManager()
	{
		dropCount = new int[3];
	}

	/// <summary>
	/// Caches the other singletons before CreateSplash and creates the empty lists used by Submit
	/// and the stats, so later methods can add to them without null checks.
	/// </summary>
	public virtual void Start()
	{
		foregroundFilter.renderer.enabled = true;
		foregroundFilter.renderer.material.color = Color.white;
		backgroundFilter.renderer.material.color = Color.black;
		manager = Singleton<Manager>.Instance;
		sound = Singleton<SoundManager>.Instance;
		prefab = Singleton<PrefabPool>.Instance;
		timer = Singleton<TimeManager>.Instance;
		drops = new Array();
		lastConverted = new Array();
		statWordLength = new Array();
		statSuccessWords = new Array();
		statMissWords = new Array();
		CreateSplash();
		openFactor = 0f;
	}

	public virtual void CreateSplash()
	{
	}

	/// <summary>
	/// Hides the splash and puts the grid at its shown position value of 0.
	/// </summary>
	public virtual void HideSplash()
	{
		splashParent.gameObject.SetActive(false);
		openFactor = 0f;
	}

	/// <summary>
	/// Clears any overlay box, shows the splash in place of the HUD, and sets openFactor to -1, a
	/// value outside the 0 to 1 slide range.
	/// </summary>
	public virtual void ShowSplash()
	{
		if (msgBox != null)
		{
			UnityEngine.Object.Destroy(msgBox.gameObject);
		}
		splashParent.gameObject.SetActive(true);
		hudParent.gameObject.SetActive(false);
		openFactor = -1f;
	}

	/// <summary>
	/// Builds the play HUD: a new Grid component sized gridRows by gridCols, the Dictionary
	/// component initialised by message, then the button and gauge prefabs; the references found
	/// under CenterButtons are the ones Summon, Submit and CreateMissBox use later.
	/// </summary>
	public virtual void CreateHUD()
	{
		grid = (Grid)(gameObject.AddComponent("Grid"));
		grid.Init(gridRows, gridCols, this);
		GetComponent("Dictionary").SendMessage("InitInstance");
		prefab.AddTo("BottomButtons", hudParent, Vector2.one, Vector2.zero);
		centerButtons = prefab.AddTo("CenterButtons", hudParent);
		summonButton = centerButtons.FindChild("SummonGroup");
		drawWord = (DrawWord)(centerButtons.FindChild("Word").GetComponent("DrawWord"));
		missBox = centerButtons.FindChild("Miss");
		hpGauge = prefab.AddTo("HpGauge", hudParent);
		// TopGauge is placed at y = Screen.height / 2 in integer pixels, e.g. 1920 high gives 960.
		topGauge = prefab.AddTo("TopGauge", hudParent, new Vector3(0f, Screen.height / 2));
	}

	public virtual void Update()
	{
		UpdateState();
	}

	/// <summary>
	/// Does not change state at once: the switch happens in the next UpdateState, which also runs
	/// the exit step of the current state.
	/// </summary>
	public virtual void SetState(HUD_STATE nextState)
	{
		next_state = nextState;
		phase = STATE_PHASE.EXIT;
	}

	/// <summary>
	/// Pushes the state that is current now, not a pending next_state set earlier in the same
	/// frame.
	/// </summary>
	public virtual void PushState(HUD_STATE nextState)
	{
		state_stack.Push((int)state);
		SetState(nextState);
	}

	public virtual void PopState()
	{
		SetState((HUD_STATE)(int)state_stack.Pop());
	}

	/// <summary>
	/// Runs once per frame: a pending retry, the download bar, a pending state change with its exit
	/// cleanup, then the ENTRY or UPDATE step of the current state.
	/// </summary>
	public virtual void UpdateState()
	{
		if (askForReconnection)
		{
			askForReconnection = false;
			RetryLastConnection();
		}
		// A progress of 0 or more is treated as a running download. Trace: first frame only clears
		// delayDownloadDisplay; second frame creates the bar and sets its fill; when progress
		// drops below 0 the flag is set back, and the frame after that destroys the bar. Short
		// downloads of one frame therefore never show a bar.
		if (Singleton<LoadingManager>.Instance.loader.downloadingProgress >= 0)
		{
			if (!delayDownloadDisplay)
			{
				if (loadingBar == null)
				{
					// Only the "Gauge" child is kept, so later cleanup destroys its parent to
					// remove the whole Loading prefab.
					loadingBar = prefab.AddTo("Loading", Singleton<ModalManager>.Instance.textParent[2], Vector2.zero).FindChild("Gauge");
				}
				UISprite gauge = (UISprite)(loadingBar.GetComponent("UISprite"));
				gauge.fillAmount = Singleton<LoadingManager>.Instance.loader.downloadingProgress;
			}
			else
			{
				delayDownloadDisplay = false;
			}
		}
		else if (delayDownloadDisplay)
		{
			if (loadingBar != null)
			{
				UnityEngine.Object.Destroy(loadingBar.parent.gameObject);
			}
		}
		else
		{
			delayDownloadDisplay = true;
		}
		// Exit cleanup depends on the state being left: IDLE drops the loading bar and releases
		// the front flash filter, READY destroys its box. Phase is then reset to ENTRY so the
		// switch below runs the new state's entry in this same frame.
		if (phase == STATE_PHASE.EXIT)
		{
			if (state == HUD_STATE.IDLE)
			{
				if (loadingBar != null)
				{
					UnityEngine.Object.Destroy(loadingBar.parent.gameObject);
				}
				if (frontFilter != null)
				{
					frontFilter.SendMessage("Release");
				}
			}
			else if (state == HUD_STATE.READY)
			{
				UnityEngine.Object.Destroy(msgBox.gameObject);
			}
			state = next_state;
			phase = STATE_PHASE.ENTRY;
		}
		switch (state)
		{
		case HUD_STATE.IDLE:
			if (phase == STATE_PHASE.ENTRY)
			{
				phase = STATE_PHASE.UPDATE;
			}
			break;
		case HUD_STATE.REQUEST_CONNECTION:
			if (phase == STATE_PHASE.ENTRY)
			{
				phase = STATE_PHASE.UPDATE;
			}
			break;
		case HUD_STATE.INHERIT:
			// After a transfer request: the focus callback it left runs (the window that asked is
			// gone).
			if (phase == STATE_PHASE.ENTRY)
			{
				phase = STATE_PHASE.UPDATE;
				StartCoroutine_Auto(OnFocus(on: true));
			}
			break;
		case HUD_STATE.FADEIN:
			if (phase == STATE_PHASE.ENTRY)
			{
				waitingForInput = false;
				phase = STATE_PHASE.UPDATE;
				locked = false;
				started = false;
			}
			break;
		case HUD_STATE.COMBO_INIT:
			if (phase == STATE_PHASE.ENTRY)
			{
				ComboOver();
				phase = STATE_PHASE.UPDATE;
			}
			break;
		case HUD_STATE.SPLASH:
			if (phase == STATE_PHASE.ENTRY)
			{
				phase = STATE_PHASE.UPDATE;
			}
			break;
		// The box is scaled against a 640-wide layout; both axes work out to Screen.width / 640,
		// e.g. 1080 gives 1.6875. Its y is Screen.height / 4 in integer pixels, e.g. 1920 gives
		// 480.
		case HUD_STATE.READY:
			if (phase == STATE_PHASE.ENTRY)
			{
				msgBox = prefab.Instantiate("ReadyBox");
				msgBox.parent = GameObject.Find("GridPanel").transform.FindChild("Game");
				msgBox.transform.localScale = new Vector3(Screen.width / 640f, Screen.width * 100f / 640f / 100f, 1f);
				Vector3 readyPosition = msgBox.transform.localPosition;
				readyPosition.y = Screen.height / 4;
				msgBox.transform.localPosition = readyPosition;
				phase = STATE_PHASE.UPDATE;
			}
			break;
		// Besides showing the Go box, entry starts the game in Manager and resets the grid, so
		// play begins as this box appears.
		case HUD_STATE.GO:
			if (phase == STATE_PHASE.ENTRY)
			{
				msgBox = prefab.Instantiate("GoBox");
				msgBox.parent = GameObject.Find("GridPanel").transform.FindChild("Game");
				msgBox.localScale = new Vector3(Screen.width / 640f, Screen.width * 100f / 640f / 100f, 1f);
				Vector3 goPosition = msgBox.localPosition;
				goPosition.y = Screen.height / 4;
				msgBox.localPosition = goPosition;
				manager.SetState(GAME_STATE.START);
				grid.Reset();
				phase = STATE_PHASE.UPDATE;
			}
			break;
		// The combo timer runs on TimeManager.deltaTime and only while no MsgBox is open, an
		// attack is available, the character's swComboLock is 0 or less and TimeManager is not
		// paused; reaching zero ends the combo once.
		case HUD_STATE.INPUT:
			if (phase == STATE_PHASE.ENTRY)
			{
				phase = STATE_PHASE.UPDATE;
			}
			if (phase == STATE_PHASE.UPDATE && comboTimer > 0f && MsgBox.lastInstance == null && manager.attackAvailable && Singleton<Manager>.Instance.chara.swComboLock <= 0 && !TimeManager.paused)
			{
				comboTimer -= TimeManager.deltaTime;
				if (!(comboTimer > 0f))
				{
					ComboOver();
				}
			}
			break;
		// The game over box is parented to GridPanel itself, not its Game child as READY and GO
		// are.
		case HUD_STATE.GAMEOVER:
			if (phase == STATE_PHASE.ENTRY)
			{
				msgBox = prefab.Instantiate("GameOverBox");
				msgBox.parent = GameObject.Find("GridPanel").transform;
				msgBox.transform.localScale = new Vector3(Screen.width / 640f, Screen.width * 100f / 640f / 100f, 1f);
				Vector3 gameOverPosition = msgBox.transform.localPosition;
				gameOverPosition.y = Screen.height / 4;
				msgBox.transform.localPosition = gameOverPosition;
				msgBox.BroadcastMessage("StartSequence", 0);
				waitingForInput = false;
				locked = false;
				sound.StopBGM();
				sound.PlaySound(7);
				phase = STATE_PHASE.UPDATE;
			}
			// After Manager reports its GAMEOVER input state, the first frame only sets
			// waitingForInput; a later frame with no transition opens the modal and sets locked so
			// it opens once. While transition is true the flag is just set again each frame.
			if (phase == STATE_PHASE.UPDATE && manager.inputState == INPUT_STATE.GAMEOVER)
			{
				if (waitingForInput && !locked && !transition)
				{
					locked = true;
					Singleton<ModalManager>.Instance.Show(MODAL_TYPE.N_GAMEOVER, base.transform, true);
				}
				else
				{
					waitingForInput = true;
				}
			}
			break;
		// While TutorialManager.hold is set the whole state waits, including its entry step, so
		// nothing of the victory appears until the hold is released.
		case HUD_STATE.VICTORY:
			if (TutorialManager.hold)
			{
				break;
			}
			if (phase == STATE_PHASE.ENTRY)
			{
				StateRecorder.Clear();
				msgBox = prefab.Instantiate("StageClearBox");
				msgBox.parent = GameObject.Find("GridPanel").transform;
				msgBox.transform.localScale = new Vector3(Screen.width / 640f, Screen.width * 100f / 640f / 100f, 1f);
				Vector3 clearPosition = msgBox.transform.localPosition;
				clearPosition.y = Screen.height / 4;
				msgBox.transform.localPosition = clearPosition;
				Colorizer.Colorize(new Color(0.2f, 0.2f, 0.2f), 0.5f);
				Camera.main.SendMessage("Victory", manager.chara.centerOfMass);
				manager.chara.ClearEffects();
				float timeBonus = Settings.timeBonus();
				UILabel timeBonusLabel = (UILabel)(msgBox.FindChild("TimeBonusNum").GetComponent("UILabel"));
				// The bonus is shown as "+" joined with the float value, e.g. 12.5 gives "+12.5".
				timeBonusLabel.text = RuntimeServices.op_Addition("+", timeBonus);
				Parameters.Clear(Stage.currentStage, Stage.currentQuest);
				sound.StopBGM();
				sound.PlaySoundThenBGM(8, "ClearB");
				phase = STATE_PHASE.UPDATE;
				postBattleTimer = postBattleDelay;
			}
			// postBattleTimer counts down on TimeManager.deltaTime; on reaching zero it is pinned
			// to 0 so the combo is closed and the reward modal opened only once.
			if (phase == STATE_PHASE.UPDATE && postBattleTimer > 0f)
			{
				postBattleTimer -= TimeManager.deltaTime;
				if (!(postBattleTimer > 0f))
				{
					postBattleTimer = 0f;
					ComboOver();
					Singleton<ModalManager>.Instance.Show(MODAL_TYPE.REWARD, null, true);
				}
			}
			break;
		// Slides the grid out: hideFactor runs from 1 down to 0, so openFactor rises from 0 to 1.
		// Mathf.SmoothStep eases both ends; with a quarter of the time left, t = 0.25 gives
		// 0.15625 and openFactor 0.84375. At the end Manager.PerformAttack runs once.
		case HUD_STATE.ATTACK_WAIT:
			if (phase == STATE_PHASE.ENTRY)
			{
				grid.ActivateChain(false);
				grid.Hide(slideTimerMax);
				slideTimer = slideTimerMax;
				opened = true;
				timeFlag = true;
				phase = STATE_PHASE.UPDATE;
			}
			if (phase == STATE_PHASE.UPDATE && slideTimer > 0f)
			{
				// Slides use Time.deltaTime, Unity's frame time, while combo and victory timers
				// use TimeManager.deltaTime.
				slideTimer -= Time.deltaTime;
				float hideFactor = Mathf.SmoothStep(0f, 1f, slideTimer / slideTimerMax);
				openFactor = 1f - hideFactor;
				if (!(slideTimer > 0f))
				{
					openFactor = 1f;
					slideTimer = 0f;
					manager.PerformAttack();
				}
			}
			break;
		// Reverse slide: openFactor follows SmoothStep from 1 down to 0. When done it may start
		// the play timer (see timeFlag) and then moves to redirectAfterClose.
		case HUD_STATE.OPERATION_WAIT:
			if (phase == STATE_PHASE.ENTRY)
			{
				grid.Show(slideTimerMax);
				slideTimer = slideTimerMax;
				opened = false;
				phase = STATE_PHASE.UPDATE;
			}
			if (phase == STATE_PHASE.UPDATE && slideTimer > 0f)
			{
				slideTimer -= Time.deltaTime;
				float showFactor = Mathf.SmoothStep(0f, 1f, slideTimer / slideTimerMax);
				openFactor = showFactor;
				if (!(slideTimer > 0f))
				{
					openFactor = 0f;
					slideTimer = 0f;
					if (timeFlag)
					{
						Singleton<TimeManager>.Instance.StartTimer();
						timeFlag = false;
					}
					SetState(redirectAfterClose);
				}
			}
			break;
		case HUD_STATE.OPERATION_IDLE:
			if (phase == STATE_PHASE.ENTRY)
			{
				phase = STATE_PHASE.UPDATE;
			}
			break;
		// Any state without a case here, such as NONE, logs this warning every frame it stays
		// current.
		default:
			Debug.LogWarning("Unhandled hud phase");
			break;
		}
	}

	/// <summary>
	/// Switches to REQUEST_CONNECTION, runs one NetManager coroutine chosen by conn, then branches
	/// on NetManager's status flags. A pending focus callback is moved aside first, so an OnFocus
	/// run during the request finds NONE and the parked callback only runs after a success.
	/// </summary>
	public virtual IEnumerator RequestConnection(CONNECTION_TYPE conn, HUD_STATE callback_state, LOADING_TYPE callback_load)
	{
		SetState(HUD_STATE.REQUEST_CONNECTION);
		if (callbackOnFocus != HUD_CALLBACK.NONE)
		{
			callbackOnFocusAfterConnection = callbackOnFocus;
			callbackOnFocus = HUD_CALLBACK.NONE;
		}
		switch (conn)
		{
		case CONNECTION_TYPE.INITIALIZE:
			yield return StartCoroutine(Singleton<NetManager>.Instance.Init());
			break;
		case CONNECTION_TYPE.WANTED_QUEST:
			yield return StartCoroutine(Singleton<NetManager>.Instance.GetScoreList(Stage.currentStage));
			break;
		case CONNECTION_TYPE.REGISTER:
			yield return StartCoroutine(Singleton<NetManager>.Instance.Register());
			break;
		case CONNECTION_TYPE.CREATE_INHERIT_SESSION:
			yield return StartCoroutine(Singleton<NetManager>.Instance.CreateInheritSession());
			break;
		case CONNECTION_TYPE.TRANSFER_INHERIT_SESSION:
			yield return StartCoroutine(Singleton<NetManager>.Instance.TransferInheritSession());
			break;
		case CONNECTION_TYPE.SERVER_SYNCHRONIZE:
			yield return StartCoroutine(Singleton<NetManager>.Instance.MirrorDb());
			break;
		case CONNECTION_TYPE.QUEST_START:
			yield return StartCoroutine(Singleton<NetManager>.Instance.QuestStart());
			break;
		case CONNECTION_TYPE.PRESENT_LIST:
			yield return StartCoroutine(Singleton<NetManager>.Instance.GetPresentList());
			break;
		case CONNECTION_TYPE.ACCEPT_PRESENT:
			yield return StartCoroutine(Singleton<NetManager>.Instance.AcceptPresent());
			break;
		case CONNECTION_TYPE.CHANGE_NAME:
			yield return StartCoroutine(Singleton<NetManager>.Instance.ChangeName());
			break;
		case CONNECTION_TYPE.QUEST_CLEAR:
			yield return StartCoroutine(Singleton<NetManager>.Instance.QuestClear());
			break;
		case CONNECTION_TYPE.FRIENDS_SEARCH_INIT:
			yield return StartCoroutine(Singleton<NetManager>.Instance.FriendsSearchInit());
			break;
		case CONNECTION_TYPE.FRIENDS_SEARCH:
			yield return StartCoroutine(Singleton<NetManager>.Instance.FriendsSearch());
			break;
		case CONNECTION_TYPE.FRIENDS_ADD:
			yield return StartCoroutine(Singleton<NetManager>.Instance.FriendsAdd());
			break;
		case CONNECTION_TYPE.FRIENDS_SEARCH_CLOSE:
			yield return StartCoroutine(Singleton<NetManager>.Instance.FriendSearchClose());
			break;
		case CONNECTION_TYPE.FRIEND_LIST_FIRST_ARRIVAL:
			yield return StartCoroutine(Singleton<NetManager>.Instance.friendGetList_firstArrival());
			break;
		case CONNECTION_TYPE.SERIAL_LIST:
			yield return StartCoroutine(Singleton<NetManager>.Instance.SerialGetlist());
			break;
		case CONNECTION_TYPE.SERIAL_USED:
			yield return StartCoroutine(Singleton<NetManager>.Instance.SerialUsed());
			break;
		case CONNECTION_TYPE.INVITE_INPUT:
			yield return StartCoroutine(Singleton<NetManager>.Instance.InviteInput());
			break;
		case CONNECTION_TYPE.SHOP_LIST:
			yield return StartCoroutine(Singleton<NetManager>.Instance.ShopGetlist());
			break;
		case CONNECTION_TYPE.EXCHANGE_LIST:
			yield return StartCoroutine(Singleton<NetManager>.Instance.ExchangeGetlist());
			break;
		case CONNECTION_TYPE.EQUIP_UPDATE:
			yield return StartCoroutine(Singleton<NetManager>.Instance.EquipUpdate());
			break;
		case CONNECTION_TYPE.GASHAPON:
		// GASHAPON and DRAW_LOTTERY issue the same lottery request.
		case CONNECTION_TYPE.DRAW_LOTTERY:
			yield return StartCoroutine(Singleton<NetManager>.Instance.DrawLottery());
			break;
		case CONNECTION_TYPE.GASHAPON_LIST:
			yield return StartCoroutine(Singleton<NetManager>.Instance.GashaponGetlist());
			break;
		case CONNECTION_TYPE.SHOP_BUY_BALL:
			// Purchases mark a transition before the request starts, which also holds back the
			// GAMEOVER modal.
			Singleton<HudManager>.Instance.transition = true;
			yield return StartCoroutine(Singleton<NetManager>.Instance.ShopBuyBallOk());
			break;
		case CONNECTION_TYPE.SHOP_EXCHANGE:
			Singleton<HudManager>.Instance.transition = true;
			yield return StartCoroutine(Singleton<NetManager>.Instance.ShopExchangeOk());
			break;
		case CONNECTION_TYPE.QUEST_HISCORE:
			yield return StartCoroutine(Singleton<NetManager>.Instance.QuestHiscore());
			break;
		case CONNECTION_TYPE.ENCYCLOPEDIA:
			yield return StartCoroutine(Singleton<NetManager>.Instance.Encyclopedia());
			break;
		case CONNECTION_TYPE.CONTINUE_QUEST:
			yield return StartCoroutine(Singleton<NetManager>.Instance.ContinueQuest());
			break;
		case CONNECTION_TYPE.PICKUP_FRIEND:
			yield return StartCoroutine(Singleton<NetManager>.Instance.PickupFriend());
			break;
		case CONNECTION_TYPE.HELP_MAIN:
			yield return StartCoroutine(Singleton<NetManager>.Instance.GetHelpMain());
			break;
		case CONNECTION_TYPE.HELP_SUB:
			yield return StartCoroutine(Singleton<NetManager>.Instance.GetHelpSub());
			break;
		case CONNECTION_TYPE.QUEST_FAIL:
			yield return StartCoroutine(Singleton<NetManager>.Instance.QuestFail());
			break;
		case CONNECTION_TYPE.FRIEND_LIST:
			yield return StartCoroutine(Singleton<NetManager>.Instance.friendGetList());
			break;
		case CONNECTION_TYPE.FRIEND_REQUEST:
			yield return StartCoroutine(Singleton<NetManager>.Instance.friendGetRequest());
			break;
		case CONNECTION_TYPE.FRIEND_ID_SEARCH:
			yield return StartCoroutine(Singleton<NetManager>.Instance.friendIdSeach());
			break;
		case CONNECTION_TYPE.FRIEND_APPROVE:
			yield return StartCoroutine(Singleton<NetManager>.Instance.friend_Approv());
			break;
		case CONNECTION_TYPE.FRIEND_DISSOLVE:
			yield return StartCoroutine(Singleton<NetManager>.Instance.friend_Dissolve());
			break;
		case CONNECTION_TYPE.FRIEND_REJECT:
			yield return StartCoroutine(Singleton<NetManager>.Instance.friend_Reject());
			break;
		case CONNECTION_TYPE.FRIEND_REFER:
			yield return StartCoroutine(Singleton<NetManager>.Instance.friend_Rrefer());
			break;
		case CONNECTION_TYPE.FRIENDS_SEND:
			yield return StartCoroutine(Singleton<NetManager>.Instance.FriendSendAP());
			break;
		case CONNECTION_TYPE.WORD_LIST:
			yield return StartCoroutine(Singleton<NetManager>.Instance.wordlist());
			break;
		case CONNECTION_TYPE.WORD_LIST_STOCK:
			yield return StartCoroutine(Singleton<NetManager>.Instance.wordlistStock());
			break;
		case CONNECTION_TYPE.FRIEND_QUEST_REFER:
			yield return StartCoroutine(Singleton<NetManager>.Instance.friend_Q_Rrefer());
			break;
		case CONNECTION_TYPE.RECOVER_AP:
			yield return StartCoroutine(Singleton<NetManager>.Instance.recoverAP_WithJewell());
			break;
		case CONNECTION_TYPE.STORY_EPISODES:
			yield return StartCoroutine(Singleton<NetManager>.Instance.GetStoryEpisodes());
			break;
		case CONNECTION_TYPE.EVENT_LIST:
			yield return StartCoroutine(Singleton<NetManager>.Instance.GetEventList());
			break;
		case CONNECTION_TYPE.DAILY_EVENT:
			yield return StartCoroutine(Singleton<NetManager>.Instance.GetDailyEvent());
			break;
		case CONNECTION_TYPE.EQUIP_LEVEL_UP:
			yield return StartCoroutine(Singleton<NetManager>.Instance.EquipLevelUp());
			break;
		case CONNECTION_TYPE.EQUIP_SIMULATE:
			yield return StartCoroutine(Singleton<NetManager>.Instance.EquipSimulate());
			break;
		}
		// On success a package download, if flagged, is loaded and global data reloaded first.
		// Then exactly one continuation runs, in this order: callback_state, callback_load, or the
		// parked focus callback. When a state or load is given the parked callback stays parked.
		// If none applies, state stays REQUEST_CONNECTION.
		if (NetManager.success)
		{
			if (NetManager.downloadPackage)
			{
				yield return StartCoroutine(Singleton<LoadingManager>.Instance.loader.LoadPackages(false));
				yield return StartCoroutine(Singleton<LoadingManager>.Instance.ReloadGlobalAfterDataUpdate());
				NetManager.downloadPackage = false;
			}
			if (callback_state != HUD_STATE.NONE)
			{
				SetState(callback_state);
			}
			else if (callback_load != LOADING_TYPE.NONE)
			{
				Singleton<LoadingManager>.Instance.Load(callback_load);
			}
			else if (callbackOnFocusAfterConnection != HUD_CALLBACK.NONE)
			{
				callbackOnFocus = callbackOnFocusAfterConnection;
				callbackOnFocusAfterConnection = HUD_CALLBACK.NONE;
				StartCoroutine_Auto(OnFocus(on: true));
			}
		}
		else if (NetManager.maintenance)
		{
			last_conn = conn;
			last_cb_state = callback_state;
			last_cb_load = callback_load;
			Singleton<ModalManager>.Instance.GenericPopupOneButton(string.Empty, StaticText.Parse(TEXT.N_MAINTENANCE, MODAL_TYPE.MAINTENANCE), TEXT.PD_CLOSE, BUTTON_ACTION.GAME_END);
		}
		else if (!NetManager.activated)
		{
			Singleton<ModalManager>.Instance.GenericPopupOneButton(string.Empty, StaticText.Parse(TEXT.ERROR_MAINTENANCE, MODAL_TYPE.NONE), TEXT.PD_CLOSE, BUTTON_ACTION.GAME_END);
		}
		else if (Singleton<NetManager>.Instance.CheckGenericFlag(2) != 0)
		{
			Singleton<ModalManager>.Instance.GenericPopupOneButton(string.Empty, StaticText.Parse(TEXT.PD_BAN_USER_VIOLATED, MODAL_TYPE.NONE), TEXT.PD_CLOSE, BUTTON_ACTION.GAME_END);
		}
		else
		{
			last_conn = conn;
			last_cb_state = callback_state;
			last_cb_load = callback_load;
			if (!NetManager.initialized)
			{
				yield return StartCoroutine(Singleton<NetManager>.Instance.RequestSession());
				if (NetManager.success)
				{
					askForReconnection = true;
				}
				else
				{
					NetworkError();
				}
			}
			else
			{
				NetworkError();
			}
		}
	}

	/// <summary>
	/// Cancelable requests get two buttons, the first with action HUDMANAGER_RETRY_CONNECTION_1 and
	/// an OK that does nothing; others get a single OK.
	/// </summary>
	public virtual void NetworkError()
	{
		if (NetManager.cancelable)
		{
			Singleton<ModalManager>.Instance.GenericPopup(string.Empty, StaticText.Parse(TEXT.N_ERROR_CONNECTION, MODAL_TYPE.ERROR_CONNECTION), true, TEXT.PD_BUY_87_7, BUTTON_ACTION.HUDMANAGER_RETRY_CONNECTION_1, true, TEXT.PD_OK, BUTTON_ACTION.NONE, null, true);
		}
		else
		{
			Singleton<ModalManager>.Instance.GenericPopupOneButton(string.Empty, StaticText.Parse(TEXT.N_ERROR_CONNECTION, MODAL_TYPE.ERROR_CONNECTION), TEXT.PD_OK, BUTTON_ACTION.NONE);
		}
	}

	/// <summary>
	/// Repeats the last stored request with its stored callbacks.
	/// </summary>
	public virtual void RetryLastConnection()
	{
		StartCoroutine_Auto(RequestConnection(last_conn, last_cb_state, last_cb_load));
	}

	public virtual void Submit()
	{
		Submit(checkResult: true);
	}

	/// <summary>
	/// With checkResult false the word is accepted without a dictionary lookup and chaining is set.
	/// A hit records the word and its length, adds a combo step only while the combo timer is still
	/// running (so the first hit after a break does not count), converts the grid characters and
	/// reloads the combo timer. Both branches end by cleaning the grid with the result and
	/// resetting the drawn word.
	/// </summary>
	public virtual void Submit(bool checkResult)
	{
		chaining = !checkResult;
		lastResult = !checkResult || Dictionary.Request(grid.buffer, true);
		if (lastResult)
		{
			if (checkResult)
			{
				Singleton<HudManager>.Instance.lastConverted = Dictionary.converted;
			}
			statSuccessWords.Add(grid.ToString());
			// characterCount is taken from the buffer before grid.Clean runs; OnOrbOver type 0
			// later reads it.
			grid.characterCount = grid.buffer.length;
			statSuccessCount++;
			statWordLength.Add(grid.characterCount);
			if (comboTimer > 0f)
			{
				comboCount++;
			}
			grid.ConvertChars();
			comboTimer = Settings.comboDuration;
			TutorialManager.Trigger(TUTO_TRIGGER.ATTACK);
			sound.PlayButton(7);
			// If a WordEffect is available the grid slides out instead, and the attack runs at the
			// end of ATTACK_WAIT; otherwise an unchained hit starts a delayed attack and advances
			// the wave and turn counters.
			if (Singleton<WordEffect>.Instance.IsAvailable())
			{
				statSpecialCount++;
				SetState(HUD_STATE.ATTACK_WAIT);
			}
			else if (!chaining)
			{
				StartCoroutine_Auto(manager.DelayAttack());
				manager.wave.Broadcast("DecrementCounter");
				manager.attackBuffer.Add(new AttackBufferCommand(BUFFER_COMMAND_TYPE.UPDATE_TURN, manager.chara.transform, 1));
				// Chain threshold is 4 letters, or 3 when NetManager flag 1 is set; e.g. a
				// 3-letter word activates the chain only with that flag.
				if (grid.buffer.length >= ((!Singleton<NetManager>.Instance.CheckFlag(1)) ? 4 : 3))
				{
					grid.ActivateChain(true);
				}
			}
		}
		else
		{
			// A miss still passes a turn (value 0), drops the chain, ends the combo and advances
			// the wave counters.
			statMissCount++;
			manager.attackBuffer.Add(new AttackBufferCommand(BUFFER_COMMAND_TYPE.UPDATE_TURN, manager.chara.transform, 0));
			statMissWords.Add(grid.ToString());
			grid.ActivateChain(false);
			ComboOver();
			manager.wave.Broadcast("DecrementCounter");
			manager.chara.UpdateSummonSkill();
			CreateMissBox();
			sound.PlaySound(4);
			TutorialManager.Trigger(TUTO_TRIGGER.MISS);
		}
		StartCoroutine_Auto(grid.Clean(lastResult));
		drawWord.Reset();
	}

	/// <summary>
	/// Adds the running combo to the total and clears count and timer; the INPUT countdown only
	/// runs while comboTimer is above zero, so this also stops it.
	/// </summary>
	public virtual void ComboOver()
	{
		statComboCount += comboCount;
		comboCount = 0;
		comboTimer = 0f;
	}

	/// <summary>
	/// Dispatches numeric notifications from tweens. 0 starts play: INPUT unless the grid is
	/// sliding out for an attack, fade of the message box background, timer start. 2 turns READY
	/// into GO only if READY is still current. 3 fades the foreground. 7 to 10 are forwarded to
	/// ModalManager, 11 clears the sub menu, 12 advances the gacha, 13 shows the title. 4, 5, 6 and
	/// any other value do nothing.
	/// </summary>
	public virtual void OnTweenNotify(float param)
	{
		if (param == 0f)
		{
			if (state != HUD_STATE.ATTACK_WAIT)
			{
				SetState(HUD_STATE.INPUT);
			}
			// Requires msgBox to still exist with a MessageBoxBG child carrying a TweenColor.
			MonoBehaviour tween = (MonoBehaviour)(msgBox.FindChild("MessageBoxBG").GetComponent("TweenColor"));
			tween.enabled = true;
			timer.StartTimer();
			started = true;
		}
		else if (param == 1f)
		{
			Debug.LogWarning("Replaced by OnFlashAction");
		}
		else if (param == 2f)
		{
			if (state == HUD_STATE.READY)
			{
				SetState(HUD_STATE.GO);
			}
		}
		else if (param == 3f)
		{
			foregroundFilter.FadeInOut(0.5f, 3);
		}
		else if (param != 4f)
		{
			if (param != 5f)
			{
				if (param != 6f)
				{
					if (param == 7f)
					{
						Singleton<ModalManager>.Instance.Shown();
					}
					else if (param == 8f)
					{
						Singleton<ModalManager>.Instance.Hidden();
					}
					else if (param == 9f)
					{
						Singleton<ModalManager>.Instance.Refocused();
					}
					else if (param == 10f)
					{
						Singleton<ModalManager>.Instance.Unfocused();
					}
					else if (param == 11f)
					{
						DestroySubMenu();
					}
					else if (param == 12f)
					{
						StartCoroutine_Auto(Singleton<GachaManager>.Instance.Next());
					}
					else if (param == 13f)
					{
						Singleton<PrefabPool>.Instance.SendMessageToHandles("title", "ShowTitle", null);
					}
				}
			}
		}
	}

	/// <summary>
	/// Same as the full Flash with fade type 0.
	/// </summary>
	public virtual Transform Flash(float duration, int depth, Color color, FLASH_TYPE type = FLASH_TYPE.DAMAGE)
	{
		return Flash(duration, depth, color, type, 0);
	}

	/// <summary>
	/// Clones the filter template as a full-screen sprite, fades the given colour from alpha 0 to 1
	/// over half of duration, and hands the sprite a register of { 0, type } plus the callback name
	/// "OnFlashAction" before starting it with fadetype. A negative depth stores it as backFilter,
	/// otherwise as frontFilter, replacing any earlier reference; leaving IDLE releases
	/// frontFilter.
	/// </summary>
	public virtual Transform Flash(float duration, int depth, Color color, FLASH_TYPE type, int fadetype)
	{
		GameObject flashObject = (GameObject)UnityEngine.Object.Instantiate(filter.gameObject);
		TweenColor tweenColor = flashObject.GetComponent<TweenColor>();
		tweenColor.duration = duration / 2f;
		color.a = 0f;
		tweenColor.from = color;
		color.a = 1f;
		tweenColor.to = color;
		UISprite sprite = (UISprite)(flashObject.GetComponent("UISprite"));
		sprite.depth = depth;
		float[] register = new float[2]
		{
			0f,
			(float)type
		};
		flashObject.transform.parent = hudParent.parent;
		// Scaled to Screen.width by Screen.height and raised by Screen.height / 2, e.g. 1080 by
		// 1920 sits at y 960.
		flashObject.transform.localScale = new Vector3(Screen.width, Screen.height, 1f);
		flashObject.transform.localPosition = new Vector3(0f, Screen.height / 2, 0f);
		flashObject.SetActive(true);
		flashObject.SendMessage("Init");
		flashObject.SendMessage("SetRegister", register);
		flashObject.SendMessage("SetCallback", "OnFlashAction");
		flashObject.SendMessage("StartSequence", fadetype);
		if (depth < 0)
		{
			backFilter = flashObject.transform;
			return backFilter;
		}
		frontFilter = flashObject.transform;
		return frontFilter;
	}

	/// <summary>
	/// Summons the player's or friend's spirit, counts it, and stops the play timer; timeFlag makes
	/// the next finished OPERATION_WAIT start it again.
	/// </summary>
	public virtual void Summon(bool friend)
	{
		if (friend)
		{
			manager.friendSpirit.Summon();
			statFriendSummonCount++;
		}
		else
		{
			manager.spirit.Summon();
			statSummonCount++;
		}
		timer.StopTimer();
		timeFlag = true;
		TutorialManager.Trigger(TUTO_TRIGGER.SUMMON);
	}

	/// <summary>
	/// Applies an orb's effect by type. 0 adds combo steps unless the wave is over or about to end;
	/// 1 and 6 set summon values on both spirits; 7 shows a heal effect on the character and sets
	/// HP; 9 and 11 drain into the orb's owner; 10 refreshes the drop counters. Other types do
	/// nothing.
	/// </summary>
	public virtual void OnOrbOver(int type, Orb orb)
	{
		bool waveEnding = manager.wave.IsOver();
		if (!waveEnding)
		{
			waveEnding = manager.wave.IsAboutToEnd();
		}
		switch (type)
		{
		case 1:
			manager.spirit.SetSummon(Settings.bonusSummon);
			manager.friendSpirit.SetSummon(Settings.bonusSummon);
			break;
		case 0:
			if (!waveEnding)
			{
				// One step per letter beyond the first: a 5-letter word adds 4, spaced 0.2 s
				// apart; a count of 0 or -1 adds none.
				StartCoroutine_Auto(AddMultipleCombo(grid.characterCount - 1));
			}
			break;
		case 6:
			manager.spirit.SetSummon();
			manager.friendSpirit.SetSummon();
			break;
		case 7:
		{
			Transform healEffect = prefab.Instantiate("HealEffect");
			healEffect.parent = hudParent;
			Vector3 healScale = healEffect.localScale;
			// The heal effect is sized 444 by 475 times the screen ratio, set one axis at a time
			// because Transform.localScale returns a copy.
			healScale.x = 444f * Utils.SCREEN_RATIO();
			healEffect.localScale = healScale;
			healScale = healEffect.localScale;
			healScale.y = 475f * Utils.SCREEN_RATIO();
			healEffect.localScale = healScale;
			HudFollower match = (HudFollower)(healEffect.GetComponent("HudFollower"));
			match.Init(manager.chara.centerOfMass);
			Parameters.SetHp();
			break;
		}
		case 9:
		{
			EnemyController enemyController = (EnemyController)(orb.owner.GetComponent("EnemyController"));
			Transform enemyHeal = prefab.Instantiate("HealEffect");
			enemyHeal.parent = manager.gameRoot;
			enemyHeal.position = enemyController.centerOfMass.position;
			enemyController.Drain();
			break;
		}
		case 11:
		{
			CharaController charaController = (CharaController)(orb.owner.GetComponent("CharaController"));
			Transform charaHeal = prefab.Instantiate("HealEffect");
			charaHeal.parent = manager.gameRoot;
			charaHeal.position = charaController.centerOfMass.position;
			charaController.Drain();
			break;
		}
		case 10:
		{
			// Children alternate icon and label: pair i has its icon at index 2i and its label at
			// 2i+1. Example: dropCount { 2, 0, 1 } with labels "1", "0", "1" updates only label 1,
			// animates icon 0 and plays one sound.
			Transform dropsDisplay = topGauge.FindChild("Drops");
			if (!(dropsDisplay != null))
			{
				break;
			}
			for (int i = 0; i < 3; i++)
			{
				// Convert.ToInt16 throws if the label text is not a number within the short range.
				short shownCount = Convert.ToInt16((dropsDisplay.GetChild(i * 2 + 1).GetComponent("UILabel") as UILabel).text);
				if (shownCount != dropCount[i])
				{
					(dropsDisplay.GetChild(i * 2 + 1).GetComponent("UILabel") as UILabel).text = RuntimeServices.op_Addition(string.Empty, dropCount[i]);
					dropsDisplay.GetChild(i * 2).SendMessage("StartSequence", 0);
					Singleton<SoundManager>.Instance.PlaySound(18);
				}
			}
			break;
		}
		}
	}

	/// <summary>
	/// Adds cnt combo steps 0.2 s apart; it is not tied to the combo timer, so steps landing after
	/// ComboOver count toward the next combo.
	/// </summary>
	public virtual IEnumerator AddMultipleCombo(int cnt)
	{
		int i = 0;
		while (i < cnt)
		{
			comboCount++;
			yield return new WaitForSeconds(0.2f);
			i++;
		}
	}

	/// <summary>
	/// Creates one BigWord under fontParent per converted entry and passes its index.
	/// </summary>
	public virtual void AddBigWord()
	{
		for (int i = 0; i < lastConverted.length; i++)
		{
			Transform word = prefab.Instantiate("BigWord");
			word.parent = fontParent;
			BigWord bigWord = (BigWord)(word.GetComponent("BigWord"));
			bigWord.Init(i);
		}
	}

	/// <summary>
	/// Starts the animated slide back only when the grid is hidden; the HUD returns to INPUT
	/// afterwards.
	/// </summary>
	public virtual void Show(bool reset)
	{
		if (opened)
		{
			redirectAfterClose = HUD_STATE.INPUT;
			SetState(HUD_STATE.OPERATION_WAIT);
		}
	}

	/// <summary>
	/// Shows the grid at once with no slide, no state change and no timer start.
	/// </summary>
	public virtual void QuickShow()
	{
		if (opened)
		{
			openFactor = 0f;
			grid.Show(0f);
			opened = false;
		}
	}

	/// <summary>
	/// Only when the grid is shown: stops the play timer and starts the slide out, whose entry sets
	/// timeFlag so the timer restarts after the next show.
	/// </summary>
	public virtual void Hide()
	{
		if (!opened)
		{
			timer.StopTimer();
			SetState(HUD_STATE.ATTACK_WAIT);
		}
	}

	/// <summary>
	/// Hides the grid at once with no state change, no timer stop and no attack.
	/// </summary>
	public virtual void QuickHide()
	{
		if (!opened)
		{
			openFactor = 1f;
			grid.Hide(0f);
			opened = true;
		}
	}

	/// <summary>
	/// Random.Range on ints returns 0 to 99, so the bubble shows when the roll exceeds 100 -
	/// hintProbability: 30 gives rolls 71 to 99, 29 chances in 100. It shows only after TimeManager
	/// has started. The text joins each GridContent value as a char, and the bubble follows the
	/// character at offset (-0.5, 1.2).
	/// </summary>
	public virtual void ShowHintBubble(Array hintw)
	{
		if (global::UnityEngine.Random.Range(0, 100) > 100 - Settings.hintProbability && TimeManager.started)
		{
			Transform hint = prefab.Instantiate("Hint");
			hint.parent = hudParent;
			hint.localScale = Vector3.one * Utils.SCREEN_RATIO() * 0.9f;
			string text = string.Empty;
			Array array = hintw;
			IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(array);
			while (enumerator.MoveNext())
			{
				GridContent gridContent = (GridContent)enumerator.Current;
				text = RuntimeServices.op_Addition(text, Convert.ToChar(gridContent.val));
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, gridContent);
			}
			UILabel label = (UILabel)(hint.FindChild("Label").GetComponent("UILabel"));
			label.text = text;
			HudFollower match = (HudFollower)(hint.GetComponent("HudFollower"));
			match.Init(manager.chara.centerOfMass, new Vector2(-0.5f, 1.2f));
		}
	}

	/// <summary>
	/// Without reuse, creates a damage label half a unit above pos, converted to screen space and
	/// shifted so the centre is the origin: screen point (900, 300) on 1080 by 1920 becomes (360,
	/// -660). With reuse only the label is re-initialised; its position is kept.
	/// </summary>
	public virtual Transform DamageDraw(Vector3 pos, string prefix, int nDamage, Color color, bool last, Transform reuse = null)
	{
		if (reuse == null)
		{
			Transform damageDisplay = prefab.Instantiate("Damage");
			pos.y += 0.5f;
			pos = Camera.main.WorldToScreenPoint(pos);
			pos.x -= Screen.width / 2;
			pos.y -= Screen.height / 2;
			damageDisplay.parent = fontParent;
			damageDisplay.localPosition = new Vector3(pos.x, pos.y, 0f);
			damageDisplay.localScale = Vector3.one * Utils.SCREEN_RATIO();
			Damage damage = (Damage)(damageDisplay.FindChild("label").GetComponent("Damage"));
			damage.Init(prefix, nDamage, color, last);
			return damageDisplay;
		}
		Damage reusedDamage = (Damage)(reuse.FindChild("label").GetComponent("Damage"));
		reusedDamage.Init(prefix, nDamage, color, last);
		return reuse;
	}

	public virtual void ShowEnemyCount()
	{
	}

	/// <summary>
	/// Clip height is Screen.height * 450 / 800, e.g. 1600 gives 900. Header and footer are kept
	/// under "menu", so HideSubMenu types 1 and 2 can animate them.
	/// </summary>
	public virtual void CreateMenu()
	{
		UIPanel listPanel = (UIPanel)(GameObject.Find("ListPanel").GetComponent("UIPanel"));
		listPanel.clipRange = new Vector4(0f, 0f, 0f, Screen.height * 450f / 800f);
		Singleton<PrefabPool>.Instance.KeepHandle(Singleton<PrefabPool>.Instance.AddTo("MainHeader", Singleton<ModalManager>.Instance.headerParent, Vector3.one, Vector3.zero), "menu");
		Singleton<PrefabPool>.Instance.KeepHandle(Singleton<PrefabPool>.Instance.AddTo("MainFooter", Singleton<ModalManager>.Instance.headerParent, Vector3.one, Vector3.zero), "menu");
	}

	/// <summary>
	/// Hides the Splash child of GridPanel.
	/// </summary>
	public virtual void HideListScene(bool show)
	{
		Transform splash = GameObject.Find("GridPanel").transform.FindChild("Splash");
		splash.gameObject.SetActive(false);
	}

	/// <summary>
	/// The prefab parameter hides the PrefabPool field of the same name, so inside this method
	/// PrefabPool is reached through its singleton and prefab is the map data name. SetMenu runs
	/// first, so lastMenuPage holds the page shown before this map.
	/// </summary>
	public virtual IEnumerator CreateMap(string prefab, MAP_TYPE type)
	{
		string typeStr = "MainMap";
		if (type == MAP_TYPE.SUB)
		{
			typeStr = "SubMap";
			SetMenu(MENU_PAGE.MAP2);
		}
		else
		{
			SetMenu(MENU_PAGE.MAP1);
		}
		Singleton<PrefabPool>.Instance.KeepHandle(Singleton<PrefabPool>.Instance.AddTo(typeStr, menuParent, Vector3.one, Vector3.zero), "submenu");
		UIPanel listPanel = (UIPanel)(GameObject.Find("ListPanel").GetComponent("UIPanel"));
		Vector4 clipRange = listPanel.clipRange;
		clipRange.x = 0f;
		listPanel.clipRange = clipRange;
		clipRange = listPanel.clipRange;
		clipRange.y = 0f;
		listPanel.clipRange = clipRange;
		// The list is clipped to the full width and to Screen.height minus 118 times the screen
		// ratio, and moved up by half that amount: ratio 1.5 removes 177 and moves it up 88.5.
		listPanel.transform.localPosition = new Vector3(0f, 118f * Utils.SCREEN_RATIO() / 2f, 0f);
		clipRange = listPanel.clipRange;
		clipRange.z = Utils.ScreenWidth();
		listPanel.clipRange = clipRange;
		clipRange = listPanel.clipRange;
		clipRange.w = (float)Screen.height - 118f * Utils.SCREEN_RATIO();
		listPanel.clipRange = clipRange;
		UIDraggablePanel dragPanel = (UIDraggablePanel)(listPanel.transform.GetComponent("UIDraggablePanel"));
		dragPanel.scale.x = 1f;
		dragPanel.scale.y = 1f;
		dragPanel.dragEffect = UIDraggablePanel.DragEffect.Momentum;
		dragPanel.disableDragIfFits = true;
		dragPanel.enabled = true;
		Transform map = (Transform)(UnityEngine.Object.Instantiate(Singleton<LoadingManager>.Instance.loader.LoadData(prefab)));
		map.parent = listPanel.transform;
		Singleton<PrefabPool>.Instance.KeepHandle(map, "submenu");
		// The main map is centred on the next area and a sub map on the next stage, both from the
		// server flow data.
		map.SendMessage("Center", (type == MAP_TYPE.MAIN) ? Singleton<NetManager>.Instance.db.flow().next.area : Singleton<NetManager>.Instance.db.flow().next.stage);
		if (type == MAP_TYPE.SUB)
		{
			// An empty selectedButton falls back to "MapButton" plus the next stage number.
			if (MapHandler.selectedButton == string.Empty)
			{
				Debug.Log(RuntimeServices.op_Addition("MapButton", Singleton<NetManager>.Instance.db.flow().next.stage));
				map.SendMessage("WhereAmI", RuntimeServices.op_Addition("MapButton", Singleton<NetManager>.Instance.db.flow().next.stage));
			}
			else
			{
				Debug.Log(MapHandler.selectedButton);
				map.SendMessage("WhereAmI", MapHandler.selectedButton);
			}
		}
		UICamera.stickyPress = true;
		GameObject.Find("HeadPanel").BroadcastMessage("StartSequence", 1);
		// Field1 music restarts only when arriving from a page other than the two map pages, so
		// moving between maps keeps the music playing.
		if (lastMenuPage != MENU_PAGE.MAP1 && lastMenuPage != MENU_PAGE.MAP2)
		{
			sound.PlayBGM("Field1");
		}
		TutorialManager.Trigger(TUTO_TRIGGER.MAP_LOADED);
		// transition is cleared half a second after the header sequence starts.
		yield return new WaitForSeconds(0.5f);
		transition = false;
	}

	public virtual void CreateEquipSet()
	{
		Singleton<PrefabPool>.Instance.KeepHandle(Singleton<PrefabPool>.Instance.AddTo("Window1", menuParent, Vector3.one, Vector3.zero), "submenu");
	}

	/// <summary>
	/// Starts the close sequences: type 0 also plays the header sequence 0; every type sends
	/// sequence 1 to the sub menu; type 1 also sends 1 to the menu and then 2 to the sub menu; type
	/// 2 sends 2 to the menu. menuPage becomes NONE while lastMenuPage keeps the page just closed.
	/// </summary>
	public virtual void HideSubMenu(int type)
	{
		transition = true;
		if (type == 0)
		{
			GameObject.Find("HeadPanel").BroadcastMessage("StartSequence", 0);
		}
		Singleton<PrefabPool>.Instance.SendMessageToHandles("submenu", "StartSequence", 1);
		if (type == 1)
		{
			Singleton<PrefabPool>.Instance.SendMessageToHandles("menu", "StartSequence", 1);
			Singleton<PrefabPool>.Instance.SendMessageToHandles("submenu", "StartSequence", 2);
		}
		if (type == 2)
		{
			Singleton<PrefabPool>.Instance.SendMessageToHandles("menu", "StartSequence", 2);
		}
		SetMenu(MENU_PAGE.NONE);
	}

	/// <summary>
	/// Clears every "submenu" handle, then runs OnFocus(true), which consumes whatever
	/// callbackOnFocus is queued. EVENT_STAGE relies on this: it queues the next page, then
	/// HideSubMenu, and tween code 11 calls this method.
	/// </summary>
	public virtual void DestroySubMenu()
	{
		Singleton<PrefabPool>.Instance.ClearHandles("submenu");
		StartCoroutine_Auto(OnFocus(on: true));
	}

	/// <summary>
	/// Unity's Destroy takes effect at the end of the frame, so childCount stays fixed and indexing
	/// through the children reaches all of them.
	/// </summary>
	public virtual void DeleteListAll()
	{
		Transform listPanel = GameObject.Find("ListPanel").transform;
		for (int i = 0; i < listPanel.childCount; i++)
		{
			UnityEngine.Object.Destroy(listPanel.GetChild(i).gameObject);
		}
		UICamera.stickyPress = false;
	}

	/// <summary>
	/// DestroyImmediate removes the character and spirit at once, before the helper list builds in
	/// the same frame.
	/// </summary>
	public virtual void DestroyAvater()
	{
		if (Singleton<Manager>.Instance.chara != null)
		{
			UnityEngine.Object.DestroyImmediate(Singleton<Manager>.Instance.chara.gameObject);
		}
		if (Singleton<Manager>.Instance.spirit != null)
		{
			UnityEngine.Object.DestroyImmediate(Singleton<Manager>.Instance.spirit.gameObject);
		}
	}

	/// <summary>
	/// Builds the quest list from the last header to the first, skipping hidden quests, quests
	/// whose condition is not cleared, and, during the tutorial, quests already cleared. Clip
	/// height is Screen.height minus 295 times the screen ratio and drag is vertical only.
	/// </summary>
	public virtual IEnumerator CreateListAll(bool useClouds)
	{
		// DestroySubMenu also runs OnFocus; reached from the QUEST1 callback, which has already
		// taken the queue, it finds NONE and only unlocks input.
		DestroySubMenu();
		DeleteListAll();
		SetMenu(MENU_PAGE.QUEST1);
		Singleton<PrefabPool>.Instance.KeepHandle(Singleton<PrefabPool>.Instance.AddTo("QuestList", menuParent, Vector3.one, Vector3.zero), "submenu");
		UIPanel listPanel = (UIPanel)(GameObject.Find("ListPanel").GetComponent("UIPanel"));
		Vector4 clipRange = listPanel.clipRange;
		clipRange.x = 0f;
		listPanel.clipRange = clipRange;
		clipRange = listPanel.clipRange;
		clipRange.y = 0f;
		listPanel.clipRange = clipRange;
		listPanel.transform.localPosition = new Vector3(0f, 50f * Utils.SCREEN_RATIO(), 0f);
		clipRange = listPanel.clipRange;
		clipRange.z = Utils.ScreenWidth();
		listPanel.clipRange = clipRange;
		clipRange = listPanel.clipRange;
		clipRange.w = (float)Screen.height - (110f * Utils.SCREEN_RATIO() + 185f * Utils.SCREEN_RATIO());
		listPanel.clipRange = clipRange;
		UIDraggablePanel dragPanel = (UIDraggablePanel)(listPanel.transform.GetComponent("UIDraggablePanel"));
		dragPanel.scale.x = 0f;
		dragPanel.scale.y = 1f;
		dragPanel.dragEffect = UIDraggablePanel.DragEffect.MomentumAndSpring;
		dragPanel.disableDragIfFits = true;
		dragPanel.enabled = true;
		Transform table = prefab.AddTo("ListTable", GameObject.Find("ListPanel").transform);
		int leng = Stage.GetQuestCount();
		QuestDescriptor qD = null;
		for (int i = 0; i < leng; i++)
		{
			qD = Stage.headers[leng - (i + 1)];
			if (qD.hidden)
			{
				continue;
			}
			if (!Singleton<NetManager>.Instance.db.IsQuestCleared(qD.condition))
			{
				continue;
			}
			if (TutorialManager.activated)
			{
				if (Singleton<NetManager>.Instance.db.IsQuestCleared(qD.id))
				{
					continue;
				}
			}
			Transform item = prefab.Instantiate("ListItem");
			item.parent = table.GetChild(0);
			// Items get the loop index as a two-digit prefix; with leng 5, i = 0 names "00" plus
			// the prefab name and initialises header 4.
			item.name = RuntimeServices.op_Addition(i.ToString("D2"), item.name);
			item.localScale = Vector3.one;
			item.BroadcastMessage("Init", leng - (i + 1));
		}
		((UITable)table.GetChild(0).GetComponent("UITable")).Reposition();
		Singleton<PrefabPool>.Instance.KeepHandle(table, "submenu");
		UICamera.stickyPress = true;
		if (lastMenuPage != MENU_PAGE.QUEST1 && lastMenuPage != MENU_PAGE.QUEST2)
		{
			sound.PlayBGM("Field2");
		}
		// useClouds comes from the QUEST1 callback as lastMenuPage != QUEST2.
		if (useClouds)
		{
			GameObject.Find("HeadPanel").BroadcastMessage("StartSequence", 1);
		}
		yield return new WaitForSeconds(0.5f);
		transition = false;
	}

	/// <summary>
	/// Stores the pickup data in QuestFriendPickup.helpD before the pickup prefabs are created,
	/// then sets the same list clip and drag as CreateListAll.
	/// </summary>
	public virtual IEnumerator CreateAndSetHelperList(BinaryLoader.friend_pickup_data d)
	{
		QuestFriendPickup.helpD = d;
		CreateHelperList();
		UIPanel listPanel = (UIPanel)(GameObject.Find("ListPanel").GetComponent("UIPanel"));
		Vector4 clipRange = listPanel.clipRange;
		clipRange.x = 0f;
		listPanel.clipRange = clipRange;
		clipRange = listPanel.clipRange;
		clipRange.y = 0f;
		listPanel.clipRange = clipRange;
		listPanel.transform.localPosition = new Vector3(0f, 50f * Utils.SCREEN_RATIO(), 0f);
		clipRange = listPanel.clipRange;
		clipRange.z = Utils.ScreenWidth();
		listPanel.clipRange = clipRange;
		clipRange = listPanel.clipRange;
		clipRange.w = (float)Screen.height - (110f * Utils.SCREEN_RATIO() + 185f * Utils.SCREEN_RATIO());
		listPanel.clipRange = clipRange;
		UIDraggablePanel dragPanel = (UIDraggablePanel)(listPanel.transform.GetComponent("UIDraggablePanel"));
		dragPanel.scale.x = 0f;
		dragPanel.scale.y = 1f;
		dragPanel.dragEffect = UIDraggablePanel.DragEffect.MomentumAndSpring;
		dragPanel.disableDragIfFits = true;
		dragPanel.enabled = true;
		GameObject.Find("HeadPanel").BroadcastMessage("StartSequence", 1);
		yield return new WaitForSeconds(0.5f);
		transition = false;
	}

	/// <summary>
	/// Marks the page QUEST1, clears the sub menu (running OnFocus), removes the character and
	/// spirit, and adds the pickup list and its menu; transition is cleared here without the
	/// half-second delay used by CreateAndSetHelperList.
	/// </summary>
	public virtual void CreateHelperList()
	{
		SetMenu(MENU_PAGE.QUEST1);
		DestroySubMenu();
		DestroyAvater();
		Singleton<PrefabPool>.Instance.KeepHandle(Singleton<PrefabPool>.Instance.AddTo("QuestFriendPickup", GameObject.Find("ListPanel").transform, Vector3.one, Vector3.zero), "submenu");
		Singleton<PrefabPool>.Instance.KeepHandle(Singleton<PrefabPool>.Instance.AddTo("QuestFriendPickupMenu", menuParent, Vector3.one, Vector3.zero), "submenu");
		Singleton<HudManager>.Instance.transition = false;
	}

	/// <summary>
	/// Set selection drags horizontally only. Any SpringPanel left on the panel is removed so it
	/// stops pulling the panel, the drag is disabled and the panel reset to the origin; the clip
	/// height is Screen.height minus 200 times the screen ratio.
	/// </summary>
	public virtual IEnumerator CreateSetSelection()
	{
		DestroySubMenu();
		UIPanel listPanel = (UIPanel)(GameObject.Find("ListPanel").GetComponent("UIPanel"));
		Vector4 clipRange = listPanel.clipRange;
		clipRange.x = 0f;
		listPanel.clipRange = clipRange;
		clipRange = listPanel.clipRange;
		clipRange.y = 0f;
		listPanel.clipRange = clipRange;
		listPanel.transform.localPosition = Vector3.zero;
		clipRange = listPanel.clipRange;
		clipRange.z = Utils.ScreenWidth();
		listPanel.clipRange = clipRange;
		clipRange = listPanel.clipRange;
		clipRange.w = (float)Screen.height - 100f * Utils.SCREEN_RATIO() * 2f;
		listPanel.clipRange = clipRange;
		UIDraggablePanel dragPanel = (UIDraggablePanel)(listPanel.transform.GetComponent("UIDraggablePanel"));
		dragPanel.scale.x = 1f;
		dragPanel.scale.y = 0f;
		dragPanel.dragEffect = UIDraggablePanel.DragEffect.MomentumAndSpring;
		Component springPanel = listPanel.GetComponent("SpringPanel");
		if (springPanel != null)
		{
			UnityEngine.Object.Destroy(springPanel);
		}
		dragPanel.enabled = false;
		listPanel.transform.localPosition = Vector3.zero;
		Singleton<PrefabPool>.Instance.KeepHandle(Singleton<PrefabPool>.Instance.AddTo("CharaSetViews", listPanel.transform, Vector3.one, Vector3.zero), "submenu");
		SetMenu(MENU_PAGE.QUEST2);
		if (lastMenuPage != MENU_PAGE.QUEST1 && lastMenuPage != MENU_PAGE.QUEST2)
		{
			sound.PlayBGM("Field2");
		}
		GameObject.Find("HeadPanel").BroadcastMessage("StartSequence", 1);
		yield return new WaitForSeconds(0.5f);
		transition = false;
	}

	/// <summary>
	/// Passes when the cost equals the current AP: cost 10 with 10 AP is enough.
	/// </summary>
	private bool CheckAPAmount()
	{
		bool result = false;
		if (selected_quest_ap <= Singleton<NetManager>.Instance.db.GetCurrentAP())
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// With enough AP, refills NetManager.input with the current quest id and an empty string,
	/// marks a transition and runs the quest start action (the tutorial has its own). Otherwise
	/// shows the insufficient dialog and returns false.
	/// </summary>
	public virtual bool questStartWithCheck()
	{
		if (CheckAPAmount())
		{
			Singleton<NetManager>.Instance.input.Clear();
			Singleton<NetManager>.Instance.input.Add(Stage.headers[Stage.currentQuest].id);
			Singleton<NetManager>.Instance.input.Add(string.Empty);
			Singleton<HudManager>.Instance.transition = true;
			if (TutorialManager.activated)
			{
				Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.TUTORIAL_QUEST_START_CONNECTION);
			}
			else
			{
				Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.QUEST_START_CONNECTION);
			}
			return true;
		}
		Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.DIALOG_INSUFFICENT_PAY);
		return false;
	}

	public virtual void CreateMissBox()
	{
		missBox.SendMessage("StartSequence", 0);
	}

	public virtual void LoadHud()
	{
		CreateHUD();
	}

	/// <summary>
	/// params[0] is coerced to a Transform and params[1] read as the action number. Only action 6
	/// and the default case release the flash; the others leave it as it is.
	/// </summary>
	public virtual void OnFlashAction(ArrayList @params)
	{
		object obj = @params[0];
		if (!(obj is Transform))
		{
			obj = RuntimeServices.Coerce(obj, typeof(Transform));
		}
		Transform flashTarget = (Transform)obj;
		int action = RuntimeServices.UnboxInt32(@params[1]);
		switch (action)
		{
		case 1:
			// An unregistered player gets the agreement modal first, with PLAYER_REGISTER queued
			// so the next OnFocus continues the registration.
			if (!Singleton<NetManager>.Instance.isRegistered)
			{
				callbackOnFocus = HUD_CALLBACK.PLAYER_REGISTER;
				Singleton<ModalManager>.Instance.Show(MODAL_TYPE.AGREEMENT, null, false);
				break;
			}
			TutorialManager.scene = Singleton<NetManager>.Instance.tutorialStatus;
			Singleton<NetManager>.Instance.input.Add("all");
			// Tutorial scenes 1 to 9 restart the tutorial and sync with MENU queued; scene 0 syncs
			// and then loads the prologue; 10 and above sync with MENU queued. The sync's success
			// hands MENU back to OnFocus through the parked callback.
			if (TutorialManager.scene < 10)
			{
				if (TutorialManager.scene != 0)
				{
					TutorialManager.scene = Singleton<NetManager>.Instance.tutorialStatus;
					TutorialManager.Init();
					TutorialManager.started = true;
					callbackOnFocus = HUD_CALLBACK.MENU;
					StartCoroutine_Auto(RequestConnection(CONNECTION_TYPE.SERVER_SYNCHRONIZE, HUD_STATE.NONE, LOADING_TYPE.NONE));
				}
				else
				{
					StartCoroutine_Auto(RequestConnection(CONNECTION_TYPE.SERVER_SYNCHRONIZE, HUD_STATE.NONE, LOADING_TYPE.PROLOGUE));
				}
			}
			else
			{
				callbackOnFocus = HUD_CALLBACK.MENU;
				StartCoroutine_Auto(RequestConnection(CONNECTION_TYPE.SERVER_SYNCHRONIZE, HUD_STATE.NONE, LOADING_TYPE.NONE));
			}
			break;
		case 2:
			StartCoroutine_Auto(RequestConnection(CONNECTION_TYPE.QUEST_START, HUD_STATE.NONE, LOADING_TYPE.SCENE));
			break;
		case 3:
		case 4:
			PickDestination();
			Singleton<LoadingManager>.Instance.Load(LOADING_TYPE.MENU);
			break;
		case 5:
			Singleton<LoadingManager>.Instance.Load(LOADING_TYPE.STORY);
			break;
		case 6:
			StoryManager.Play();
			flashTarget.SendMessage("Release");
			break;
		case 7:
			StartCoroutine_Auto(OnFocus(on: true));
			break;
		case 11:
			Singleton<LoadingManager>.Instance.Load(LOADING_TYPE.PROLOGUE);
			break;
		case 8:
			Singleton<LoadingManager>.Instance.Load(LOADING_TYPE.GACHA);
			break;
		case 9:
			StartCoroutine_Auto(Singleton<Manager>.Instance.spirit.UpdateSummon());
			StartCoroutine_Auto(Singleton<Manager>.Instance.friendSpirit.UpdateSummon());
			break;
		case 10:
			Singleton<GachaManager>.Instance.Clear();
			callbackOnFocus = HUD_CALLBACK.MENU;
			isAfterGashapon = true;
			Singleton<LoadingManager>.Instance.Load(LOADING_TYPE.MENU);
			break;
		default:
			flashTarget.SendMessage("Release");
			break;
		}
	}

	/// <summary>
	/// Picks the focus callback for returning from a battle, first match wins: tutorial goes to
	/// MENU, an event stage to EVENT_VERIFY, another area than the next one to MENU, the same area
	/// but another stage to MENU1, both matching to EVENT_VERIFY. The selected ids are compared
	/// after adding 1: area id 2 matches next area 3.
	/// </summary>
	public virtual void PickDestination()
	{
		if (TutorialManager.activated)
		{
			callbackOnFocus = HUD_CALLBACK.MENU;
			return;
		}
		if (MapHandler.isEvent)
		{
			callbackOnFocus = HUD_CALLBACK.EVENT_VERIFY;
			return;
		}
		if (MapHandler.selectedAreaId + 1 != Singleton<NetManager>.Instance.db.flow().next.area)
		{
			callbackOnFocus = HUD_CALLBACK.MENU;
		}
		else if (MapHandler.selectedStageId + 1 != Singleton<NetManager>.Instance.db.flow().next.stage)
		{
			callbackOnFocus = HUD_CALLBACK.MENU1;
		}
		else
		{
			callbackOnFocus = HUD_CALLBACK.EVENT_VERIFY;
		}
	}

	/// <summary>
	/// Takes the queued callback and resets it to NONE before acting, so any callback set while
	/// handling becomes the next step; input is unlocked on every call with on true. Several cases
	/// queue their follow-up and then connect, e.g. SYNCHRONIZE queues CONNECTION, the sync parks
	/// it and restores it on success, and CONNECTION then queues MENU while fetching notifications.
	/// </summary>
	public virtual IEnumerator OnFocus(bool on)
	{
		if (on)
		{
			HUD_CALLBACK callback = callbackOnFocus;
			callbackOnFocus = HUD_CALLBACK.NONE;
			manager.inputLocked = false;
			GameObject.Find("GUICamera").SendMessage("UnlockInput");
			switch (callback)
			{
			case HUD_CALLBACK.PLAYER_REGISTER:
				callbackOnFocus = HUD_CALLBACK.NAME;
				Singleton<ModalManager>.Instance.Show(MODAL_TYPE.NAME_INPUT, base.transform, true);
				break;
			case HUD_CALLBACK.NAME:
				if (Singleton<NetManager>.Instance.isRegistered)
				{
					Singleton<NetManager>.Instance.input.Add("all");
					StartCoroutine_Auto(RequestConnection(CONNECTION_TYPE.SERVER_SYNCHRONIZE, HUD_STATE.NONE, LOADING_TYPE.PROLOGUE));
				}
				else
				{
					callbackOnFocus = HUD_CALLBACK.NAME;
				}
				break;
			case HUD_CALLBACK.SYNCHRONIZE:
				callbackOnFocus = HUD_CALLBACK.CONNECTION;
				Singleton<NetManager>.Instance.input.Add("all");
				StartCoroutine_Auto(RequestConnection(CONNECTION_TYPE.SERVER_SYNCHRONIZE, HUD_STATE.NONE, LOADING_TYPE.NONE));
				break;
			case HUD_CALLBACK.SYNCHRONIZE_SCENE:
				Singleton<NetManager>.Instance.input.Add("all");
				StartCoroutine_Auto(RequestConnection(CONNECTION_TYPE.SERVER_SYNCHRONIZE, HUD_STATE.NONE, LOADING_TYPE.SCENE));
				break;
			case HUD_CALLBACK.CONNECTION:
				callbackOnFocus = HUD_CALLBACK.MENU;
				StartCoroutine_Auto(Singleton<NetManager>.Instance.GetNotificationList());
				break;
			// With the menu scene loaded: builds the main map, then handles at most one of the
			// gashapon result (with MENU2 queued after it), the overlimit check, restoring a
			// playing story, or closing all menus. Without it, MENU is queued again and the menu
			// scene loaded so it runs once more later.
			case HUD_CALLBACK.MENU:
				if (menuLoaded)
				{
					yield return StartCoroutine(Singleton<LoadingManager>.Instance.loader.RetrieveData("MainMap1"));
					StartCoroutine_Auto(CreateMap("MainMap1", MAP_TYPE.MAIN));
					Singleton<LoadingManager>.Instance.loader.ClosePackage();
					if (isAfterGashapon)
					{
						Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.MENU2;
						isAfterGashapon = false;
						Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.DIALOG_EVENT_CARD_RESULT);
						TutorialManager.Trigger(TUTO_TRIGGER.GACHA_RESULT);
						break;
					}
					if (checkOverlimit)
					{
						checkOverlimit = false;
						Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.DIALOG_EVENT_CALLBACK_CHECK_OVERLIMIT);
						break;
					}
					if (StoryMenu.isPlayStory)
					{
						Singleton<ModalManager>.Instance.window.gameObject.SetActive(true);
						MenuPage.restoreStack();
						break;
					}
					if (closeAllMenu)
					{
						closeAllMenu = false;
						if (ModalManager.activated)
						{
							Singleton<ModalManager>.Instance.Close();
						}
						MenuPage.Close();
					}
					break;
				}
				callbackOnFocus = HUD_CALLBACK.MENU;
				Singleton<LoadingManager>.Instance.Load(LOADING_TYPE.MENU);
				break;
			case HUD_CALLBACK.MENU1:
				// Without a loaded menu the callback is queued again, falling back to MENU when no
				// area is selected.
				if (!menuLoaded)
				{
					if (MapHandler.selectedArea == string.Empty)
					{
						callbackOnFocus = HUD_CALLBACK.MENU;
					}
					else
					{
						callbackOnFocus = HUD_CALLBACK.MENU1;
					}
					Singleton<LoadingManager>.Instance.Load(LOADING_TYPE.MENU);
					break;
				}
				yield return StartCoroutine(Singleton<LoadingManager>.Instance.loader.RetrieveData(MapHandler.selectedArea));
				MapHandler.isEvent = false;
				StartCoroutine_Auto(CreateMap(MapHandler.selectedArea, MAP_TYPE.SUB));
				Singleton<LoadingManager>.Instance.loader.ClosePackage();
				if (StoryMenu.isPlayStory && Singleton<ModalManager>.Instance.window != null)
				{
					Singleton<ModalManager>.Instance.window.gameObject.SetActive(true);
				}
				else if (checkOverlimit)
				{
					checkOverlimit = false;
					Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.DIALOG_EVENT_CALLBACK_CHECK_OVERLIMIT);
				}
				else if (StoryMenu.isPlayStory)
				{
					Singleton<ModalManager>.Instance.window.gameObject.SetActive(true);
				}
				break;
			case HUD_CALLBACK.EVENT_VERIFY:
				// Destroys the current background at once and reloads it, queues QUEST1, adds the
				// ids of every quest whose condition is cleared (last header first) to
				// NetManager.input, then requests the wanted-quest list; its success runs QUEST1
				// through the parked callback.
				if (menuLoaded)
				{
					if (Singleton<Manager>.Instance.bg != null)
					{
						UnityEngine.Object.DestroyImmediate(Singleton<Manager>.Instance.bg.gameObject);
					}
					yield return StartCoroutine(Singleton<LoadingManager>.Instance.BackgroundLoading());
					callbackOnFocus = HUD_CALLBACK.QUEST1;
					for (int i = 0; i < Stage.GetQuestCount(); i++)
					{
						if (Singleton<NetManager>.Instance.db.IsQuestCleared(Stage.headers[Stage.GetQuestCount() - i - 1].condition))
						{
							Singleton<NetManager>.Instance.input.Add(Stage.headers[Stage.GetQuestCount() - i - 1].id);
						}
					}
					yield return StartCoroutine(RequestConnection(CONNECTION_TYPE.WANTED_QUEST, HUD_STATE.NONE, LOADING_TYPE.NONE));
				}
				else
				{
					callbackOnFocus = HUD_CALLBACK.EVENT_VERIFY;
					Singleton<LoadingManager>.Instance.Load(LOADING_TYPE.MENU);
				}
				break;
			case HUD_CALLBACK.QUEST1:
				if (menuLoaded)
				{
					if (manager.bg == null)
					{
						yield return StartCoroutine(Singleton<LoadingManager>.Instance.BackgroundLoading());
					}
					// Waits a frame before and after starting the list build; the build itself
					// runs on as its own coroutine.
					yield return null;
					StartCoroutine_Auto(CreateListAll(lastMenuPage != MENU_PAGE.QUEST2));
					yield return null;
					if (StoryMenu.isPlayStory)
					{
						Singleton<ModalManager>.Instance.window.gameObject.SetActive(true);
					}
					else if (checkOverlimit)
					{
						checkOverlimit = false;
						Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.DIALOG_EVENT_CALLBACK_CHECK_OVERLIMIT);
					}
				}
				else
				{
					callbackOnFocus = HUD_CALLBACK.QUEST1;
					Singleton<LoadingManager>.Instance.Load(LOADING_TYPE.MENU);
				}
				break;
			// Syncs with "mission" as input and QUEST4 queued, so a successful sync opens the set
			// selection.
			case HUD_CALLBACK.MISSION:
				callbackOnFocus = HUD_CALLBACK.QUEST4;
				Singleton<NetManager>.Instance.input.Add("mission");
				StartCoroutine_Auto(RequestConnection(CONNECTION_TYPE.SERVER_SYNCHRONIZE, HUD_STATE.NONE, LOADING_TYPE.NONE));
				break;
			case HUD_CALLBACK.QUEST4:
				if (menuLoaded)
				{
					if (manager.bg == null)
					{
						yield return StartCoroutine(Singleton<LoadingManager>.Instance.BackgroundLoading());
					}
					yield return null;
					StartCoroutine_Auto(CreateSetSelection());
					yield return null;
					if (StoryMenu.isPlayStory)
					{
						Singleton<ModalManager>.Instance.window.gameObject.SetActive(true);
					}
				}
				else
				{
					callbackOnFocus = HUD_CALLBACK.QUEST4;
					Singleton<LoadingManager>.Instance.Load(LOADING_TYPE.MENU);
				}
				break;
			case HUD_CALLBACK.STORY:
				// Covers the screen with a 2-second black front flash of type TAP_DEFAULT and fade
				// type 1.
				Singleton<HudManager>.Instance.Flash(2f, Utils.FLASH_LAYER_FRONT, Color.black, FLASH_TYPE.TAP_DEFAULT, 1);
				break;
			case HUD_CALLBACK.EQUIP_MENU:
				MenuPage.Instantiate(MENUPAGE_TYPE.EQUIP_MENU);
				break;
			case HUD_CALLBACK.MENU2:
				yield return null;
				checkOverlimit = false;
				Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.DIALOG_EVENT_CALLBACK_CHECK_OVERLIMIT);
				break;
			case HUD_CALLBACK.SHOP:
				Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.BACKGROUND_SHOP);
				break;
			case HUD_CALLBACK.GO_GASHAPON:
				StartCoroutine_Auto(RequestConnection(CONNECTION_TYPE.GASHAPON_LIST, HUD_STATE.NONE, LOADING_TYPE.NONE));
				break;
			case HUD_CALLBACK.STORY_MENU:
				MenuPage.Instantiate(MENUPAGE_TYPE.STORY);
				break;
			case HUD_CALLBACK.CONTINUE_QUEST:
				// Resumes a battle after a continue: restores HP, removes the overlay box, returns
				// to INPUT, resets wave counters and effects, redraws the summon gauge by hiding
				// and showing it, puts all actors idle, records state and restarts timer and game.
				Parameters.SetHp();
				if (msgBox != null)
				{
					UnityEngine.Object.Destroy(msgBox.gameObject);
				}
				sound.PlayCurrentBGM();
				SetState(HUD_STATE.INPUT);
				manager.wave.Broadcast("ResetCounter");
				manager.chara.ClearEffects();
				summonButton.parent.BroadcastMessage("ShowSummonGauge", false);
				summonButton.parent.BroadcastMessage("ShowSummonGauge", true);
				manager.chara.anim.Play("idle");
				manager.chara.GoToIdle();
				manager.spirit.GoToIdle();
				manager.friendSpirit.GoToIdle();
				manager.SetAttackAvailable(true);
				UICamera.stickyPress = false;
				StateRecorder.Record();
				Singleton<TimeManager>.Instance.StartTimer();
				manager.started = true;
				manager.SetState(GAME_STATE.START);
				break;
			case HUD_CALLBACK.FRIEND_REQUEST:
				// Uses the dialog when NetManager's output holds entries, otherwise a one-button
				// popup.
				if (Singleton<NetManager>.Instance.output.length > 0)
				{
					Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.DIALOG_EVENT_CALLBACK_CHECK_FRIEND_REQUEST);
					Singleton<ModalManager>.Instance.window.BroadcastMessage("ShowNext");
				}
				else
				{
					Singleton<ModalManager>.Instance.GenericPopupOneButton("今日の課題", StaticText.Parse(TEXT.N_FRIEND_TODAY_CHALLENGE, MODAL_TYPE.N_FRIEND_TODAY_CHALLENGE), TEXT.PD_DIALOG_OK, BUTTON_ACTION.BTTN_OK);
				}
				break;
			case HUD_CALLBACK.LACK_DATA:
				Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.DIALOG_LACK_DATA);
				break;
			case HUD_CALLBACK.LACK_DATA_PICKUP:
				Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.DIALOG_LACK_DATA_PICKUP);
				break;
			case HUD_CALLBACK.INITIALIZE:
				// As at the start: app/init, then the title, whose tap brings the player's home map.
				StartCoroutine_Auto(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.INITIALIZE, HUD_STATE.NONE, LOADING_TYPE.SPLASH));
				break;
			case HUD_CALLBACK.EVENT_STAGE:
			{
				// stageInfo is read by position: 0 the stage id, 1 the stage name, 2 the stage, 3
				// the opening story name. A non-empty story not yet seen queues STORY with a stage
				// story callback; otherwise EVENT_VERIFY is queued. HideSubMenu then starts the
				// close that leads to the next OnFocus.
				MapHandler.isEvent = true;
				MapHandler.selectedStageId = RuntimeServices.UnboxInt32(EventListMenu.stageInfo[0]);
				object obj = EventListMenu.stageInfo[1];
				if (!(obj is string))
				{
					obj = RuntimeServices.Coerce(obj, typeof(string));
				}
				MapHandler.selectedStageName = (string)obj;
				obj = EventListMenu.stageInfo[2];
				if (!(obj is string))
				{
					obj = RuntimeServices.Coerce(obj, typeof(string));
				}
				MapHandler.selectedStage = (string)obj;
				obj = EventListMenu.stageInfo[3];
				if (!(obj is string))
				{
					obj = RuntimeServices.Coerce(obj, typeof(string));
				}
				string opening = (string)obj;
				if (opening != string.Empty && !StoryManager.AlreadySeen(opening))
				{
					StoryManager.storyName = opening;
					StoryManager.callback = STORY_CALLBACK.STAGE;
					Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.STORY;
				}
				else
				{
					Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.EVENT_VERIFY;
				}
				Singleton<HudManager>.Instance.HideSubMenu(0);
				break;
			}
			}
		}
		else if (manager.started)
		{
			manager.inputLocked = true;
			GameObject.Find("GUICamera").SendMessage("LockInput");
		}
	}

	public virtual void SetMenu(MENU_PAGE mp)
	{
		if (menuPage != MENU_PAGE.NONE)
		{
			lastMenuPage = menuPage;
		}
		menuPage = mp;
	}

	/// <summary>
	/// DontRequireReceiver lets objects without a Reload method receive the broadcast without an
	/// error.
	/// </summary>
	public virtual void ReloadData()
	{
		menuRoot.BroadcastMessage("Reload", SendMessageOptions.DontRequireReceiver);
		Singleton<ModalManager>.Instance.textBgParent.BroadcastMessage("Reload", SendMessageOptions.DontRequireReceiver);
		Singleton<ModalManager>.Instance.headerParent.BroadcastMessage("Reload", SendMessageOptions.DontRequireReceiver);
		Singleton<ModalManager>.Instance.textParent[0].BroadcastMessage("Reload", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// On resume, only while COMBO_INIT is current, the login bonus is checked again.
	/// </summary>
	public virtual void OnApplicationPause(bool pauseStatus)
	{
		if (!pauseStatus && state == HUD_STATE.COMBO_INIT)
		{
			StartCoroutine_Auto(Singleton<NetManager>.Instance.CheckLoginBonus(false));
		}
	}

	/// <summary>
	/// Adds cnt combo steps 0.1 s apart; a cnt of 0 or less adds none.
	/// </summary>
	public virtual IEnumerator AddCombo(int cnt)
	{
		while (cnt > 0)
		{
			cnt--;
			comboCount++;
			yield return new WaitForSeconds(0.1f);
		}
	}
}
