/*
 * Keeps a stack of modal windows taken from the prefab pool and routes button actions to popups,
 * menu pages and server requests. Show turns a MODAL_TYPE into a prefab name, and OpenWindow
 * places that prefab under a parent chosen by the static layer counter, raises the counter and
 * pushes the window onto stack. Closing happens in stages: Hide notifies the top window and
 * reveals the one below it, while Hidden and HideImmediate pop the stack, queue the object in
 * destroyList and set flags. Update acts on those flags one frame later, destroying the queued
 * objects and giving focus back to the transform that opened the first window. Execute dispatches
 * each BUTTON_ACTION, often filling NetManager.input before starting HudManager.RequestConnection,
 * and the GenericPopup methods build on Show to set up a one- or two-button dialog.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ModalManager : Singleton<ModalManager>
{
	/// <summary>
	/// Static, so it can be read without the instance. Show sets it to true; HideImmediate, Hidden
	/// and Close set it to false.
	/// </summary>
	[NonSerialized]
	public static bool activated;

	/// <summary>
	/// Counts the open modal layers. GetParent uses it as an index into textParent, OpenWindow
	/// broadcasts it to each new window as SetID, and the hide paths keep it from going below zero.
	/// </summary>
	[NonSerialized]
	public static int layer;

	/// <summary>
	/// Holds the Transforms of open windows, with the top one at the last index. It is created in
	/// Start, so Start must run before any Show or hide call.
	/// </summary>
	public UnityScript.Lang.Array stack;

	/// <summary>
	/// Holds the transform passed to the first Show while none was stored. It receives
	/// OnFocus(true) in Update once the stack has emptied.
	/// </summary>
	private UnityEngine.Transform caller;

	/// <summary>
	/// Holds the most recently opened window, or the new top after a pop. GenericPopup reads its
	/// components right after calling Show.
	/// </summary>
	public UnityEngine.Transform window;

	/// <summary>
	/// Holds one parent per layer. GetParent picks the entry at index layer and clamps the index
	/// into range; the array needs at least one element.
	/// </summary>
	public UnityEngine.Transform[] textParent;

	public UnityEngine.Transform textBgParent;

	/// <summary>
	/// StartQuest broadcasts DropAP through this transform's hierarchy.
	/// </summary>
	public UnityEngine.Transform headerParent;

	/// <summary>
	/// Copied from the static layer every frame, so the current count shows up as a serialized
	/// instance field.
	/// </summary>
	public int debugLayer;

	private MODAL_TYPE buffer;

	/// <summary>
	/// Collects popped window objects until Clean destroys them during Update.
	/// </summary>
	private UnityScript.Lang.Array destroyList;

	/// <summary>
	/// Set by Hidden and HideImmediate so that destruction happens in the next Update rather than
	/// inside the hide call.
	/// </summary>
	private bool askCleaning;

	/// <summary>
	/// Set when a pop leaves the stack empty. Update then returns focus to caller.
	/// </summary>
	private bool askReleaseFocus;

	public UICamera cam;

	public ModalManager()
	{
		buffer = MODAL_TYPE.NONE;
	}

	static ModalManager()
	{
	}

	public virtual void Start()
	{
		// Both lists must exist before the first Show; the field initialisers do not create them.
		stack = new UnityScript.Lang.Array();
		destroyList = new UnityScript.Lang.Array();
	}

	public virtual void Update()
	{
		debugLayer = layer;
		// This runs one Update after the pop, so the popped window object still exists for the
		// rest of the call that popped it.
		if (askCleaning)
		{
			askCleaning = false;
			Clean();
		}
		if (askReleaseFocus)
		{
			askReleaseFocus = false;
			// caller is cleared before OnFocus is sent. If the receiver opens another modal, Show
			// finds caller null and stores the new one.
			UnityEngine.GameObject value = (!(caller == null)) ? caller.gameObject : null;
			caller = null;
			if (value != null)
			{
				value.SendMessage("OnFocus", true, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public virtual void Show(MODAL_TYPE type, UnityEngine.Transform c, bool addLayer)
	{
		// A forceLayer of -1 means the current layer is used as it is.
		Show(type, c, addLayer, -1);
	}

	public virtual void Show(MODAL_TYPE type, UnityEngine.Transform c, bool addLayer, int forceLayer)
	{
		// With addLayer false, the current top is popped through HideImmediate, which also lowers
		// layer, so the new window replaces it instead of stacking on it. A window that Clean has
		// already destroyed compares equal to null under Unity's equality, so that case skips the
		// pop.
		if (!addLayer && window != null)
		{
			HideImmediate();
		}
		// num keeps the layer value from before the call so it can be restored afterwards.
		// Example: layer 3 and forceLayer 1. GetParent uses textParent[1], OpenWindow raises layer
		// to 2 and sends SetID(2), and then layer is set to 3 + 1 = 4.
		int num = layer;
		if (forceLayer > -1)
		{
			layer = forceLayer;
		}
		// The previous top gets Layer(addLayer) and OnFocus(false). Plain SendMessage requires a
		// receiver, so the window prefabs must handle both. With no window open, HudManager's
		// OnFocus(false) coroutine runs on this component instead.
		if (stack.length > 0)
		{
			(stack[(int)(stack.length - 1)] as UnityEngine.Transform).SendMessage("Layer", addLayer);
			(stack[(int)(stack.length - 1)] as UnityEngine.Transform).SendMessage("OnFocus", false);
		}
		else
		{
			StartCoroutine(Singleton<HudManager>.Instance.OnFocus(false));
		}
		// This is set on every Show. The hide paths reset it to false only once Manager reports
		// started.
		UICamera.stickyPress = true;
		activated = true;
		// Only the first caller is kept. Stacked modals do not replace it, so focus goes back to
		// the transform that opened the bottom window.
		if (caller == null)
		{
			caller = c;
		}
		// A second argument of true selects the useRatio path in OpenWindow. A type with no case,
		// such as NONE, opens no window, but the focus and activated changes above have already
		// happened.
		switch (type)
		{
		case MODAL_TYPE.MENU_PAUSE:
			OpenWindow("MenuPause", true);
			break;
		case MODAL_TYPE.ERROR_CONNECTION:
			OpenWindow("NotificationError", true);
			break;
		case MODAL_TYPE.MAINTENANCE:
			OpenWindow("NotificationMaintenance", true);
			break;
		case MODAL_TYPE.SCRIPTED_NOTIFICATION:
			OpenWindow("NotificationScripted");
			break;
		case MODAL_TYPE.NOTIFICATION_LIST:
			OpenWindow("NotificationList");
			break;
		case MODAL_TYPE.NOTIFICATION_LIST_ALL:
			OpenWindow("NotificationListAll");
			break;
		case MODAL_TYPE.AGREEMENT:
			OpenWindow("NotificationAgreement");
			break;
		case MODAL_TYPE.CLOSE_APP:
			OpenWindow("NotificationClose", true);
			break;
		case MODAL_TYPE.AGREEMENT_CONFIRM:
			OpenWindow("NotificationAgreementConfirm");
			break;
		case MODAL_TYPE.AGREEMENT_NEEDED:
			OpenWindow("NotificationAgreementNeeded");
			break;
		case MODAL_TYPE.CAUTION:
			OpenWindow("NotificationCaution");
			break;
		case MODAL_TYPE.NAME_INPUT:
			OpenWindow("MenuNameInput");
			break;
		case MODAL_TYPE.MENU_PAGE:
			OpenWindow("MenuPage");
			break;
		case MODAL_TYPE.NOTIFICATION_INHERIT_CAUTION:
			OpenWindow("NotificationInheritCaution", true);
			break;
		case MODAL_TYPE.INHERIT_TRANSFER:
			OpenWindow("MenuInheritTransfer");
			break;
		case MODAL_TYPE.NOTIFICATION_TRANSFER_ERROR:
			OpenWindow("NotificationTransferError", true);
			break;
		case MODAL_TYPE.NOTIFICATION_PRESENT_ACCEPTED:
			OpenWindow("NotificationPresentAccepted", true);
			break;
		case MODAL_TYPE.NOTIFICATION_PRESENT_ERROR:
			OpenWindow("NotificationPresentError", true);
			break;
		case MODAL_TYPE.NOTIFICATION_CHANGENAME_SUCCESS:
			OpenWindow("NotificationChangeNameSuccess", true);
			break;
		case MODAL_TYPE.NOTIFICATION_FRIENDSEARCH_HELP:
			OpenWindow("NotificationFriendHelp", true);
			break;
		case MODAL_TYPE.NOTIFICATION_FRIENDSEARCH_RESULT:
			OpenWindow("N_FriendSearch", true);
			break;
		case MODAL_TYPE.MENU_EQUIP:
			OpenWindow("EquipMenu");
			break;
		case MODAL_TYPE.LIST_UNIT:
			OpenWindow("ListUnit");
			break;
		case MODAL_TYPE.REWARD:
			OpenWindow("RewardMenu");
			break;
		case MODAL_TYPE.GAMEOVERMENU:
			OpenWindow("GameOverMenu");
			break;
		case MODAL_TYPE.SERIAL:
			OpenWindow("SerialListMenu");
			break;
		case MODAL_TYPE.SERIAL_INPUT_RESULT:
			OpenWindow("N_SerialInput", true);
			break;
		case MODAL_TYPE.NOTIFICATION_NEED_MONEY:
			OpenWindow("N_Need_Money", true);
			break;
		case MODAL_TYPE.GASHAPON_GO:
			OpenWindow("N_Gasha_go", true);
			break;
		case MODAL_TYPE.N_GASHA_EXCHANGE:
			OpenWindow("N_Gasha_exchange", true);
			break;
		case MODAL_TYPE.N_GASHA_BUYB:
			OpenWindow("N_Gasha_BuyBall", true);
			break;
		case MODAL_TYPE.N_SHOP_BUYBALL:
			OpenWindow("N_Shop_buyBall", true);
			break;
		case MODAL_TYPE.N_SHOP_EXCHANGE:
			OpenWindow("N_Shop_exchange", true);
			break;
		case MODAL_TYPE.N_SHOP_GOBUYBALL:
			OpenWindow("N_Shop_goBuyBall", true);
			break;
		case MODAL_TYPE.OVERLIMIT:
			OpenWindow("OverlimitMenu");
			break;
		case MODAL_TYPE.N_FRIEND_CLEAR_CHALLENGE:
			OpenWindow("N_Friend_clearChallenge", true);
			break;
		case MODAL_TYPE.N_QUEST_HISCORE:
			OpenWindow("N_Quest_Hiscore", true);
			break;
		case MODAL_TYPE.N_FRIEND_SENDAP:
			OpenWindow("N_FriendSendAP", true);
			break;
		case MODAL_TYPE.N_QUEST_AP_SHORT:
			OpenWindow("N_Quest_AP_short", true);
			break;
		case MODAL_TYPE.N_QUEST_ASKED_AP:
			OpenWindow("N_Quest_askedAP", true);
			break;
		case MODAL_TYPE.N_QUEST_RECOVERED_AP:
			OpenWindow("N_Quest_recoveredAP", true);
			break;
		case MODAL_TYPE.LIBRARY:
			OpenWindow("LibraryUnit", true);
			break;
		case MODAL_TYPE.N_GAMEOVER:
			OpenWindow("N_GameOver", true);
			break;
		case MODAL_TYPE.N_LOGIN_BOUNUS:
			OpenWindow("LoginBonus", true);
			break;
		case MODAL_TYPE.N_FRIEND_TODAY_CHALLENGE:
			OpenWindow("N_Friend_todayChallenge", true);
			break;
		case MODAL_TYPE.HANDICAP:
			OpenWindow("N_Handicap", true);
			break;
		case MODAL_TYPE.N_QUEST_ITEMSET:
			OpenWindow("N_Quest_ItemSet", true);
			break;
		case MODAL_TYPE.FRIEND_PICKUP:
			OpenWindow("FriendPickupMenu");
			break;
		case MODAL_TYPE.N_CONFIRM_APPROV:
			OpenWindow("N_F_C_APPROV", true);
			break;
		case MODAL_TYPE.N_CONFIRM_DISSOLVE:
			OpenWindow("N_F_C_DISSOLVE", true);
			break;
		case MODAL_TYPE.N_CONFIRM_REJECT:
			OpenWindow("N_F_C_REJECT", true);
			break;
		case MODAL_TYPE.N_CONFIRM_PREFER:
			OpenWindow("N_F_C_PREFER", true);
			break;
		case MODAL_TYPE.N_COMM_ALERT:
			OpenWindow("N_COMM_ALERT", true);
			break;
		case MODAL_TYPE.N_E_WORDLIST:
			OpenWindow("N_Skill_explain", true);
			break;
		case MODAL_TYPE.N_Q_WORDLIST:
			OpenWindow("N_Q_wordlist", true);
			break;
		case MODAL_TYPE.N_Q_FRIEND_PREFER_CONFIRM:
			OpenWindow("N_Q_F_prefer", true);
			break;
		case MODAL_TYPE.N_Q_F_PREFER_MAX:
			OpenWindow("N_Q_F_prefer_max", true);
			break;
		case MODAL_TYPE.GENERIC_POPUP:
			OpenWindow("N_Generic");
			break;
		}
		// Restores the count to one above the saved value, so later windows stack above the layer
		// that was active before the forced one.
		if (forceLayer > -1)
		{
			layer = num + 1;
		}
	}

	public virtual void OpenWindow(string prefab)
	{
		OpenWindow(prefab, false);
	}

	/// <summary>
	/// useRatio picks between the two PrefabPool.AddTo overloads; only the false path passes an
	/// explicit Vector3.one scale. The parent comes from GetParent before layer is raised.
	/// </summary>
	public virtual void OpenWindow(string prefab, bool useRatio)
	{
		if (useRatio)
		{
			window = Singleton<PrefabPool>.Instance.AddTo(prefab, GetParent(), Vector2.zero);
		}
		else
		{
			window = Singleton<PrefabPool>.Instance.AddTo(prefab, GetParent(), Vector3.one, Vector2.zero);
		}
		// The window gets OnOpen before its ID. SetID is broadcast to the whole hierarchy with the
		// raised count, so the first window opened from layer 0 gets ID 1 under textParent[0].
		window.SendMessage("OnOpen");
		layer++;
		window.BroadcastMessage("SetID", layer);
		// Pushing last keeps the invariant that window and the stack top are the same object.
		stack.Push(window);
	}

	public virtual void Shown()
	{
		// Sends focus to the current window; a receiver is required.
		window.SendMessage("OnFocus", true);
	}

	public virtual void Refocused()
	{
	}

	public virtual void Unfocused()
	{
		// Deactivates the window directly under the top. CheckLayers reactivates that same index.
		if (stack.length > 1)
		{
			(stack[(int)(stack.length - 2)] as UnityEngine.Transform).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Does not pop. The window stays on the stack while it handles OnClose, and removal and
	/// destruction happen in Hidden. With no window, the method goes straight to Hidden, which pops
	/// whatever is on the stack.
	/// </summary>
	public virtual void Hide()
	{
		if (window != null)
		{
			window.SendMessage("OnClose", SendMessageOptions.DontRequireReceiver);
			// The layer is lowered here rather than in Hidden, so a Hide followed by Hidden lowers
			// it once.
			layer--;
			if (layer < 0)
			{
				layer = 0;
			}
			// Runs while the closing window is still on top, so index length-2 is the window that
			// will become the top.
			CheckLayers();
		}
		else
		{
			Debug.Log("No window to hide");
			Hidden();
		}
	}

	public virtual void HideImmediate()
	{
		// Pops the top without calling ModalWindow.OnAction and lowers layer itself. This makes it
		// the single-step close used by Show when replacing a window.
		activated = false;
		if (stack.length > 0)
		{
			UnityEngine.Transform transform = (UnityEngine.Transform)RuntimeServices.Coerce(stack.Pop(), typeof(UnityEngine.Transform));
			UnityEngine.GameObject gameObject = transform.gameObject;
			// OnMenuClose goes to the whole popped hierarchy before it is queued. Destruction
			// waits for Clean in the next Update.
			transform.BroadcastMessage("OnMenuClose", SendMessageOptions.DontRequireReceiver);
			destroyList.Add(gameObject);
		}
		askCleaning = true;
		// When windows remain, the new top becomes window. When the stack is empty, window keeps
		// pointing at the popped object until Clean destroys it.
		if (stack.length > 0)
		{
			UnityEngine.Transform transform2 = (UnityEngine.Transform)RuntimeServices.Coerce(stack[(int)(stack.length - 1)], typeof(UnityEngine.Transform));
			window = transform2;
		}
		else
		{
			askReleaseFocus = true;
			if (Singleton<Manager>.Instance.started)
			{
				UICamera.stickyPress = false;
			}
		}
		layer--;
		if (layer < 0)
		{
			layer = 0;
		}
	}

	/// <summary>
	/// Broadcasts OnCloseImmediate from two levels above the current window, reaching every object
	/// under that ancestor. It then empties the stack and zeroes layer without adding anything to
	/// destroyList and without changing activated or caller.
	/// </summary>
	public virtual void HideAll()
	{
		if (window != null)
		{
			window.parent.parent.gameObject.BroadcastMessage("OnCloseImmediate");
		}
		if (Singleton<Manager>.Instance.started)
		{
			UICamera.stickyPress = false;
		}
		layer = 0;
		stack.Clear();
	}

	public virtual void CheckLayers()
	{
		// Reactivates the window one below the top and focuses it. A receiver for OnFocus is
		// required.
		if (stack.length > 1)
		{
			(stack[(int)(stack.length - 2)] as UnityEngine.Transform).gameObject.SetActive(true);
			(stack[(int)(stack.length - 2)] as UnityEngine.Transform).gameObject.SendMessage("OnFocus", true);
		}
	}

	public virtual void Hidden()
	{
		activated = false;
		if (stack.length > 0)
		{
			// Each popped window must carry a ModalWindow component. The cast result is used
			// without a null check, so a prefab without one throws here.
			UnityEngine.Transform transform = (UnityEngine.Transform)RuntimeServices.Coerce(stack.Pop(), typeof(UnityEngine.Transform));
			(transform.gameObject.GetComponent("ModalWindow") as ModalWindow).OnAction();
			destroyList.Add(transform.gameObject);
		}
		askCleaning = true;
		// Works like HideImmediate apart from OnAction, but leaves layer alone because Hide has
		// already lowered it.
		if (stack.length > 0)
		{
			UnityEngine.Transform transform2 = (UnityEngine.Transform)RuntimeServices.Coerce(stack[(int)(stack.length - 1)], typeof(UnityEngine.Transform));
			window = transform2;
		}
		else
		{
			askReleaseFocus = true;
			if (Singleton<Manager>.Instance.started)
			{
				UICamera.stickyPress = false;
			}
		}
	}

	public virtual void Clean()
	{
		// Destroys every object queued in destroyList. UnityRuntimeServices.Update writes the loop
		// variable back through the UnityScript enumerator. Object.Destroy takes effect at the end
		// of the frame.
		System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(destroyList);
		while (enumerator.MoveNext())
		{
			UnityEngine.GameObject gameObject = (UnityEngine.GameObject)RuntimeServices.Coerce(enumerator.Current, typeof(UnityEngine.GameObject));
			UnityEngine.Object.Destroy(gameObject);
			UnityScript.Lang.UnityRuntimeServices.Update(enumerator, gameObject);
		}
	}

	public virtual void Close()
	{
		// Sets layer to 1 to match the single entry left on the stack after the loop.
		layer = 1;
		activated = false;
		while (stack.length > 0)
		{
			UnityEngine.Transform transform = (UnityEngine.Transform)RuntimeServices.Coerce(stack.Pop(), typeof(UnityEngine.Transform));
			// Empties the stack and destroys every window except the current one.
			if (transform != window)
			{
				UnityEngine.Object.Destroy(transform.gameObject);
			}
		}
		// The current window is pushed back as the only entry and sent MENU_BACK, so its own
		// handler decides how it closes.
		stack.Add(window);
		window.SendMessage("OnButtonPressed", BUTTON_ACTION.MENU_BACK, SendMessageOptions.DontRequireReceiver);
		if (Singleton<Manager>.Instance.started)
		{
			UICamera.stickyPress = false;
		}
	}

	public virtual UnityEngine.Transform GetParent()
	{
		UnityEngine.Transform result;
		// Clamps the index into the array. Example: with three parents, layer 5 logs a warning and
		// uses index 2, and layer -1 uses index 0.
		if (layer >= textParent.Length)
		{
			Debug.LogWarning("Using too many modal layer");
			result = textParent[textParent.Length - 1];
		}
		else if (layer < 0)
		{
			result = textParent[0];
		}
		else
		{
			result = textParent[layer];
		}
		return result;
	}

	public virtual void Execute(BUTTON_ACTION action)
	{
		// Each case either opens a modal or page, sets a HudManager callback and hides the sub
		// menu, or queues NetManager.input values and starts a RequestConnection coroutine on this
		// component. Order of input values matters to the request.
		switch (action)
		{
		case BUTTON_ACTION.MENU_BACK:
			break;
		case BUTTON_ACTION.MENU_TITLE:
			// The popup's right button carries BACK_HOME, so the actual return happens in the
			// BACK_HOME case when the player confirms.
			GenericPopupTwoButtons(string.Empty, StaticText.Parse(TEXT.DETAIL_BACK_HOME, MODAL_TYPE.NONE), TEXT.MAP_GO_OK, BUTTON_ACTION.BACK_HOME);
			break;
		case BUTTON_ACTION.BACK_HOME:
			StateRecorder.Clear();
			Singleton<HudManager>.Instance.Flash(1f, Utils.FLASH_LAYER_FRONT, Color.white, FLASH_TYPE.TO_TITLE);
			Singleton<SoundManager>.Instance.StopBGM();
			break;
		case BUTTON_ACTION.MENU_RETRY:
			Singleton<HudManager>.Instance.RetryLastConnection();
			break;
		case BUTTON_ACTION.MENU_QUIT:
			Application.Quit();
			break;
		case BUTTON_ACTION.AGREEMENT_DETAIL:
			StartCoroutine(Singleton<NetManager>.Instance.GetAgreementDetail());
			break;
		case BUTTON_ACTION.CAUTION_RETURN:
			// Chains two steps: this popup's right button raises AGREEMENT_CAUTION, which stacks
			// the CAUTION modal on top.
			GenericPopupTwoButtons(string.Empty, Text.Get(21), TEXT.MAP_GO_OK, BUTTON_ACTION.AGREEMENT_CAUTION);
			break;
		case BUTTON_ACTION.AGREEMENT_REFUSE:
			// The one-button form hides the left button and centres the right one, which raises
			// MENU_BACK.
			GenericPopupOneButton(string.Empty, Text.Get(26), TEXT.CLOSE, BUTTON_ACTION.MENU_BACK);
			break;
		case BUTTON_ACTION.AGREEMENT_CAUTION:
			Show(MODAL_TYPE.CAUTION, Singleton<HudManager>.Instance.transform, true);
			break;
		case BUTTON_ACTION.INHERIT_HELP:
			Singleton<NetManager>.Instance.OpenBrowser(Singleton<NetManager>.Instance.officialWebsite);
			break;
		case BUTTON_ACTION.BILLING_HELP:
		case BUTTON_ACTION.INQUIRY:
			Singleton<NetManager>.Instance.OpenBrowser(Singleton<NetManager>.Instance.inquiryWebsite);
			break;
		case BUTTON_ACTION.INHERIT:
			MenuPage.Instantiate(MENUPAGE_TYPE.INHERIT);
			break;
		case BUTTON_ACTION.TITLE:
			Singleton<HudManager>.Instance.transition = true;
			MenuPage.ClearStack();
			MenuPage.Instantiate(MENUPAGE_TYPE.MAIN);
			break;
		case BUTTON_ACTION.TRANSFER_INHERIT:
			// addLayer is false, so the inherit-transfer window replaces the current top instead
			// of stacking on it.
			Show(MODAL_TYPE.INHERIT_TRANSFER, Singleton<HudManager>.Instance.transform, false);
			break;
		case BUTTON_ACTION.NOTIFICATION:
			StartCoroutine(Singleton<NetManager>.Instance.GetNotificationList());
			break;
		case BUTTON_ACTION.EVENT_LIST:
			StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.EVENT_LIST, HUD_STATE.DONE, LOADING_TYPE.NONE));
			break;
		case BUTTON_ACTION.SHOW_DAILY_EVENT:
			StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.DAILY_EVENT, HUD_STATE.DONE, LOADING_TYPE.NONE));
			break;
		case BUTTON_ACTION.GO_MAP:
			Singleton<HudManager>.Instance.transition = true;
			// Navigation cases set callbackOnFocus before HideSubMenu(0). HudManager reads the
			// callback after the sub menu closes, so the order of these two calls matters.
			Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.GO_MAP;
			Singleton<HudManager>.Instance.HideSubMenu(0);
			break;
		case BUTTON_ACTION.ALL_HIDE_MAP:
			Singleton<HudManager>.Instance.closeAllMenu = true;
			Singleton<HudManager>.Instance.transition = true;
			Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.GO_MAP;
			Singleton<HudManager>.Instance.HideSubMenu(0);
			break;
		case BUTTON_ACTION.GO_QUEST:
			// An event map returns to the map; otherwise the adventure screen is used.
			if (MapHandler.isEvent)
			{
				Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.GO_MAP;
			}
			else
			{
				Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.GO_ADVENTURE;
			}
			Singleton<HudManager>.Instance.HideSubMenu(0);
			break;
		case BUTTON_ACTION.BACK:
			// The set selection's back: its quest list again.
			Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.BACK_STORE;
			Singleton<HudManager>.Instance.HideSubMenu(0);
			break;
		case BUTTON_ACTION.GO_HOME:
			// The character and spirit objects are destroyed before going home. Each one is
			// checked separately for null.
			if (Singleton<Manager>.Instance.chara != null)
			{
				UnityEngine.Object.Destroy(Singleton<Manager>.Instance.chara.gameObject);
			}
			if (Singleton<Manager>.Instance.spirit != null)
			{
				UnityEngine.Object.Destroy(Singleton<Manager>.Instance.spirit.gameObject);
			}
			Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.GO_HOME;
			Singleton<HudManager>.Instance.HideSubMenu(0);
			break;
		case BUTTON_ACTION.GO_GACHA:
			Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.GO_GASHAPON;
			Singleton<HudManager>.Instance.HideSubMenu(0);
			break;
		case BUTTON_ACTION.QUEST_UNAVAILABLE:
			// A nonzero handicap on the current quest shows the HANDICAP window in place of the
			// current one. Otherwise the same path as QUEST_OK runs.
			if (Stage.headers[Stage.currentQuest].handicap != 0)
			{
				Show(MODAL_TYPE.HANDICAP, Singleton<HudManager>.Instance.transform, false);
			}
			else
			{
				Singleton<NetManager>.Instance.input.Add(Stage.headers[Stage.currentQuest].id);
				Singleton<NetManager>.Instance.input.Add(string.Empty);
				StartCoroutine(StartQuest());
			}
			break;
		case BUTTON_ACTION.END_QUEST:
		case BUTTON_ACTION.QUEST_OK:
			// Queues the current quest id and an empty string, in that order, and then runs
			// StartQuest.
			Singleton<NetManager>.Instance.input.Add(Stage.headers[Stage.currentQuest].id);
			Singleton<NetManager>.Instance.input.Add(string.Empty);
			StartCoroutine(StartQuest());
			break;
		case BUTTON_ACTION.N_QUEST_ITEMSET:
			Show(MODAL_TYPE.N_QUEST_ITEMSET, Singleton<HudManager>.Instance.transform, true);
			break;
		case BUTTON_ACTION.N_QUEST_HISCORE:
			// ListButton has queued the quest id.
			StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.QUEST_HISCORE, HUD_STATE.DONE, LOADING_TYPE.NONE));
			break;
		case BUTTON_ACTION.DECK:
			// The helper is chosen: the mission is mirrored, then the set selection opens.
			Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.MISSION;
			Singleton<HudManager>.Instance.HideSubMenu(0);
			break;
		case BUTTON_ACTION.RESET_PRESENT:
			StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.PRESENTLIST, HUD_STATE.DONE, LOADING_TYPE.NONE));
			break;
		case BUTTON_ACTION.PRESENT_BACK:
		case BUTTON_ACTION.EX_LINK_BACK:
			MenuPage.Back();
			break;
		case BUTTON_ACTION.PRESENT_OK:
			Present.activated = false;
			StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.PRESENTRECEIVE, HUD_STATE.DONE, LOADING_TYPE.NONE));
			break;
		case BUTTON_ACTION.CHANGE_NAME:
			MenuPage.Instantiate(MENUPAGE_TYPE.CHANGENAME);
			break;
		case BUTTON_ACTION.FRIENDS_SEARCH:
			MenuPage.Instantiate(MENUPAGE_TYPE.FRIENDSSEARCH);
			break;
		case BUTTON_ACTION.FRIENDS_HELP:
			MenuPage.Instantiate(MENUPAGE_TYPE.FRIENDSHELP);
			break;
		case BUTTON_ACTION.FRIENDS_RESULT:
			MenuPage.Instantiate(MENUPAGE_TYPE.FRIENDSRESULT);
			break;
		case BUTTON_ACTION.FRIENDS_SEARCH_NOW:
			StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.FRIEND_SEARCH, HUD_STATE.DONE, LOADING_TYPE.NONE));
			break;
		case BUTTON_ACTION.FRIENDS_MENU:
			StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.FRIEND_LIST_FIRST_ARRIVAL, HUD_STATE.DONE, LOADING_TYPE.NONE));
			break;
		case BUTTON_ACTION.FRIEND_GETLIST:
			StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.FRIEND_LIST, HUD_STATE.DONE, LOADING_TYPE.NONE));
			break;
		case BUTTON_ACTION.FRIEND_ACCEPTLIST:
			StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.FRIEND_REQUEST, HUD_STATE.DONE, LOADING_TYPE.NONE));
			break;
		case BUTTON_ACTION.FRIEND_SEARCH:
			StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.FRIEND_ID_SEARCH, HUD_STATE.DONE, LOADING_TYPE.NONE));
			break;
		case BUTTON_ACTION.N_CONFIRM_APPROV:
			Show(MODAL_TYPE.N_CONFIRM_APPROV, Singleton<HudManager>.Instance.transform, true);
			break;
		case BUTTON_ACTION.N_CONFIRM_DISSOLVE:
			Show(MODAL_TYPE.N_CONFIRM_DISSOLVE, Singleton<HudManager>.Instance.transform, true);
			break;
		case BUTTON_ACTION.N_CONFIRM_REJECT:
			Show(MODAL_TYPE.N_CONFIRM_REJECT, Singleton<HudManager>.Instance.transform, true);
			break;
		case BUTTON_ACTION.N_CONFIRM_PREFER:
			Show(MODAL_TYPE.N_CONFIRM_PREFER, Singleton<HudManager>.Instance.transform, true);
			break;
		case BUTTON_ACTION.VIEW_LIST:
			Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.VIEW_LIST;
			Singleton<HudManager>.Instance.transition = true;
			MenuPage.ClearStack();
			// input is cleared so that "units" is the only argument. STORY_MAIN follows the same
			// pattern with "story" on the same PARTYEDIT connection.
			Singleton<NetManager>.Instance.input.Clear();
			Singleton<NetManager>.Instance.input.Add("units");
			StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.PARTYEDIT, HUD_STATE.DONE, LOADING_TYPE.NONE));
			break;
		case BUTTON_ACTION.LIST_UNIT:
			MenuPage.Instantiate(MENUPAGE_TYPE.LIST_UNIT);
			break;
		case BUTTON_ACTION.SHOW_UNIT_SKILL_EXPLAIN:
			StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.WORD_LIST, HUD_STATE.DONE, LOADING_TYPE.NONE));
			break;
		case BUTTON_ACTION.EX_DETAIL_LEVELUP:
			StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.EQUIP_LEVEL_UP, HUD_STATE.DONE, LOADING_TYPE.NONE));
			break;
		case BUTTON_ACTION.BUY_COIN:
			// Sets the shop's display state before the request so the shop opens on the ball
			// purchase view. GO_SHOP_COIN does the same thing, and GO_SHOP_COIN_BACK also clears
			// the page stack.
			Shop.setDispStateBuyBall();
			StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.SHOP, HUD_STATE.DONE, LOADING_TYPE.NONE));
			break;
		case BUTTON_ACTION.EXCHANGE_COIN:
			Shop.setDispStateExchange();
			StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.CONNECTION_EXCHANGE_INFO, HUD_STATE.DONE, LOADING_TYPE.NONE));
			break;
		case BUTTON_ACTION.STORY_MAIN:
			Singleton<NetManager>.Instance.input.Clear();
			Singleton<NetManager>.Instance.input.Add("story");
			Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.STORY_MENU;
			StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.PARTYEDIT, HUD_STATE.DONE, LOADING_TYPE.NONE));
			break;
		case BUTTON_ACTION.STORY_CHAPTER:
			MenuPage.Instantiate(MENUPAGE_TYPE.STORY_CHAPTER);
			break;
		case BUTTON_ACTION.STORY_EPISODE:
			MenuPage.Instantiate(MENUPAGE_TYPE.STORY_EPISODE);
			break;
		case BUTTON_ACTION.LIBRARY:
			MenuPage.Instantiate(MENUPAGE_TYPE.LIBRARY);
			StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.LIBRARY, HUD_STATE.DONE, LOADING_TYPE.NONE));
			break;
		case BUTTON_ACTION.SETTING:
			MenuPage.Instantiate(MENUPAGE_TYPE.OPTION);
			break;
		case BUTTON_ACTION.FINISH_QUEST:
			// Raises checkOverlimit before the flash. An ending story that is set and not yet seen
			// gets a 2 s black NEXT flash with END_QUEST as the story callback; otherwise a 1 s
			// white MOVE_MENU flash is used.
			Singleton<HudManager>.Instance.checkOverlimit = true;
			Singleton<SoundManager>.Instance.StopBGM();
			if (Stage.current.ending != string.Empty && !StoryManager.AlreadySeen(Stage.current.ending))
			{
				StoryManager.storyName = Stage.current.ending;
				StoryManager.callback = STORY_CALLBACK.END_QUEST;
				Singleton<HudManager>.Instance.Flash(2f, Utils.FLASH_LAYER_FRONT, Color.black, FLASH_TYPE.NEXT, 1);
			}
			else
			{
				Singleton<HudManager>.Instance.Flash(1f, Utils.FLASH_LAYER_FRONT, Color.white, FLASH_TYPE.MOVE_MENU);
			}
			break;
		case BUTTON_ACTION.RETIRE_QUEST:
			Singleton<SoundManager>.Instance.StopBGM();
			Singleton<HudManager>.Instance.Flash(1f, Utils.FLASH_LAYER_FRONT, Color.white, FLASH_TYPE.MOVE_MENU);
			break;
		case BUTTON_ACTION.START_TUTORIAL:
			StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.NEW_TUTORIAL, HUD_STATE.DONE, LOADING_TYPE.NONE));
			break;
		case BUTTON_ACTION.SERIAL:
			StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.SERIAL_LIST, HUD_STATE.DONE, LOADING_TYPE.NONE));
			break;
		// SerialInput's OK sends this as (BUTTON_ACTION)41.
		case BUTTON_ACTION.SERIAL_USED:
		{
			// The campaign is queued before the serial.
			Singleton<NetManager>.Instance.input.Add(SerialInput.campaign);
			Singleton<NetManager>.Instance.input.Add(SerialInput.serial);
			StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.SERIAL_INPUT, HUD_STATE.DONE, LOADING_TYPE.NONE));
			break;
		}
		case BUTTON_ACTION.MAIN_MENU:
			MenuPage.Instantiate(MENUPAGE_TYPE.MAIN);
			break;
		case BUTTON_ACTION.INVITE:
			MenuPage.Instantiate(MENUPAGE_TYPE.INVITE);
			break;
		case BUTTON_ACTION.INVITE_INPUT:
			Singleton<NetManager>.Instance.input.Add(InviteMenu.input_id);
			Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.INVITE_INPUT;
			StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.INVITE_INPUT, HUD_STATE.DONE, LOADING_TYPE.NONE));
			break;
		case BUTTON_ACTION.REMIND_INFO:
			MenuPage.Instantiate(MENUPAGE_TYPE.REMIND);
			break;
		case BUTTON_ACTION.GUIDE_MENU:
			MenuPage.Instantiate(MENUPAGE_TYPE.HELP);
			break;
		case BUTTON_ACTION.SEND_FRIENDS:
			Singleton<NetManager>.Instance.input.Add(FriendsMenu.send_friend_id);
			Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.SEND_FRIENDS;
			StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.FRIENDS_SEND, HUD_STATE.DONE, LOADING_TYPE.NONE));
			break;
		case BUTTON_ACTION.GO_SHOP_COIN:
			Shop.setDispStateBuyBall();
			StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.SHOP, HUD_STATE.DONE, LOADING_TYPE.NONE));
			break;
		case BUTTON_ACTION.GO_SHOP_COIN_BACK:
			Singleton<HudManager>.Instance.transition = true;
			MenuPage.ClearStack();
			Shop.setDispStateBuyBall();
			StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.SHOP, HUD_STATE.DONE, LOADING_TYPE.NONE));
			break;
		case BUTTON_ACTION.GO_SHOP_MONEY:
			Shop.setDispStateExchange();
			MenuPage.Instantiate(MENUPAGE_TYPE.SHOP);
			StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.CONNECTION_EXCHANGE_INFO, HUD_STATE.DONE, LOADING_TYPE.NONE));
			break;
		case BUTTON_ACTION.LIB_BACK_EQUIP:
		case BUTTON_ACTION.EQUIP_EXECUTE:
			// Sends a request only when EquipMenu reports a change. The four inputs are queued in
			// this order: set, character, weapon, pet.
			if (EquipMenu.updatedFlg)
			{
				Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.CHANGED_EQUIP;
				Singleton<NetManager>.Instance.input.Add(EquipMenu.select_set);
				Singleton<NetManager>.Instance.input.Add(EquipMenu.select_id_char);
				if (EquipMenu.changeWeaponTypeFlg)
				{
					// When the weapon type changed, the weapon slot gets the id that the database
					// finds for the fixed unit id of that type. Example: type 3 looks up 2036.
					// Type 1 or any unlisted type sends 0.
					int num = 0;
					switch (EquipMenu.change_weapon_type)
					{
					case 0:
						num = Singleton<NetManager>.Instance.db.FindIdByUnitId(2001);
						break;
					case 2:
						num = Singleton<NetManager>.Instance.db.FindIdByUnitId(2002);
						break;
					case 3:
						num = Singleton<NetManager>.Instance.db.FindIdByUnitId(2036);
						break;
					case 4:
						num = Singleton<NetManager>.Instance.db.FindIdByUnitId(2037);
						break;
					default:
						num = 0;
						break;
					}
					Singleton<NetManager>.Instance.input.Add(num);
				}
				else
				{
					Singleton<NetManager>.Instance.input.Add(EquipMenu.select_id_wepon);
				}
				Singleton<NetManager>.Instance.input.Add(EquipMenu.select_id_pet);
				StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.PARTYEDITEDIT, HUD_STATE.DONE, LOADING_TYPE.NONE));
			}
			break;
		case BUTTON_ACTION.TUTORIAL_AUTOPROCEED:
			TutorialManager.Trigger(TUTO_TRIGGER.BUTTON_PRESSED);
			break;
		case BUTTON_ACTION.SKIP_STORY:
			StoryManager.Skip();
			break;
		default:
			// The remaining actions are tested in an if chain. SKIP_LOGIN, GASHAPON_DETAILINFO and
			// GO_TO_TITLE fall through with no effect.
			if (action == BUTTON_ACTION.SKIP_LOGIN)
			{
				break;
			}
			if (action == BUTTON_ACTION.EXCHANGE_END)
			{
				Singleton<HudManager>.Instance.transition = true;
				MenuPage.ClearStack();
				// A debugGacha of -1 sends the DRAWJUDGE request. Any other value fills
				// NetManager.output with 0 and that value and flashes straight to GO_TO_DRAW
				// without starting a request.
				if (Singleton<Manager>.Instance.debugGacha == -1)
				{
					StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.DRAWJUDGE, HUD_STATE.DONE, LOADING_TYPE.NONE));
				}
				else
				{
					Singleton<NetManager>.Instance.output.Clear();
					Singleton<NetManager>.Instance.output.Add(0);
					Singleton<NetManager>.Instance.output.Add(Singleton<Manager>.Instance.debugGacha);
					Singleton<HudManager>.Instance.Flash(1f, Utils.FLASH_LAYER_FRONT, Color.white, FLASH_TYPE.GO_TO_DRAW);
				}
			}
			else if (action == BUTTON_ACTION.GASHAPON_INFO)
			{
				MenuPage.Instantiate(MENUPAGE_TYPE.GASHAPON_INFO);
			}
			else if (action == BUTTON_ACTION.GASHAPON_ONE_ORDER)
			{
				// The price is joined to the popup title, and the OK button raises GASHAPON_ORDER.
				Singleton<ModalManager>.Instance.GenericPopupTwoButtons(GashaponMenu.gashapon_price + "銭を使います", "ガチャを回しますか？", TEXT.MAP_GO_OK, BUTTON_ACTION.GASHAPON_ORDER);
			}
			else if (action == BUTTON_ACTION.GASHAPON_GO_EXCHANGE_MONEY)
			{
				Singleton<ModalManager>.Instance.GenericPopupTwoButtons("銭がたりません", "「勾玉」を銭に交換しますか？", TEXT.MAP_GO_OK, BUTTON_ACTION.GO_SHOP_MONEY);
			}
			else if (action == BUTTON_ACTION.GASHAPON_GO_BUY_COIN)
			{
				Singleton<ModalManager>.Instance.GenericPopupTwoButtons("勾玉がたりません", "「勾玉」を購入しますか？", TEXT.MAP_GO_OK, BUTTON_ACTION.GO_SHOP_COIN);
			}
			else if (action == BUTTON_ACTION.GASHAPON_ORDER)
			{
				// Unlike GO_HOME, this case uses DestroyImmediate, so the character and spirit are
				// gone before the request starts.
				if (Singleton<Manager>.Instance.chara != null)
				{
					UnityEngine.Object.DestroyImmediate(Singleton<Manager>.Instance.chara.gameObject);
				}
				if (Singleton<Manager>.Instance.spirit != null)
				{
					UnityEngine.Object.DestroyImmediate(Singleton<Manager>.Instance.spirit.gameObject);
				}
				Singleton<SoundManager>.Instance.StopBGM();
				Singleton<HudManager>.Instance.transition = true;
				GashaponMenu.isNeedBackPosition = true;
				// The product id is converted to an int before it is queued as the only argument
				// added here.
				Singleton<NetManager>.Instance.input.Add(System.Convert.ToInt32(GashaponMenu.gashapon_productId));
				StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.GASHAPON, HUD_STATE.DONE, LOADING_TYPE.NONE));
			}
			else if (action == BUTTON_ACTION.GASHAPON_SKIP)
			{
				// Closes the top modal first, then fires the tutorial trigger and the draw flash.
				Hide();
				TutorialManager.Trigger(TUTO_TRIGGER.GACHA_STARTED);
				Singleton<HudManager>.Instance.Flash(1f, Utils.FLASH_LAYER_FRONT, Color.white, FLASH_TYPE.GO_TO_DRAW);
			}
			else if (action == BUTTON_ACTION.GASHAPON_DETAIL)
			{
				Debug.Log(" -------------- NetManager.Instance.overlimit.length :" + (object)Singleton<NetManager>.Instance.overlimit.length);
				MenuPage.InstantiateWithBackPage(MENUPAGE_TYPE.DETAIL_UNIT, MENUPAGE_TYPE.GASHAPON);
			}
			else
			{
				if (action == BUTTON_ACTION.GASHAPON_DETAILINFO)
				{
					break;
				}
				if (action == BUTTON_ACTION.GO_FLOWER)
				{
					Singleton<ModalManager>.Instance.Show(MODAL_TYPE.N_SHOP_BUYBALL, Singleton<HudManager>.Instance.transform, true);
				}
				else if (action == BUTTON_ACTION.GO_MONEY)
				{
					Singleton<ModalManager>.Instance.Show(MODAL_TYPE.N_SHOP_EXCHANGE, Singleton<HudManager>.Instance.transform, true);
				}
				else if (action == BUTTON_ACTION.NEED_COIN)
				{
					Singleton<ModalManager>.Instance.GenericPopupTwoButtons("勾玉がたりません", "「勾玉」を購入しますか？", TEXT.MAP_GO_OK, BUTTON_ACTION.GO_SHOP_COIN);
				}
				else if (action == BUTTON_ACTION.BILLING_BULLY)
				{
					Singleton<BillingManager>.Instance.Purchase(ShopBall.selected.id);
				}
				else if (action == BUTTON_ACTION.BILLING_EXCHANGE)
				{
					Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.MONEY_EXCHANGE;
					Singleton<NetManager>.Instance.input.Add(ShopMoney.selected.id);
					StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.MONEY_EXCHANGE, HUD_STATE.DONE, LOADING_TYPE.NONE));
				}
				else if (action == BUTTON_ACTION.OVERLIMIT)
				{
					UnityEngine.Debug.Log((object)"Check overlimit and new units and mission cleared");
					// Handles one pending item per call, in priority order: new units from
					// RewardMenu, then server overlimit entries, then the friend-challenge
					// message, then the level-up list. The first three set callbackOnFocus to
					// OVERLIMIT again.
					if (RewardMenu.newBuffer.length > 0)
					{
						BinaryLoader.overlimit_struct1 overlimit_struct = (BinaryLoader.overlimit_struct1)RewardMenu.newBuffer.Shift();
						// During the tutorial, the new unit is still shifted out of the buffer but
						// is not shown.
						if (!TutorialManager.activated)
						{
							DetailUnit.setDetail((BinaryLoader.db_units_struct1)Singleton<NetManager>.Instance.db.FindUnitById((int)overlimit_struct.id), (int)overlimit_struct.level, 0);
							DetailUnit.displayNewUnitGet();
							Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.OVERLIMIT;
							MenuPage.Instantiate(MENUPAGE_TYPE.DETAIL_UNIT);
						}
					}
					else if (Singleton<NetManager>.Instance.overlimit.length > 0)
					{
						BinaryLoader.overlimit_struct0 overlimit_struct2 = (BinaryLoader.overlimit_struct0)Singleton<NetManager>.Instance.overlimit.Shift();
						DetailUnit.setDetail((BinaryLoader.db_units_struct1)Singleton<NetManager>.Instance.db.FindUnitById((int)overlimit_struct2.id), (int)overlimit_struct2.after, (int)overlimit_struct2.overlimit);
						DetailUnit.displayOverlimit();
						Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.OVERLIMIT;
						MenuPage.Instantiate(MENUPAGE_TYPE.DETAIL_UNIT);
					}
					else if (FriendsMenu.displayClearedMessage)
					{
						Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.OVERLIMIT;
						// The flag is cleared before the popup, so the cleared message shows once.
						FriendsMenu.displayClearedMessage = false;
						GenericPopupOneButton("今日の課題クリア！", FriendsMenu.clearChallengeRewordName + "をプレゼントBOXに送りました。", TEXT.RETURN, BUTTON_ACTION.MENU_BACK);
					}
					else
					{
						if (Singleton<HudManager>.Instance.gotoLevelUp)
						{
							Singleton<HudManager>.Instance.gotoLevelUp = false;
							MenuPage.Instantiate(MENUPAGE_TYPE.LEVELUP_LIST);
							TutorialManager.PostBattleTutorialCallback(1);
						}
						TutorialManager.Trigger(TUTO_TRIGGER.EVOLUTION_OVER);
					}
				}
				else if (action == BUTTON_ACTION.FRIEND_CLEAR)
				{
					Singleton<ModalManager>.Instance.Show(MODAL_TYPE.N_FRIEND_CLEAR_CHALLENGE, Singleton<HudManager>.Instance.transform, true);
				}
				else if (action == BUTTON_ACTION.QUEST_SETAP)
				{
					StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.N_QUEST_SET_AP, HUD_STATE.DONE, LOADING_TYPE.NONE));
				}
				else if (action == BUTTON_ACTION.QUEST_USEAPF)
				{
					Singleton<ModalManager>.Instance.Show(MODAL_TYPE.N_QUEST_AP_SHORT, Singleton<HudManager>.Instance.transform, true);
				}
				else if (action == BUTTON_ACTION.QUEST_USEAP)
				{
					StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.N_QUEST_USE_AP, HUD_STATE.DONE, LOADING_TYPE.NONE));
				}
				else if (action == BUTTON_ACTION.LOGIN_BONUS)
				{
					// Forces layer 1. With layer 4 before the call, the bonus window goes under
					// textParent[1] with ID 2, and layer becomes 5 afterwards.
					Singleton<ModalManager>.Instance.Show(MODAL_TYPE.N_LOGIN_BOUNUS, Singleton<HudManager>.Instance.transform, true, 1);
				}
				else if (action == BUTTON_ACTION.HELP_L2)
				{
					StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.N_HELP_L2, HUD_STATE.DONE, LOADING_TYPE.NONE));
				}
				else if (action == BUTTON_ACTION.HELP_L3)
				{
					Singleton<NetManager>.Instance.input.Add(N_HelpMenu.selectid_id);
					StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.N_HELP_L3, HUD_STATE.DONE, LOADING_TYPE.NONE));
				}
				else if (action == BUTTON_ACTION.FRIENDS_DISSOLVE)
				{
					StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.FRIENDS_DISSOLVE, HUD_STATE.DONE, LOADING_TYPE.NONE));
				}
				else if (action == BUTTON_ACTION.FRIENDS_REJECT)
				{
					StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.FRIENDS_REJECT, HUD_STATE.DONE, LOADING_TYPE.NONE));
				}
				else if (action == BUTTON_ACTION.FRIENDS_PERFER_CLEAR)
				{
					StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.FRIENDS_PERFER_CLEAR, HUD_STATE.DONE, LOADING_TYPE.NONE));
				}
				else if (action == BUTTON_ACTION.FRIEND_REQUEST_RECEIVED)
				{
					Singleton<ModalManager>.Instance.GenericPopupTwoButtons(string.Empty, FriendsMenu.send_friend_name + "さんからのフレンド申請を承認しますか？", TEXT.MAP_GO_OK, BUTTON_ACTION.FRIENDS_APPROV);
				}
				else if (action == BUTTON_ACTION.FRIENDS_DISSOLVE_REQ)
				{
					Singleton<ModalManager>.Instance.GenericPopupTwoButtons(string.Empty, FriendsMenu.send_friend_name + "さんとのフレンド登録を解除しますか？", TEXT.MAP_GO_OK, BUTTON_ACTION.FRIENDS_DISSOLVE_EXECUTE);
				}
				else if (action == BUTTON_ACTION.FRIENDS_REJECT_REQ)
				{
					Singleton<ModalManager>.Instance.GenericPopupTwoButtons(string.Empty, FriendsMenu.send_friend_name + "さんからのフレンド申請を拒否しますか？", TEXT.MAP_GO_OK, BUTTON_ACTION.FRIENDS_REJECT_EXECUTE);
				}
				else if (action == BUTTON_ACTION.FRIENDS_MAKE_REQ)
				{
					Singleton<ModalManager>.Instance.GenericPopupTwoButtons(string.Empty, FriendsMenu.send_friend_name + "さんにフレンド申請をしますか？", TEXT.MAP_GO_OK, BUTTON_ACTION.FRIENDS_MAKE_EXECUTE);
				}
				else if (action == BUTTON_ACTION.FRIENDS_APPROV)
				{
					StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.FRIENDS_APPROV, HUD_STATE.DONE, LOADING_TYPE.NONE));
				}
				else if (action == BUTTON_ACTION.FRIENDS_DISSOLVE_EXECUTE)
				{
					StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.FRIENDS_DISSOLVE_EXECUTE, HUD_STATE.DONE, LOADING_TYPE.NONE));
				}
				else if (action == BUTTON_ACTION.FRIENDS_REJECT_EXECUTE)
				{
					StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.FRIENDS_REJECT_EXECUTE, HUD_STATE.DONE, LOADING_TYPE.NONE));
				}
				else if (action == BUTTON_ACTION.FRIENDS_MAKE_EXECUTE)
				{
					// The friend's name is the only argument queued for this request.
					Singleton<NetManager>.Instance.input.Add(FriendsMenu.send_friend_name);
					StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.FRIENDS_MAKE_EXECUTE, HUD_STATE.DONE, LOADING_TYPE.NONE));
				}
				else
				{
					if (action == BUTTON_ACTION.GO_TO_TITLE)
					{
						break;
					}
					if (action == BUTTON_ACTION.FRIENDS_REQUEST_FRAGMENT)
					{
						StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.FRIENDS_ASK_FRAGMENT, HUD_STATE.DONE, LOADING_TYPE.NONE));
					}
					else if (action == BUTTON_ACTION.FRIENDS_RECEIVE_FRAGMENT)
					{
						StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.FRIENDS_RECEIVE_FRAGMENT, HUD_STATE.DONE, LOADING_TYPE.NONE));
					}
					else if (action == BUTTON_ACTION.FRIENDS_PREFER_REQUEST)
					{
						Singleton<ModalManager>.Instance.Show(MODAL_TYPE.N_Q_FRIEND_PREFER_CONFIRM, Singleton<HudManager>.Instance.transform, true);
					}
					else if (action == BUTTON_ACTION.PREFER_FRIEND)
					{
						// RewardMenu.preferFriend has queued the helper's public id.
						StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.FRIEND_QUEST_REFER, HUD_STATE.DONE, LOADING_TYPE.NONE));
					}
					else if (action == BUTTON_ACTION.PREFER_FRIEND_MAX)
					{
						Singleton<ModalManager>.Instance.Show(MODAL_TYPE.N_Q_F_PREFER_MAX, Singleton<HudManager>.Instance.transform, true);
					}
					else if (action == BUTTON_ACTION.QUEST_RECOVER_AP)
					{
						StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.N_QUEST_AP_RECOVER, HUD_STATE.DONE, LOADING_TYPE.NONE));
					}
					else if (action == BUTTON_ACTION.DIALOG_NOT_MAKE_FRIEND)
					{
						GenericPopupOneButton(string.Empty, Singleton<NetManager>.Instance.friendData.name + "さんのフレンドが上限のため申請を送れません", TEXT.RETURN, BUTTON_ACTION.MENU_BACK);
					}
					else if (action == BUTTON_ACTION.N_QUEST_USEDAPF)
					{
						Singleton<ModalManager>.Instance.Show(MODAL_TYPE.N_QUEST_RECOVERED_AP, Singleton<HudManager>.Instance.transform, false);
					}
					else if (action == BUTTON_ACTION.COMMODITY_DETAIL)
					{
						StartCoroutine(Singleton<NetManager>.Instance.GetCommodityDetail());
					}
					else if (action == BUTTON_ACTION.HELP_L1)
					{
						StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.N_HELP_L1, HUD_STATE.DONE, LOADING_TYPE.NONE));
					}
					else if (action == BUTTON_ACTION.HELP_L1_L3)
					{
						Singleton<NetManager>.Instance.input.Add(H_Help_L1.selected_id);
						StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.N_HELP_L3, HUD_STATE.DONE, LOADING_TYPE.NONE));
					}
					else if (action == BUTTON_ACTION.AP_SELECT)
					{
						Singleton<HudManager>.Instance.transition = true;
						StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.N_QUEST_SELECT_AP, HUD_STATE.DONE, LOADING_TYPE.NONE));
					}
					else if (action == BUTTON_ACTION.LEVELUP_LIST)
					{
						Singleton<HudManager>.Instance.transition = true;
						MenuPage.ClearStack();
						MenuPage.Instantiate(MENUPAGE_TYPE.LEVELUP_LIST);
					}
					else if (action == BUTTON_ACTION.GO_VIEW_PARTY)
					{
						Singleton<HudManager>.Instance.transition = true;
						StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.N_VIEW_PARTY, HUD_STATE.DONE, LOADING_TYPE.NONE));
					}
					else if (action == BUTTON_ACTION.DATA_CLEAR)
					{
						StartCoroutine(ClearCache());
					}
					else if (action == BUTTON_ACTION.CONFIRM_CLEAR)
					{
						// The cache size is divided down to whole megabytes with integer division.
						// Example: 5,500,000 bytes becomes 5371 and then 5.
						GenericPopupTwoButtons("キャッシュ削除", "キャッシュを削除しますか？\n(現在キャッシュサイズ:" + Caching.spaceOccupied / 1024L / 1024L + "Mb)", TEXT.MAP_GO_OK, BUTTON_ACTION.DATA_CLEAR);
					}
					else if (action == BUTTON_ACTION.SKIP_TUTORIAL)
					{
						Singleton<PrefabPool>.Instance.SendMessageToHandles("title", "Skip", null);
					}
					else if (action == BUTTON_ACTION.EVOLUTION_START)
					{
						Singleton<HudManager>.Instance.transition = true;
						StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.N_UNIT_EVOLUTION, HUD_STATE.DONE, LOADING_TYPE.NONE));
					}
					else if (action == BUTTON_ACTION.EVOLUTION_QUESTION)
					{
						Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.EVOLUTION_Q;
						Singleton<HudManager>.Instance.HideSubMenu(0);
						Singleton<HudManager>.Instance.transition = true;
					}
					else if (action == BUTTON_ACTION.MENU_HELP_L1)
					{
						MenuPage.Instantiate(MENUPAGE_TYPE.HELP_L1);
					}
					else if (action == BUTTON_ACTION.MENU_HELP_L2)
					{
						MenuPage.Instantiate(MENUPAGE_TYPE.HELP_L2);
					}
					else if (action == BUTTON_ACTION.PATCH_DOWNLOAD)
					{
						StartCoroutine(Singleton<LoadingManager>.Instance.loader.LoadPackages(true));
					}
					else if (action == BUTTON_ACTION.ACCOUNT_RESET)
					{
						Singleton<NetManager>.Instance.Cleanup();
					}
				}
			}
			break;
		}
	}

	/// <summary>
	/// Runs as a coroutine started by Execute. It fires the tutorial trigger, drops AP through
	/// headerParent outside the tutorial, and hides both avatars. Only chara is checked for null,
	/// so spirit must exist whenever chara does.
	/// </summary>
	public virtual System.Collections.IEnumerator StartQuest()
	{
		TutorialManager.Trigger(TUTO_TRIGGER.QUEST_START_PRESSED);
		if (!TutorialManager.activated)
		{
			headerParent.BroadcastMessage("DropAP", Stage.headers[Stage.currentQuest].ap);
		}
		if (Singleton<Manager>.Instance.chara != null)
		{
			Singleton<Manager>.Instance.chara.gameObject.SetActive(false);
			Singleton<Manager>.Instance.spirit.gameObject.SetActive(false);
			Singleton<Manager>.Instance.chara.SetLayer(0);
			Singleton<Manager>.Instance.spirit.SetLayer(0);
		}
		// BGM stops and the flash begins only after this half-second wait.
		yield return new UnityEngine.WaitForSeconds(0.5f);
		Singleton<SoundManager>.Instance.StopBGM();
		// An opening story that is set and not yet seen plays first through a black NEXT flash
		// with START_QUEST as its callback; otherwise a white START_QUEST flash starts the quest.
		if (Stage.headers[Stage.currentQuest].opening != string.Empty && !StoryManager.AlreadySeen(Stage.headers[Stage.currentQuest].opening))
		{
			StoryManager.storyName = Stage.headers[Stage.currentQuest].opening;
			StoryManager.callback = STORY_CALLBACK.START_QUEST;
			Singleton<HudManager>.Instance.Flash(2f, Utils.FLASH_LAYER_FRONT, Color.black, FLASH_TYPE.NEXT, 1);
		}
		else
		{
			Singleton<HudManager>.Instance.Flash(2f, Utils.FLASH_LAYER_FRONT, Color.white, FLASH_TYPE.START_QUEST);
		}
	}

	public virtual void GenericPopupOneButton(string titleStr, string messageStr, TEXT label, BUTTON_ACTION action)
	{
		GenericPopupOneButton(titleStr, messageStr, label, action, null, true);
	}

	/// <summary>
	/// The left button is hidden, so its TEXT.OK and MENU_CANCEL values have no effect. callback
	/// reaches Show as c and is stored only if no caller is held.
	/// </summary>
	public virtual void GenericPopupOneButton(string titleStr, string messageStr, TEXT label, BUTTON_ACTION action, UnityEngine.Transform callback, bool newLayer)
	{
		GenericPopup(titleStr, messageStr, false, TEXT.OK, BUTTON_ACTION.MENU_CANCEL, true, label, action, callback, newLayer);
	}

	public virtual void GenericPopupTwoButtons(string titleStr, string messageStr, TEXT label, BUTTON_ACTION action)
	{
		// The left button is always labelled TEXT.OK and raises MENU_BACK. The given label and
		// action go to the right button.
		GenericPopup(titleStr, messageStr, true, TEXT.OK, BUTTON_ACTION.MENU_BACK, true, label, action, null, true);
	}

	public virtual void GenericPopup(string titleStr, string messageStr, bool left, TEXT leftStr, BUTTON_ACTION leftAction, bool right, TEXT rightStr, BUTTON_ACTION rightAction, UnityEngine.Transform callback, bool newLayer)
	{
		// Show sets window to the new popup, whose GenericPopup component is read next. If the
		// GENERIC_POPUP case did not run, window would still be the previous top.
		Show(MODAL_TYPE.GENERIC_POPUP, callback, newLayer);
		GenericPopup genericPopup = (GenericPopup)window.GetComponent("GenericPopup");
		// An empty title deactivates the title object instead of showing blank text.
		if (titleStr == string.Empty)
		{
			genericPopup.title.gameObject.SetActive(false);
		}
		else
		{
			genericPopup.title.text = titleStr;
		}
		genericPopup.message.text = messageStr;
		if (left)
		{
			genericPopup.leftButton.labelString = leftStr;
			genericPopup.leftButton.action = leftAction;
			genericPopup.leftButton.ignoreTransition = true;
			// A lone button is moved to x = 0 so it sits centred; the two-button layout keeps the
			// prefab positions.
			if (!right)
			{
				int num = 0;
				UnityEngine.Vector3 localPosition = genericPopup.leftButton.transform.localPosition;
				float x;
				localPosition.x = x = num;
				UnityEngine.Vector3 vector;
				genericPopup.leftButton.transform.localPosition = vector = localPosition;
			}
		}
		else
		{
			genericPopup.leftButton.gameObject.SetActive(false);
		}
		if (right)
		{
			genericPopup.rightButton.labelString = rightStr;
			genericPopup.rightButton.action = rightAction;
			genericPopup.rightButton.ignoreTransition = true;
			if (!left)
			{
				int num2 = 0;
				UnityEngine.Vector3 localPosition2 = genericPopup.rightButton.transform.localPosition;
				float x2;
				localPosition2.x = x2 = num2;
				UnityEngine.Vector3 vector2;
				genericPopup.rightButton.transform.localPosition = vector2 = localPosition2;
			}
		}
		else
		{
			genericPopup.rightButton.gameObject.SetActive(false);
		}
	}

	public virtual System.Collections.IEnumerator ClearCache()
	{
		// Clears the asset cache, then reloads the packages and then global data in sequence. Each
		// yield waits for the inner coroutine to finish before the next one starts.
		Caching.CleanCache();
		yield return StartCoroutine(Singleton<LoadingManager>.Instance.loader.LoadPackages(false));
		yield return StartCoroutine(Singleton<LoadingManager>.Instance.ReloadGlobalAfterDataUpdate());
	}
}
