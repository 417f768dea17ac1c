/*
 * Drives every screen change of the game. Load puts the HUD in its loading state and the game in
 * waiting, tears down whatever was loaded last, then runs the coroutine that builds the requested
 * screen. Each builder fills the prefab and sound pools for its screen, then pulls named assets
 * through the DataLoader with RetrieveData, LoadData and ClosePackage, and ends by setting new HUD
 * and game states. Each unload method mirrors a builder, and toUnload remembers the last loaded
 * type so the next Load knows what to undo. Init must run first, since it caches the loader, HUD
 * and Manager that the other methods use.
 */
using UnityEngine;

[System.Serializable]
public class LoadingManager : Singleton<LoadingManager> {

	/// <summary>
	/// Caches the DataLoader on this same GameObject and the HUD and Manager singletons; every
	/// other method dereferences loader, hud or manager, so this has to run before any of them.
	/// </summary>
	public virtual void Init() {
		loader = (DataLoader)GetComponent("DataLoader");
		hud = Singleton<HudManager>.Instance;
		manager = Singleton<Manager>.Instance;
	}

	public virtual void Load(LOADING_TYPE t) {
		hud.SetState(HUD_STATE.LOADING);
		manager.SetState(GAME_STATE.WAIT);
		// StartCoroutine runs Unload synchronously up to its first yield, so its switch still
		// reads the previous screen's type from toUnload, and the pool is released before the new
		// screen starts loading. Assigning toUnload first would tear down the screen that is about
		// to be built.
		StartCoroutine(Unload());
		// Recorded so the next Load undoes this screen; GLOBAL and NONE have no case in Unload, so
		// nothing screen-specific is torn down after them.
		toUnload = t;
		switch (t) {
			case LOADING_TYPE.GLOBAL: StartCoroutine(GlobalLoading()); break;
			case LOADING_TYPE.MENU: StartCoroutine(MenuLoading()); break;
			case LOADING_TYPE.SPLASH: StartCoroutine(SplashLoading()); break;
			case LOADING_TYPE.SCENE: StartCoroutine(SceneLoading()); break;
			case LOADING_TYPE.STORY: StartCoroutine(StoryLoading()); break;
			case LOADING_TYPE.GACHA: StartCoroutine(GachaLoading()); break;
			case LOADING_TYPE.PROLOGUE: StartCoroutine(PrologueLoading()); break;
			default: break;
		}
	}

