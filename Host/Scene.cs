using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The game's scene as Unity would open it: the named objects the code looks up, the manager
/// components, and the values their inspectors hold. Prefabs and art come from Resources/.
/// </summary>
public static class Scene
{
	/// <summary>
	/// Builds the scene on an empty world; the first frame starts the managers. A release build
	/// loads its data from the packages of the server at rootUrl (its package host too).
	/// </summary>
	public static void Build(string rootUrl, bool sdk = false, bool release = false)
	{
		new GameObject("GameRoot");
		GameObject main = new GameObject("Main Camera");
		main.AddComponent(typeof(Camera));
		main.AddComponent(typeof(CameraFocus));
		new GameObject("Summon Camera").AddComponent(typeof(Camera));

		// The UI root: the NGUI camera, the panels and the parents the managers hand windows to.
		Transform ui = new GameObject("UI Root").transform;
		GameObject gui = Child(ui, "GUICamera");
		gui.AddComponent(typeof(Camera));
		UICamera cam = (UICamera)gui.AddComponent(typeof(UICamera));
		cam.eventReceiverMask = -1;
		gui.AddComponent(typeof(CameraInput));
		// The windows' UI camera: layer 10 (the windows a battle opens) stays tappable while the
		// HUD locks the GUI camera (CameraInput.LockInput).
		GameObject windows = Child(ui, "WindowCamera");
		windows.AddComponent(typeof(Camera));
		((UICamera)windows.AddComponent(typeof(UICamera))).eventReceiverMask = 1 << 10;
		Transform grid = Child(ui, "GridPanel").transform;
		Child(grid, "Game");
		Child(grid, "Splash");
		// The menus the tutorial locks and unlocks (HudManager.menuRoot): the lists, the header and
		// footer, the main map; the windows stay outside.
		Transform menus = Child(ui, "Menus").transform;
		GameObject list = Child(menus, "ListPanel");
		list.AddComponent(typeof(UIPanel));
		list.AddComponent(typeof(UIDraggablePanel));
		GameObject head = Child(ui, "HeadPanel");
		head.AddComponent(typeof(UIPanel));
		// Its sequence 0 (HideSubMenu) lets HudManager take down the sub menu and take focus (11).
		((Tweener)head.AddComponent(typeof(Tweener))).commands = new[] {
			new TweenCommand { command = TWEEN_COMMAND.NOTIFY, param = 11 }, new TweenCommand { command = TWEEN_COMMAND.YIELD } };
		Child(ui, "Clouds");
		// Behind the menus' contents, the tutorial's button (enableId 7): unavailable until its gacha
		// lesson enables it, then it goes on (TUTORIAL_AUTOPROCEED).
		GenericButton next = (GenericButton)Child(Child(ui, "TextBgPanel").transform, "TutorialButton").AddComponent(typeof(GenericButton));
		next.action = BUTTON_ACTION.TUTORIAL_AUTOPROCEED;
		next.allowUnavailability = true;
		next.availabledAtStart = false;
		next.enableId = 7;
		Child(ui, "MenuPanel");

		Transform managers = new GameObject("Managers").transform;

		PrefabPool pool = (PrefabPool)Child(managers, "PrefabPool").AddComponent(typeof(PrefabPool));
		// The prefabs of each pool (Resources/Local/<pool>/<name>.prefab); global ones stay loaded.
		pool.globalList = Names(typeof(MESSAGE_TYPE), typeof(MENUPAGE_TYPE)).Concat(new[] {
			"TiledBG", "GridItem", "BottomButtons", "CenterButtons", "HpGauge", "TopGauge", "Connecting", "Loading",
			"N_Generic", "NotificationError", "NotificationMaintenance", "NotificationClose", "NotificationScripted",
			"NotificationList", "NotificationListAll", "NotificationAgreement", "NotificationAgreementConfirm",
			"NotificationAgreementNeeded", "NotificationCaution", "MenuNameInput", "MenuPage", "MenuPause",
			"NotificationInheritCaution", "MenuInheritTransfer", "NotificationTransferError",
			"NotificationPresentAccepted", "NotificationPresentError", "NotificationChangeNameSuccess",
			"NotificationFriendHelp", "N_FriendSearch", "EquipMenu", "ListUnit", "RewardMenu", "GameOverMenu",
			"SerialListMenu", "N_SerialInput", "N_Need_Money", "N_Gasha_go", "N_Gasha_exchange", "N_Gasha_BuyBall",
			"N_Shop_buyBall", "N_Shop_exchange", "N_Shop_goBuyBall", "OverlimitMenu", "N_Friend_clearChallenge",
			"N_Friend_todayChallenge", "N_Quest_Hiscore", "N_Quest_ItemSet", "N_Quest_AP_short", "N_Quest_askedAP", "N_Quest_recoveredAP",
			"N_Q_wordlist", "N_Handicap", "N_Skill_explain", "N_GameOver", "N_COMM_ALERT", "N_F_C_APPROV",
			"N_F_C_DISSOLVE", "N_F_C_PREFER", "N_F_C_REJECT", "N_FriendSendAP", "N_Q_F_prefer", "N_Q_F_prefer_max",
			"FriendPickupMenu", "LibraryUnit", "LoginBonus",
			// The tutorial's guides, on the menus and in battle.
			"HintSaki", "HintTap", "HintTapDown", "HintHere", "HintHereUp", "HintNext", "HintGacha", "HintFlick" }).ToArray();
		pool.splashList = new[] { "Title" };
		pool.menuList = new[] { "MainHeader", "MainFooter", "MainMap", "SubMap", "QuestList", "QuestTitle", "ListTable",
			"ListItem", "CharaSetViews", "Window1", "QuestFriendPickup", "QuestFriendPickupMenu", "EquipMenuContent",
			"GashaponMenuContent", "OverlimitContent", "OverlimitEffect", "OverlimitFX", "LevelUpFX",
			"NewUnitFX", "CrystalParticle", "CrystalParticle2", "LoginBonusEffect", "TipBox" };
		pool.gameList = new[] { "ReadyBox", "GoBox", "GameOverBox", "StageClearBox", "Target", "Treasure", "Confettis",
			"HealEffect", "Hint", "HintArrow",
			"Damage", "BigWord", "FX_explode", "OverlayEffect", "Orb", "DrainOrb", "UnitOrb",
			"ComboOrb", "EffectIcon", "Enemy", "EnemyGauge", "Explosion", "Freeze", "IceBarrier", "IceExplosion",
			"IceSparkle", "Kurayami", "Land", "Paralysis", "Poison", "Splatter", "Trigger", "AtrophyCurtain", "CurseText", "Stars", "RankUpFX" };
		pool.storyList = new[] { "SkipButton", "VSound" };
		pool.gachaList = new[] { "3DScene", "GachaUI", "SkipButton", "Coin" };
		pool.prologueList = new[] { "PrologueScene", "SkipButton" };

		GameObject soundObject = Child(managers, "SoundManager");
		for (int i = 0; i < 4; i++) soundObject.AddComponent(typeof(AudioSource));
		SoundManager sound = (SoundManager)soundObject.AddComponent(typeof(SoundManager));
		// The clips of each pool (Resources/Local/sounds/<name>), and the effect and button
		// sounds, named after SOUND and BUTTON_SOUND (1-based: NONE is no sound).
		sound.globalSounds = Names(typeof(SOUND), typeof(BUTTON_SOUND)).Concat(new[] { "Title", "Field1", "Field2" }).ToArray();
		sound.splashSounds = new string[0];
		sound.menuSounds = new string[0];
		sound.gameSounds = new[] { "Battle", "BattleBoss", "ClearB" };
		sound.storySounds = new string[0];
		sound.gachaSounds = new[] { "gacha" };
		sound.prologueSounds = new[] { "BattleBoss" };
		sound.soundList = Array.ConvertAll(Names(typeof(SOUND)), n => new SoundInfo { name = n, volume = 1f });
		sound.btnList = Array.ConvertAll(Names(typeof(BUTTON_SOUND)), n => new SoundInfo { name = n, volume = 1f });

		ModalManager modal = (ModalManager)Child(managers, "ModalManager").AddComponent(typeof(ModalManager));
		modal.textParent = new Transform[] { Child(ui, "TextPanel0").transform, Child(ui, "TextPanel1").transform, Child(ui, "TextPanel2").transform };
		foreach (Transform panel in modal.textParent) panel.gameObject.AddComponent(typeof(UIPanel));
		modal.textBgParent = GameObject.Find("TextBgPanel").transform;
		modal.headerParent = Child(menus, "HeaderPanel").transform;
		modal.cam = cam;

		GameObject hudObject = Child(managers, "HudManager");
		hudObject.AddComponent(typeof(Dictionary));
		HudManager hud = (HudManager)hudObject.AddComponent(typeof(HudManager));
		hud.foregroundFilter = Filter(ui, "ForegroundFilter");
		hud.backgroundFilter = Filter(ui, "BackgroundFilter");
		hud.hudParent = Child(ui, "Hud").transform;
		hud.hudParent.gameObject.AddComponent(typeof(UIPanel));
		hud.menuParent = Child(menus, "Menu").transform;
		hud.menuRoot = menus;
		hud.storyParent = Child(ui, "Story").transform;
		hud.splashParent = Child(ui, "SplashRoot").transform;
		hud.fontParent = Child(ui, "Fonts").transform;
		hud.gachaParent = Child(ui, "Gacha").transform;
		Child(hud.gachaParent, "3DCamera").AddComponent(typeof(Camera));
		hud.cam = cam;
		// The flash template: copied for each flash, so it stays inactive.
		GameObject flash = Child(ui, "Flash");
		flash.AddComponent(typeof(UISprite));
		flash.AddComponent(typeof(TweenColor));
		flash.AddComponent(typeof(kc));
		flash.SetActive(false);
		hud.filter = flash.transform;

		Child(managers, "TimeManager").AddComponent(typeof(TimeManager));
		// The effects of each attribute (FIRE to LIGHT), art loaded from Resources/Local/effects.
		EffectManager effects = (EffectManager)Child(managers, "EffectManager").AddComponent(typeof(EffectManager));
		Func<string, string[]> six = n => Enumerable.Range(1, 6).Select(i => n + i).ToArray();
		effects.genericEffects = six("Impact");
		effects.swordEffects = six("SwordImpact");
		effects.hammerEffects = six("HammerImpact");
		effects.spearEffects = six("SpearImpact");
		effects.bowEffects = six("BowImpact");
		effects.gunEffects = six("GunImpact");
		effects.muzzleEffects = six("Muzzle");
		effects.summonGenerics = six("SummonGeneric");
		effects.summonEffect = "SummonReady";
		effects.summonHit = "SummonHit";
		effects.summonHitInverse = "SummonHitInverse";
		effects.noAttributeEffect = "ImpactNone";
		effects.lastAttackEffect = "LastAttack";
		effects.cam = main.camera;
		Child(managers, "WordEffect").AddComponent(typeof(WordEffect));
		Child(managers, "BillingManager").AddComponent(typeof(BillingManager));
		GameObject gacha = Child(managers, "GachaManager");
		gacha.AddComponent(typeof(GachaManager));
		PrologueManager prologue = (PrologueManager)Child(managers, "PrologueManager").AddComponent(typeof(PrologueManager));
		prologue.cam = main.camera;
		GameObject prologueRoot = new GameObject("Prologue");
		// The "Prologue" clip's events step the scene: a text each 4.5 s, then the fight.
		Animator prologueClip = (Animator)prologueRoot.AddComponent(typeof(Animator));
		prologueClip.events = Array.ConvertAll(new[] { 1f, 5.5f, 10f, 14.5f, 19f, 23.5f, 28f },
			t => new AnimationEvent { state = "Prologue", time = t, functionName = "PrologueNext" });
		prologueRoot.AddComponent(typeof(AnimationUtils));
		prologueRoot.AddComponent(typeof(kh));
		prologueRoot.SetActive(false);
		prologue.root = prologueRoot.transform;
		prologue.flame = Child(prologue.root, "Flame").transform;

		GameObject netObject = Child(managers, "NetManager");
		Child(netObject.transform, "Push").AddComponent(typeof(FelloPush));
		NetManager net = (NetManager)netObject.AddComponent(typeof(NetManager));
		net.rootUrl = rootUrl;
		net.packageUrl = rootUrl;
		net.db = new DB();
		net.friendData = new UnitDescriptor();
		net.publicIdLbl = (UILabel)Child(ui, "PublicId").AddComponent(typeof(UILabel));

		GameObject loadingObject = Child(managers, "LoadingManager");
		((DataLoader)loadingObject.AddComponent(typeof(DataLoader))).RELEASE = release;
		LoadingManager loading = (LoadingManager)loadingObject.AddComponent(typeof(LoadingManager));
		loading.atlas = (UIAtlas)Child(ui, "Atlas").AddComponent(typeof(UIAtlas));
		loading.useSDK = sdk;

		Manager manager = (Manager)Child(managers, "Manager").AddComponent(typeof(Manager));
		manager.debugGacha = -1;
		manager.wave = (WaveController)Child(managers, "WaveController").AddComponent(typeof(WaveController));
	}

	// The names of the enums' members after NONE (the first), distinct.
	private static string[] Names(params Type[] enums)
	{
		return enums.SelectMany(e => Enum.GetNames(e).Skip(e == typeof(MESSAGE_TYPE) || e == typeof(MENUPAGE_TYPE) ? 0 : 1)).Distinct().ToArray();
	}

	private static GameObject Child(Transform parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go;
	}

	// The foreground and background filters: a quad whose material alpha fades.
	private static Fade Filter(Transform parent, string name)
	{
		GameObject go = Child(parent, name);
		go.AddComponent(typeof(Renderer));
		Fade fade = (Fade)go.AddComponent(typeof(Fade));
		fade.useMaterialAlpha = true;
		return fade;
	}
}