	/// <summary>
	/// Releases the previous screen, then the shared prefab pool, then unused assets, and calls
	/// GC.Collect only after the asset unload has completed. Prologue is the only teardown started
	/// as its own coroutine; the others are plain calls.
	/// </summary>
	public virtual System.Collections.IEnumerator Unload() {
		switch (toUnload) {
			case LOADING_TYPE.MENU: MenuUnloading(); break;
			case LOADING_TYPE.SPLASH: SplashUnloading(); break;
			case LOADING_TYPE.SCENE: SceneUnloading(); break;
			case LOADING_TYPE.STORY: StoryUnloading(); break;
			case LOADING_TYPE.GACHA: GachaUnloading(); break;
			case LOADING_TYPE.PROLOGUE: StartCoroutine(PrologueUnloading()); break;
			default: break;
		}
		// keepPreloadedData works once: when set, this unload leaves the pool filled and clears
		// the flag, so the following unload empties the pool as usual.
		if (!keepPreloadedData) Singleton<PrefabPool>.Instance.Unload();
		else keepPreloadedData = false;

		yield return Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

	/// <summary>
	/// Startup load: sets the menu frame rate, fills the global pools, opens the packages at the
	/// server's package URL, then reads settings, skills, text, stage patterns and enemy tables,
	/// with Stage.CreateIndexes running only after both stage byte tables are assigned. It ends by
	/// choosing the next step: a maintenance popup, resuming a recorded session, or a connection
	/// request that goes on to the splash screen.
	/// </summary>
	public virtual System.Collections.IEnumerator GlobalLoading() {
		Application.targetFrameRate = (int)Utils.MENU_FPS;
		// useSDK defaults to true; turning it off in the inspector skips this start-up call.
		if (useSDK) Apptizer.Init();
		yield return StartCoroutine(Singleton<PrefabPool>.Instance.Load(POOLS.GLOBAL));
		yield return StartCoroutine(Singleton<SoundManager>.Instance.Load(POOLS.GLOBAL));
		loader.Init(Singleton<NetManager>.Instance.packageUrl);
		yield return StartCoroutine(loader.LoadPackages(false));
		yield return StartCoroutine(loader.RetrieveData("SettingsData"));
		SettingsData sd = loader.LoadData("SettingsData") as SettingsData;
		manager.skillData = loader.LoadData("SkillsData") as SkillsData;
		Settings.Init(sd);
		Hiragana.Init();
		Dictionary.Init();
		yield return StartCoroutine(loader.RetrieveData("text"));
		TextAsset ta = loader.LoadData("text") as TextAsset;
		Text.Init(ta.bytes);
		// Gives up one frame between the text table and the stage tables.
		yield return null;
		yield return StartCoroutine(loader.RetrieveData("patterns"));
		ta = loader.LoadData("patterns") as TextAsset;
		Stage.patterns = ta.bytes;
		yield return StartCoroutine(loader.RetrieveData("enemies"));
		ta = loader.LoadData("enemies") as TextAsset;
		Stage.enemies = ta.bytes;
		Stage.CreateIndexes();
		hud.LoadHud();
		// The asset named by switchTo is loaded as a Transform, and its UIAtlas component is set
		// as the replacement of the atlas field.
		yield return StartCoroutine(loader.RetrieveData(switchTo));
		atlas.replacement = (loader.LoadData(switchTo) as Transform).GetComponent("UIAtlas") as UIAtlas;
		loader.ClosePackage();
		
		// Maintenance takes precedence over a recorded session; only when neither applies does the
		// connection request load the splash screen.
		if (NetManager.maintenance) {
			Singleton<ModalManager>.Instance.GenericPopupOneButton(string.Empty, StaticText.Parse(TEXT.ALERT, MODAL_TYPE.MAINTENANCE),
				TEXT.CLOSE, BUTTON_ACTION.MAINTENANCE);
		}
		else if (StateRecorder.ReloadNeeded()) {
			// A recorded session is resumed with LOADING_TYPE.NONE, so no screen is built here;
			// the return to the game is left to the HUD's focus callback.
			Debug.Log("SESSION FOUND, TRY RELOADING");
			StateRecorder.Reload();
			hud.callbackOnFocus = HUD_CALLBACK.RETURN_TO_GAME;
			StartCoroutine(hud.RequestConnection(CONNECTION_TYPE.GAME, HUD_STATE.NULL, LOADING_TYPE.NONE));
		}
		else StartCoroutine(hud.RequestConnection(CONNECTION_TYPE.GAME, HUD_STATE.NULL, LOADING_TYPE.SPLASH));
	}

	/// <summary>
	/// Repeats the data part of GlobalLoading in the same order, skipping the frame rate, SDK,
	/// pools, package opening and HUD creation, and closes the package at the end.
	/// </summary>
	public virtual System.Collections.IEnumerator ReloadGlobalAfterDataUpdate(){
		yield return StartCoroutine(loader.RetrieveData("SettingsData"));
		SettingsData sd = loader.LoadData("SettingsData") as SettingsData;
		manager.skillData = loader.LoadData("SkillsData") as SkillsData;
		Settings.Init(sd);
		Hiragana.Init();
		Dictionary.Init();
		yield return StartCoroutine(loader.RetrieveData("text"));
		TextAsset ta = loader.LoadData("text") as TextAsset;
		Text.Init(ta.bytes);
		yield return null;
		yield return StartCoroutine(loader.RetrieveData("patterns"));
		ta = loader.LoadData("patterns") as TextAsset;
		Stage.patterns = ta.bytes;
		yield return StartCoroutine(loader.RetrieveData("enemies"));
		ta = loader.LoadData("enemies") as TextAsset;
		Stage.enemies = ta.bytes;
		Stage.CreateIndexes();
		yield return StartCoroutine(loader.RetrieveData(switchTo));
		atlas.replacement = (loader.LoadData(switchTo) as Transform).GetComponent("UIAtlas") as UIAtlas;
		loader.ClosePackage();
	}

	/// <summary>
	/// Menu load: fills the menu pools, builds the menu HUD and loads the menu text table, then
	/// after one frame resets the head panel and clouds and puts the HUD in its menu state.
	/// </summary>
	public virtual System.Collections.IEnumerator MenuLoading() {
		yield return StartCoroutine(Singleton<PrefabPool>.Instance.Load(POOLS.MENU));
		yield return StartCoroutine(Singleton<SoundManager>.Instance.Load(POOLS.MENU));
		hud.CreateMenu();
		yield return StartCoroutine(loader.RetrieveData("menu"));
		TextAsset ta = loader.LoadData("menu") as TextAsset;
		Text.Load(ta.bytes);
		loader.ClosePackage();
		yield return null;
		hud.ShowSplash();
		((UIPanel)GameObject.Find("HeadPanel").GetComponent("UIPanel")).alpha = 1;
		Vector3 cloudsPos = GameObject.Find("Clouds").transform.localPosition;
		cloudsPos.x = 0;
		GameObject.Find("Clouds").transform.localPosition = cloudsPos;
		hud.HideListScene(false);
		hud.menuLoaded = true;
		StartCoroutine(hud.OnFocus(true));
		hud.SetState(HUD_STATE.MENU);
		// The flag is cleared before the tip is shown, so one tip appears each time it is set.
		// Random.Range with ints excludes max, so ren runs from 0 to 20 and the two ids run from
		// 111 to 131 and from 134 to 154; for ren = 5 they are 116 and 139.
		if( N_GameOver.callTipsFlg == true ){
			N_GameOver.callTipsFlg = false;
			int max = 21;
			int ren = Random.Range(0, max); //ランダムでTipsを表示

			TipBox.CreateInstance(111 + ren, 134 + ren, new Vector2(0, Utils.GetY(0.12f)) );
		}
		// Only when isAfterGashapon is set does the menu resume the last BGM; otherwise music is
		// left as it is.
		if (hud.isAfterGashapon)
			Singleton<SoundManager>.Instance.PlayLastBGM(); //BGMを再生

	}

	/// <summary>
	/// Undoes MenuLoading: clears the page and transition, hides the splash and lists, drops the
	/// pool handles kept under "submenu" and "menu", unloads the menu text and sets menuLoaded back
	/// to false.
	/// </summary>
	public virtual void MenuUnloading() {
		hud.menuPage = MENU_PAGE.NULL;
		hud.transition = false;
		hud.HideSplash();
		hud.DeleteListAll();
		Singleton<PrefabPool>.Instance.ClearHandles("submenu");
		Singleton<PrefabPool>.Instance.ClearHandles("menu");
		hud.HideListScene(true);
		Text.Unload();
		hud.menuLoaded = false;
	}

	/// <summary>
	/// Splash load: the title prefab is added under the game root and its handle kept under "title"
	/// so SplashUnloading can clear it, then the game enters its intro state and the foreground
	/// filter fades out.
	/// </summary>
	public virtual System.Collections.IEnumerator SplashLoading() {
		yield return StartCoroutine(Singleton<PrefabPool>.Instance.Load(POOLS.SPLASH));
		yield return StartCoroutine(Singleton<SoundManager>.Instance.Load(POOLS.SPLASH));
		Singleton<PrefabPool>.Instance.KeepHandle(Singleton<PrefabPool>.Instance.AddTo("Title",
			Singleton<Manager>.Instance.gameRoot), "title");
		hud.ShowSplash();
		manager.SetState(GAME_STATE.INTRO);
		hud.SetState(HUD_STATE.AFTER_SPLASH);
		loader.ClosePackage();
		hud.ShowSplash();
		hud.foregroundFilter.FadeOut(1, -1);
		// Release is sent with DontRequireReceiver, so a front filter without that method raises
		// no error.
		if (hud.frontFilter) hud.frontFilter.SendMessage("Release", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void SplashUnloading() {
		Singleton<PrefabPool>.Instance.ClearHandles("title");
		hud.HideSplash();
	}

	/// <summary>
	/// Reads the stage chosen on the map and initialises Stage from its bytes; Stage.background is
	/// read only after Stage.Init, then that background is loaded and created.
	/// </summary>
	public virtual System.Collections.IEnumerator BackgroundLoading() {
		yield return StartCoroutine(loader.RetrieveData(MapHandler.selectedStage));
		TextAsset ta = loader.LoadData(MapHandler.selectedStage) as TextAsset;
		Stage.Init(ta.bytes);
		yield return StartCoroutine(loader.RetrieveData(Stage.background));
		manager.CreateBackground(Stage.background);
		loader.ClosePackage();
	}

	/// <summary>
	/// id is a position in db.units(), not a unit_id; this overload looks up that row and forwards
	/// its unit_id and prefab name.
	/// </summary>
	public virtual System.Collections.IEnumerator UnitLoading(int id, MonoBehaviour caller) {
		yield return StartCoroutine(UnitLoading((int)Singleton<NetManager>.Instance.db.units()[id].unit_id,
			Singleton<NetManager>.Instance.db.units()[id].prefab, caller));
	}

	/// <summary>
	/// The thousands of unit_id give the type and the rest the number: 1007 gives type 1 and
	/// "Chara7", 2015 gives type 2 and "Weapon15", and any other type, such as 3042, gives
	/// "Spirit42". A non-empty prefab name is used as given. Every type but 2 loads the "_Avatar"
	/// variant, so 1007 loads "Chara7_Avatar" while 2015 loads "Weapon15".
	/// </summary>
	public virtual System.Collections.IEnumerator UnitLoading(int unit_id, string unit_prefab, MonoBehaviour caller) {
		int type = (int)Mathf.Floor(unit_id / (1000));
		if (unit_prefab == string.Empty){
			if (type == 1) unit_prefab = "Chara" + (unit_id - type * 1000);
			else if (type == 2) unit_prefab = "Weapon" + (unit_id - type * 1000);
			else unit_prefab = "Spirit" + (unit_id - type * 1000);
		}
		string prefab = unit_prefab;
		if (type != 2) prefab += "_Avatar";
		yield return StartCoroutine(loader.RetrieveData(prefab));
		// The previous visual is destroyed first, so only one unit visual is held at a time.
		if (hud.unitVisual) Object.Destroy(hud.unitVisual.gameObject);
		hud.unitVisual = (Transform)Instantiate(loader.LoadData(prefab) as Transform);
		hud.unitVisual.parent = manager.gameRoot;
		// Type-3 units have their Animator disabled. The SetLayer message below uses default
		// options, which expect a receiver, unlike the caller message.
		if (type == 3) ((Animator)hud.unitVisual.GetComponent("Animator")).enabled = false;
		hud.unitVisual.SendMessage("SetLayer", 9);
		loader.ClosePackage();
		// The caller, such as the gacha manager, gets LoadingOver once the visual is in place; a
		// null caller is skipped.
		if (caller) caller.SendMessage("LoadingOver", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Spawns the character, spirit and weapon of one set, taken from the equip menu's centre
	/// position or from the HUD's selected set. busy is true for the whole load and is reset on
	/// both exits.
	/// </summary>
	public virtual System.Collections.IEnumerator CharaSetLoading(CHARASET_LOADING_TYPE loadingType, bool displayAfterLoad) {
		busy = true;
		string prefab1 = null;
		string prefab2 = null;
		string prefab3 = null;
		int id;
		if (loadingType == CHARASET_LOADING_TYPE.EQUIP_MENU) id = EquipMenu.centerPosi;
		else id = hud.selectedSet;
		// A set with any of its three unit ids at -1 is incomplete; busy is reset before leaving
		// so the flag does not stay set.
		if (Singleton<NetManager>.Instance.db.sets()[id].chara_unit_id == -1 || Singleton<NetManager>.Instance.db.sets()[id].spirit_unit_id == -1 ||
				Singleton<NetManager>.Instance.db.sets()[id].weapon_unit_id == -1) { busy = false; yield break; }
		// Each set field holds an index into db.units(), whose prefab names are then retrieved one
		// by one.
		prefab1 = Singleton<NetManager>.Instance.db.units()[(int)Singleton<NetManager>.Instance.db.sets()[id].chara_unit_id].prefab;
		prefab2 = Singleton<NetManager>.Instance.db.units()[(int)Singleton<NetManager>.Instance.db.sets()[id].spirit_unit_id].prefab;
		prefab3 = Singleton<NetManager>.Instance.db.units()[(int)Singleton<NetManager>.Instance.db.sets()[id].weapon_unit_id].prefab;
		yield return StartCoroutine(loader.RetrieveData(prefab1));
		manager.chara = (CharaController)manager.SpawnCharacter(prefab1, true);
		// Character and spirit stay inactive while the following prefabs are retrieved, and both
		// are active again before SetWeapon runs.
		manager.chara.gameObject.SetActive(false);
		yield return StartCoroutine(loader.RetrieveData(prefab2));
		manager.spirit = (SpiritController)manager.SpawnSpirit(prefab2);
		manager.spirit.gameObject.SetActive(false);
		yield return StartCoroutine(loader.RetrieveData(prefab3));
		manager.chara.gameObject.SetActive(true);
		manager.spirit.gameObject.SetActive(true);
		manager.chara.SetWeapon(prefab3);
		float yPos = 0;
		Vector3 pos;
		// Both layouts put the character at x = 1.3 and the spirit at x = 2.3, with y taken from
		// the hot spot mapped into the Summon Camera's world, or 0 when no hot spot is set. Set
		// selection scales by 1.5 and the equip menu by 1.4, each times DESIGN_RATIO; scene
		// loading keeps the spawned placement.
		if (loadingType == CHARASET_LOADING_TYPE.CHARASET_SELECT) {
			if (CharaSetSelection.HotSpot != null) yPos = Utils.HUDToWorld(CharaSetSelection.HotSpot, GameObject.Find("Summon Camera").camera).y;
				
			pos = manager.chara.transform.localPosition; pos.x = 1.3F; manager.chara.transform.localPosition = pos;
			pos = manager.chara.transform.localPosition; pos.y = yPos; manager.chara.transform.localPosition = pos;
				
			pos = manager.spirit.transform.localPosition; pos.x = 2.3F; manager.spirit.transform.localPosition = pos;
			pos = manager.spirit.transform.localPosition; pos.y = yPos; manager.spirit.transform.localPosition = pos;
				
			manager.chara.transform.localScale = 1.5F * Vector3.one * Utils.DESIGN_RATIO();
			manager.spirit.transform.localScale = 1.5F * Vector3.one * Utils.DESIGN_RATIO();
			manager.chara.SetLayer(9);
			manager.spirit.SetLayer(9);
		} else if (loadingType == CHARASET_LOADING_TYPE.EQUIP_MENU) {
			if (EquipMenu.HotSpot != null) yPos = Utils.HUDToWorld(EquipMenu.HotSpot, GameObject.Find("Summon Camera").camera).y;
				
			pos = manager.chara.gameObject.transform.localPosition; pos.y = yPos; manager.chara.gameObject.transform.localPosition = pos;
			pos = manager.spirit.gameObject.transform.localPosition; pos.y = yPos; manager.spirit.gameObject.transform.localPosition = pos;
				
			pos = manager.chara.gameObject.transform.localPosition; pos.x = 1.3F; manager.chara.gameObject.transform.localPosition = pos;
			pos = manager.spirit.gameObject.transform.localPosition; pos.x = 2.3F; manager.spirit.gameObject.transform.localPosition = pos;

			manager.chara.gameObject.transform.localScale = 1.4F * Vector3.one * Utils.DESIGN_RATIO();
			manager.spirit.gameObject.transform.localScale = 1.4F * Vector3.one * Utils.DESIGN_RATIO();
			manager.chara.SetLayer(9);
			manager.spirit.SetLayer(9);
		}
		// Visibility is decided only here, after placement; with displayAfterLoad false the set
		// stays hidden until something activates it.
		manager.chara.gameObject.SetActive(displayAfterLoad);
		manager.spirit.gameObject.SetActive(displayAfterLoad);

		manager.chara.Preload();
		manager.chara.Init();
		loader.ClosePackage();
		// increaseColorRate is reset for every load except the equip menu's.
		if (loadingType != CHARASET_LOADING_TYPE.EQUIP_MENU) Stage.increaseColorRate = 0;
		busy = false;
	}

	/// <summary>
	/// Battle load. Stage.Load runs before the enemy list is read, enemies are preloaded before the
	/// first wave spawns, and the character, spirit and friend spirit are spawned before skills,
	/// avatars and summon icons are set up. StateRecorder.ReloadNeeded() decides at several points
	/// between resuming a recorded battle and starting fresh.
	/// </summary>
	public virtual System.Collections.IEnumerator SceneLoading() {
		yield return StartCoroutine(Singleton<PrefabPool>.Instance.Load(POOLS.GAME));
		yield return StartCoroutine(Singleton<SoundManager>.Instance.Load(POOLS.GAME));
		hud.hudParent.gameObject.SetActive(true);
		// A fresh battle clears the drops and the three drop counters; a resumed battle keeps them
		// and marks the wave as dropped only when a saved treasure exists.
		if (!StateRecorder.ReloadNeeded()) {
			hud.drops.Clear(); hud.dropCount[0] = 0; hud.dropCount[1] = 0;
			hud.dropCount[2] = 0; manager.wave.dropped = false;
		}
		else {
			if (StateRecorder.treasure != null) manager.wave.dropped = true;
			else manager.wave.dropped = false;
		}
		hud.lastMenuPage = MENU_PAGE.NULL;
		Singleton<WordEffect>.Instance.Init();
		// The item bar takes the quest's battle item: the HP recovery bought before the quest.
		ItemList.hpAtStart = Singleton<NetManager>.Instance.CheckFlag((int)QUEST_ITEM_TYPE.HP_RECOVER);
		((ItemList)Object.FindObjectOfType(typeof(ItemList))).Init();
		Transform parent = hud.topGauge.FindChild("Drops");
		// The three counts go to children 1, 3 and 5 of the Drops node (i * 2 + 1 for i = 0, 1,
		// 2).
		for (int i = 0; i < 3; i++)((UILabel)parent.GetChild(i * 2 + 1).GetComponent("UILabel")).text = string.Empty + hud.dropCount[i];
		Singleton<SoundManager>.Instance.PlayBGM("Battle");
		hud.QuickShow();
		// An existing background is reused; otherwise BackgroundLoading reads the stage and
		// creates one.
		if (manager.bg == null) yield return StartCoroutine(BackgroundLoading());
		Stage.Load(StateRecorder.ReloadNeeded(), Singleton<NetManager>.Instance.CheckFlag(5));
		int[] eList = Stage.GetEnemyList();
		yield return StartCoroutine(manager.wave.Preload(eList));
		manager.wave.GetNextWave(StateRecorder.ReloadNeeded());
		manager.wave.SpawnEnemies();
		// A set already spawned is shown again instead of respawned; otherwise it is loaded with
		// displayAfterLoad true.
		if (manager.chara == null) yield return StartCoroutine(CharaSetLoading(CHARASET_LOADING_TYPE.SCENE_LOADING, true));
		else {
			Singleton<Manager>.Instance.chara.gameObject.SetActive(true);
			Singleton<Manager>.Instance.spirit.gameObject.SetActive(true);
		}
		// A friend whose prefab name is null or empty is replaced by the tutorial's default friend
		// before its prefab is loaded.
		if (Singleton<NetManager>.Instance.friendData.prefab == null ||
			Singleton<NetManager>.Instance.friendData.prefab == string.Empty) {
			Singleton<NetManager>.Instance.friendData = TutorialManager.GetDefaultFriend();
		}
		yield return StartCoroutine(loader.RetrieveData(Singleton<NetManager>.Instance.friendData.prefab));
		manager.friendSpirit = (SpiritController)manager.SpawnSpirit(Singleton<NetManager>.Instance.friendData.prefab);
		manager.friendSpirit.friend = true;
		yield return StartCoroutine(manager.spirit.LoadAvatar());
		yield return StartCoroutine(manager.friendSpirit.LoadAvatar());
		manager.skillData.Execute(manager.chara.skill, SKILL_EXECUTE_FILTERS.LEVEL, Singleton<Manager>.Instance.chara.skillLevel);
		manager.chara.SaveSkillDefault();
		Singleton<HudManager>.Instance.summonButton.parent.BroadcastMessage("SetSummonIcon");
		yield return StartCoroutine(Singleton<EffectManager>.Instance.LoadEffects());
		manager.chara.enabled = true;
		manager.spirit.enabled = true;
		manager.friendSpirit.enabled = true;
		// The tutorial's table also holds the quests' own hints (PreBattleTutorial), so every battle
		// loads it.
		yield return StartCoroutine(loader.RetrieveData("tutorial"));
		TextAsset ta = loader.LoadData("tutorial") as TextAsset;
		Text.Load(ta.bytes);
		if (TutorialManager.activated) {
			TutorialManager.SetScene();
			TutorialManager.started = true;
		}
		// A resumed battle rebuilds its grid; a fresh one resets it.
		if (StateRecorder.ReloadNeeded()) hud.grid.RecreateGrid();
		else hud.grid.ResetGrid(false);
		loader.ClosePackage();
		manager.started = true;
		
		// On resume, a wave that is already over goes straight to GAME_OVER with the HUD hidden;
		// otherwise the game idles and the timer restarts. A saved treasure is added again at its
		// recorded position and gets its saved data through Init.
		if (StateRecorder.ReloadNeeded()) {
			WaveController.completionDisplay = manager.wave.completion;
			hud.foregroundFilter.FadeOut(0.1F, -1);
			if (manager.wave.IsOver()) {//報酬でコンプリートしていた場合
				hud.QuickHide();
				hud.timeFlag = true;
				manager.SetState(GAME_STATE.GAME_OVER);
			}
			else {
				manager.SetState(GAME_STATE.IDLE);
				Singleton<TimeManager>.Instance.StartTimer();
			}
			if (StateRecorder.treasure != null)
				Singleton<PrefabPool>.Instance.AddTo("Treasure", manager.gameRoot,
					(Vector3)Vector2.one, (Vector3)StateRecorder.treasurePos).SendMessage("Init", StateRecorder.treasure);
			hud.SetState(HUD_STATE.IN_GAME);
			hud.started = true;
			UICamera.stickyPress = false;
			// Checked last, so a resumed battle with no HP left goes to RESULT whatever state was
			// set above.
			if (Parameters.hpAmount <= 0) Singleton<Manager>.Instance.SetState(GAME_STATE.RESULT);
		}
		else {
			// A fresh battle enters the teaser states, fires the loading trigger, schedules the
			// pre-battle tutorial and zeroes every battle statistic.
			manager.SetState(GAME_STATE.TEASET);
			hud.SetState(HUD_STATE.TEASER);
			TutorialManager.Trigger(TUTO_TRIGGER.LOADING_OVER);
			StartCoroutine(PreBattleTutorial());
			hud.statCharCount = 0; hud.statSummonCount = 0; hud.statColorCount = 0; hud.statComboCount = 0;
			hud.statMissCount = 0; hud.statSuccessCount = 0; hud.statFriendSummonCount = 0; hud.statSpecialCount = 0;
			hud.statWordLength.Clear(); hud.statMissWords.Clear();
			hud.statSuccessWords.Clear();
		}
		// The target marker is created on both paths, under the HUD parent at x = -10000.
		hud.targetDisplay = Singleton<PrefabPool>.Instance.AddTo("Target", hud.hudParent, (Vector3)new Vector2(-10000, 0));
		// The game frame rate applies only once loading is done; SceneUnloading sets the menu rate
		// back.
		Application.targetFrameRate = (int)Utils.GAME_FPS;
	}

	/// <summary>
	/// Undoes a battle: runs the post-battle tutorial for the current stage, resets slow motion,
	/// clears the present data, destroys the message box and target marker, has the game root clean
	/// treasures, restores the selected set from the saved current set, and resets score, money,
	/// grid, manager and background.
	/// </summary>
	public virtual void SceneUnloading() {
		Singleton<SoundManager>.Instance.StopSoundLoop();
		TutorialManager.PostBattleTutorial(Stage.current.id);
		Singleton<TimeManager>.Instance.ResetSlow();
		N_Present.overlimitConvertedLength = 0; N_Present.overData = null;
		Application.targetFrameRate = (int)Utils.MENU_FPS;
		Colorizer.boss = false;
		hud.summonButton.parent.BroadcastMessage("AllReset");
		Transform parent = Singleton<HudManager>.Instance.topGauge.FindChild("Drops");
		if (parent != null) {
			// Unlike SceneLoading, every child is reset here, and children without a UILabel are
			// skipped.
			for (int i = 0; i < parent.childCount; i++) {
				if (((UILabel)parent.GetChild(i).GetComponent("UILabel")) != null) ((UILabel)parent.GetChild(i).GetComponent("UILabel")).text = "0";
			}
		}
		Camera.main.SendMessage("ResetFocus");
		if (hud.msgBox != null) Object.Destroy(hud.msgBox.gameObject);
		if (hud.targetDisplay != null) Object.Destroy(hud.targetDisplay.gameObject);
		manager.gameRoot.BroadcastMessage("CleanTreasure", SendMessageOptions.DontRequireReceiver);
		EnemyController.lockExperience = false;
		hud.selectedSet = Singleton<NetManager>.Instance.db.status().current_set;
		Parameters.ResetScore();
		Parameters.ResetMoney();
		hud.grid.Reset();
		manager.Reset();
		manager.DeleteBackground();
		manager.started = false;
		hud.timeFlag = false;
	}

	/// <summary>
	/// Story load: the script asset names the text table and the background, StoryManager reads the
	/// whole script, and the skip button's handle is kept under "story" so StoryUnloading can clear
	/// it.
	/// </summary>
	public virtual System.Collections.IEnumerator StoryLoading() {
		yield return StartCoroutine(Singleton<PrefabPool>.Instance.Load(POOLS.STORY));
		yield return StartCoroutine(Singleton<SoundManager>.Instance.Load(POOLS.STORY));
		hud.HideSplash();
		hud.hudParent.gameObject.SetActive(false);
		hud.storyParent.gameObject.SetActive(true);
		yield return StartCoroutine(loader.RetrieveData(StoryManager.storyName + "_script"));
		TextAsset ta = loader.LoadData(StoryManager.storyName + "_script") as TextAsset;
		// The script starts with two strings; the second is read one byte past the end of the
		// first, so a 7-character text file name puts the background name at offset 8.
		string textfile = Utils.ReadString(ta.bytes, 0);
		string background = Utils.ReadString(ta.bytes, textfile.Length + 1);
		StoryManager.Init();
		yield return StartCoroutine(StoryManager.instance.Load(ta.bytes));
		yield return StartCoroutine(loader.RetrieveData(textfile));
		ta = loader.LoadData(textfile) as TextAsset;
		Text.Load(ta.bytes);
		// If no stage headers exist yet, quest_1_1_1 is read so Stage.Init has run before the
		// story plays.
		if (Stage.headers == null) {
			yield return StartCoroutine(loader.RetrieveData("quest_1_1_1"));
			ta = loader.LoadData("quest_1_1_1") as TextAsset;
			Stage.Init(ta.bytes);
		}
		// An empty background name keeps the current background; a named one replaces it.
		if (background != string.Empty) {
			if (manager.bg != null) manager.DeleteBackground();
			yield return StartCoroutine(loader.RetrieveData(background));
			manager.CreateBackground(background);
		}
		Singleton<PrefabPool>.Instance.KeepHandle(Singleton<PrefabPool>.Instance.AddTo("SkipButton",
			hud.storyParent), "story");
		loader.ClosePackage();
		manager.SetState(GAME_STATE.IDLE);
		hud.SetState(HUD_STATE.STORY);
		hud.openFactor = 1;
		manager.started = true;
		StoryManager.Play();
	}

	/// <summary>
	/// The background is deleted only when StoryMenu.isPlayStory is set; otherwise it is left in
	/// place for the next screen.
	/// </summary>
	public virtual void StoryUnloading() {
		Debug.Log("STORY UNLOADING");
		StoryManager.Unload();
		Singleton<PrefabPool>.Instance.ClearHandles("story");
		if (StoryMenu.isPlayStory) manager.DeleteBackground();
		hud.storyParent.gameObject.SetActive(false);
		hud.openFactor = 0;
		manager.started = false;
	}

	/// <summary>
	/// Gacha load: the background is destroyed, the drawn unit is loaded and hidden, and
	/// GachaManager receives LoadingOver through UnitLoading before its Load and Next run.
	/// </summary>
	public virtual System.Collections.IEnumerator GachaLoading() {
		yield return StartCoroutine(Singleton<PrefabPool>.Instance.Load(POOLS.GACHA));
		yield return StartCoroutine(Singleton<SoundManager>.Instance.Load(POOLS.GACHA));
		if (manager.bg != null) Destroy(manager.bg.gameObject);
		// With debugGacha at -1, the unit comes from the server reply: its second field is
		// converted to an int and used as an index into db.units(). Any other value is taken as a
		// unit_id with no prefab name, so the name is built from the id.
		if (Singleton<Manager>.Instance.debugGacha == -1) {
			int unit_id = System.Convert.ToInt32(Singleton<NetManager>.Instance.output[1]);
			yield return StartCoroutine(UnitLoading(unit_id, Singleton<GachaManager>.Instance));
		}
		else yield return StartCoroutine(UnitLoading(Singleton<Manager>.Instance.debugGacha, string.Empty, Singleton<GachaManager>.Instance));
		hud.unitVisual.gameObject.SetActive(false);
		Singleton<GachaManager>.Instance.Load();
		hud.gachaParent.gameObject.SetActive(true);
		StartCoroutine(Singleton<GachaManager>.Instance.Next());
		hud.SetState(HUD_STATE.GACHA);
		manager.SetState(GAME_STATE.GACHA);
		Singleton<SoundManager>.Instance.PlayBGM("gacha");
	}

	public virtual void GachaUnloading() {
		hud.gachaParent.gameObject.SetActive(false);
		Singleton<GachaManager>.Instance.Clear();
	}

	/// <summary>
	/// Prologue load: like the gacha load it destroys the background and uses the GACHA states,
	/// with the skip button's handle kept under "prologue" for PrologueUnloading.
	/// </summary>
	public virtual System.Collections.IEnumerator PrologueLoading() {
		yield return StartCoroutine(Singleton<PrefabPool>.Instance.Load(POOLS.PROLOGUE));
		yield return StartCoroutine(Singleton<SoundManager>.Instance.Load(POOLS.PROLOGUE));
		if (manager.bg != null) Destroy(manager.bg.gameObject);
		Singleton<PrologueManager>.Instance.Load();
		Singleton<PrefabPool>.Instance.KeepHandle(Singleton<PrefabPool>.Instance.AddTo("SkipButton",
			hud.storyParent), "prologue");
		StartCoroutine(Singleton<PrologueManager>.Instance.Next());
		hud.SetState(HUD_STATE.GACHA);
		manager.SetState(GAME_STATE.GACHA);
	}

	/// <summary>
	/// Clears the handles and the prologue manager before yielding once, so all teardown happens in
	/// the first step.
	/// </summary>
	public virtual System.Collections.IEnumerator PrologueUnloading() {
		Singleton<PrefabPool>.Instance.ClearHandles("prologue");
		Singleton<PrologueManager>.Instance.Clear();
		yield return null;
	}

	/// <summary>
	/// Started without being waited on, so SceneLoading finishes and the current stage's tutorial
	/// runs one second later.
	/// </summary>
	public virtual System.Collections.IEnumerator PreBattleTutorial() {
		yield return new WaitForSeconds(1);
		TutorialManager.PreBattleTutorial(Stage.current.id);
	}

	/// <summary>
	/// Assignable in the inspector, but Init overwrites it with the component on this object.
	/// </summary>
	public DataLoader loader;
	private HudManager hud;
	private Manager manager;
	/// <summary>
	/// The type of the screen built last; NONE until the first Load.
	/// </summary>
	private LOADING_TYPE toUnload = LOADING_TYPE.NONE;
	public bool keepPreloadedData;
	public UIAtlas atlas;
	/// <summary>
	/// Names the asset whose UIAtlas replaces the atlas field's, both at global load and after a
	/// data update.
	/// </summary>
	public string switchTo = "Thumbnails";
	public Transform hotSpot;
	public bool useSDK = true;
	/// <summary>
	/// True only while CharaSetLoading runs.
	/// </summary>
	public bool busy;
}
