using System;
using UnityEngine;
using Xunit;

// The small scripts the engine drives each frame, on objects built as their prefabs hold them,
// one test a kind of change.
public class EffectsTests
{
	// An object under parent with these components.
	static GameObject Make(string name, Transform parent, params Type[] types)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		foreach (Type t in types) go.AddComponent(t);
		return go;
	}

	static T Add<T>(GameObject go) where T : Component { return (T)go.AddComponent(typeof(T)); }

	// The scene's managers as the scripts read them, not started: a camera, the clock, Manager
	// and HudManager.
	static Manager Scene()
	{
		EngineLoop.Reset();
		// No box, story or moving parallax left by a test played before, as a fresh start has.
		MsgBox.activated = false;
		StoryManager.activated = false;
		Parallax.moving = false;
		Make("Main Camera", null, typeof(Camera));
		Make("TimeManager", null, typeof(TimeManager));
		Manager manager = Add<Manager>(Make("Manager", null));
		manager.enabled = false;
		Add<HudManager>(Make("HudManager", null)).enabled = false;
		return manager;
	}

	[Fact]
	public void MovementAndRotationFollowTheirTimersTargetsAndFactors()
	{
		Manager manager = Scene();
		SM_rotateThis spin = Add<SM_rotateThis>(Make("Spin", null));
		spin.rotationSpeedX = 0f;
		spin.rotationSpeedZ = 90f;
		SM_randomScale grow = Add<SM_randomScale>(Make("Grow", null));
		grow.minScale = 3f;
		grow.maxScale = 4f;
		SM_randomRotation turn = Add<SM_randomRotation>(Make("Turn", null));
		turn.rotationMaxY = 0f;
		turn.rotationMaxZ = 90f;

		// A cloud drifts right at its speed and wraps back to the left edge past x = 350.
		CloudScroller cloud = Add<CloudScroller>(Make("Cloud", null, typeof(UISprite)));
		cloud.speeds = new[] { 30f };
		cloud.variationCnt = new[] { 1 };
		cloud.useRandomSpeed = false;
		cloud.transform.localPosition = new Vector3(100f, 0f, 0f);

		// The parallax root scrolls at its speed; a layer follows at its factor from its anchor.
		Parallax parallax = Add<Parallax>(Make("Parallax", null));
		Transform layer = Make("Layer", parallax.transform).transform;
		layer.localPosition = new Vector3(10f, 5f, 0f);
		parallax.layers = new[] { layer };
		parallax.factors = new[] { 0.5f };
		parallax.verticalFactors = new[] { 1f };
		parallax.defaultSpeed = -30f;

		// The shadow that the background registers follows its owner, offset.
		Add<ShadowSource>(Make("ShadowSource", null, typeof(UISprite))).InitShadowSource();
		GameObject owner = Make("Owner", null);
		Shadow shadow = Add<Shadow>(owner);
		shadow.offset = new Vector2(0f, -20f);

		// A HUD element follows its target in HUD space and goes with it.
		GameObject target = Make("Target", null);
		target.transform.position = new Vector3(400f, 500f, 0f);
		HudFollower follower = Add<HudFollower>(Make("Follower", null));
		follower.Init(target.transform);

		// An element slides between its closed and opened places by the HUD's open factor.
		Singleton<HudManager>.Instance.openFactor = 0.5f;
		OpenClose panel = Add<OpenClose>(Make("Panel", null));
		panel.closedPosition = new Vector2(0f, -100f);
		panel.openedPosition = new Vector2(0f, 100f);
		panel.splashPosition = new Vector2(50f, 50f);

		// The camera pans part way to the last enemy hit and zooms in, then back by itself.
		Camera camera = Camera.main;
		camera.orthographicSize = 5f;
		CameraFocus focus = Add<CameraFocus>(camera.gameObject);
		GameObject enemy = Make("Enemy", null);
		enemy.transform.position = new Vector3(10f, 0f, 0f);
		focus.LastAttack(enemy.transform);

		// A tail turns to trail behind its moving head.
		GameObject head = Make("Head", null);
		TailOrient tail = Add<TailOrient>(Make("Tail", null));
		tail.target = head.transform;

		// An orb pops from its start to its end.
		Pop pop = Add<Pop>(Make("Orb", null));
		pop.duration = 2f;
		pop.Init(new Vector2(0f, 0f), new Vector2(100f, 50f));

		// A gacha bone leans with the rope's turn.
		Add<GachaManager>(Make("GachaManager", null)).enabled = false;
		Singleton<GachaManager>.Instance.rotate = 20f;
		SkeletonLink bone = Add<SkeletonLink>(Make("Bone", null));
		bone.rotationInfluence = 0.5f;

		kh shake = Add<kh>(Make("Shake", null));
		shake.transform.position = new Vector3(1f, 2f, 0f);
		shake.Shake(10f, 0.5f, true);

		EngineLoop.Run(6);
		Assert.Equal(2.25f, camera.transform.position.x, 0.01f);
		Assert.Equal(5f / 1.025f, camera.orthographicSize, 0.01f);
		// The clock's first frame has no delta: five frames of two seconds' flight.
		Assert.Equal(new Vector3(25f / 3f, 25f / 6f, 0f), pop.transform.localPosition);
		Assert.NotEqual(2f, shake.transform.position.y, 0.01f);
		head.transform.position = new Vector3(3f, 4f, 0f);
		owner.transform.position = new Vector3(30f, 40f, 0f);
		target.transform.position = new Vector3(420f, 500f, 0f);
		EngineLoop.Run(24);

		Assert.Equal(0f, camera.transform.position.x, 0.01f);
		Assert.Equal(5f, camera.orthographicSize, 0.01f);
		// Turned about z only, toward the head that moved on to (3, 4).
		Assert.Equal(53.13f, tail.transform.eulerAngles.z, 0.01f);
		Assert.Equal(10f, bone.transform.eulerAngles.x, 0.01f);
		Assert.Equal(90f, spin.transform.eulerAngles.z, 0.5f);
		Assert.InRange(grow.transform.localScale.x, 3f, 4f);
		Assert.Equal(grow.transform.localScale.x, grow.transform.localScale.z);
		Assert.NotEqual(0f, turn.transform.eulerAngles.z);
		Assert.Equal(130f, cloud.transform.localPosition.x, 0.1f);
		Assert.Equal("gv-kumo1-1", cloud.GetComponent<UISprite>().spriteName);
		Assert.Equal(-30f, parallax.transform.localPosition.x, 0.1f);
		Assert.Equal(new Vector3(-5f, 5f, 0f), layer.localPosition);
		Transform clone = GameObject.Find("ShadowSource(Clone)").transform;
		Assert.Equal(new Vector3(30f, 20f, 0f), clone.position);
		Assert.Equal(new Vector3(100f, 20f, 0f), follower.transform.localPosition);
		Assert.Equal(new Vector3(0f, 0f, 0f), panel.transform.localPosition);
		Assert.Equal(new Vector3(1f, 2f, 0f), shake.transform.position);

		cloud.transform.localPosition = new Vector3(349f, 0f, 0f);
		Singleton<HudManager>.Instance.openFactor = -1f;
		UnityEngine.Object.Destroy(target);
		EngineLoop.Run(2);
		Assert.Equal(-351f, cloud.transform.localPosition.x, 0.1f);
		Assert.Equal(new Vector3(50f, 50f, 0f), panel.transform.localPosition);
		Assert.False(follower);
	}

	[Fact]
	public void FadesAndColoursReachTheirAlphaAndColourOverTheirTime()
	{
		Manager manager = Scene();
		manager.started = true;
		Singleton<HudManager>.Instance.openFactor = 0f;

		// A fade out takes the sprites under it from shown to hidden.
		GameObject fader = Make("Fader", null);
		UISprite faded = Add<UISprite>(Make("Sprite", fader.transform));
		Add<Fade>(fader).FadeOut(1f, -1);

		// Once the battle has started, the foreground fades to its alpha.
		UISprite foreground = Add<UISprite>(Make("Foreground", null));
		Add<ForegroundFader>(foreground.gameObject);

		// A panel with more children than its minimum fades in.
		UIPanel panel = Add<UIPanel>(Make("Modal", null));
		Add<AutoFade>(panel.gameObject);
		for (int i = 0; i < 3; i++) Make("Window" + i, panel.transform);

		// A boss-wave sign fades in while a boss wave runs.
		UISprite sign = Add<UISprite>(Make("BossSign", null));
		Hider hider = Add<Hider>(sign.gameObject);
		hider.condition = HIDE_CONDITION.BOSS_WAVE;
		hider.fadeIn = 0.5f;
		Colorizer.boss = true;

		Blink blink = Add<Blink>(Make("Blink", null, typeof(Renderer)));
		blink.color1 = Color.black;
		blink.color2 = Color.white;
		blink.durationOn = blink.durationOff = 0.5f;
		blink.StartBlink();

		// A flash rises to full over half its time, and fades out once released.
		kc flash = Add<kc>(Make("Flash", null, typeof(UISprite)));
		flash.Init();
		flash.Flash(1f, FLASH_TYPE.DAMAGE, 0);

		// The sky turns from day to evening: its sprite, its gradient and the clouds beside it.
		GameObject background = Make("Background", null);
		GameObject sky = Make("Sky", background.transform, typeof(UISprite), typeof(MeshFilter), typeof(Renderer));
		GradientQuad gradient = Add<GradientQuad>(sky);
		gradient.ratioStart = 1f;
		BackgroundController controller = Add<BackgroundController>(sky);
		controller.backgroundColorDay = Color.white;
		controller.backgroundColorEvening = Color.red;
		controller.cloudColorEvening = Color.grey;
		UISprite cloud = Add<UISprite>(Make("Cloud", Make("CloudParent", background.transform).transform));

		// Effects hide while a window is open.
		EffectDisplay display = Add<EffectDisplay>(Make("Effects", null));
		GameObject effect = Make("Effect", display.transform);

		// A window's filter shows and blocks touches while the window holds a child.
		GameObject window = Make("Window", null);
		AutoFilter filter = Add<AutoFilter>(Make("Filter", window.transform, typeof(UISprite), typeof(Collider)));
		filter.GetComponent<UISprite>().enabled = false;
		filter.collider.enabled = false;

		// A paralysis bolt lands turned and placed at random and brightens on its curve.
		ParalysisLightning bolt = Add<ParalysisLightning>(Make("Bolt", null));
		bolt.sprite = Add<UISprite>(bolt.gameObject);
		bolt.opacityCurve = new AnimationCurve();
		EngineLoop.Run(1);
		float boltAlpha = bolt.sprite.alpha;

		EngineLoop.Run(9);
		Assert.InRange(bolt.sprite.alpha, boltAlpha + 0.2f, 1f);
		Assert.NotEqual(0f, bolt.transform.eulerAngles.z);
		Assert.InRange(bolt.transform.localPosition.magnitude, 0.01f, 40f);
		controller.DayToEvening(1f);
		Assert.Equal(0.4f, blink.renderer.material.color.r, 0.01f);
		Assert.Equal(0.6f, flash.GetComponent<UISprite>().alpha, 0.01f);
		flash.Release();
		ModalManager.activated = true;
		Make("Content", window.transform);
		EngineLoop.Run(1);
		Assert.False(effect.activeSelf);
		Assert.True(filter.GetComponent<UISprite>().enabled && filter.collider.enabled);
		ModalManager.activated = false;
		EngineLoop.Run(30);

		Assert.Equal(0f, faded.alpha, 0.01f);
		Assert.Equal(0.2f, foreground.alpha, 0.01f);
		Assert.Equal(1f, panel.alpha);
		Assert.Equal(1f, sign.alpha);
		// Down to black, up to white, and down again.
		Assert.Equal(1f / 3f, blink.renderer.material.color.r, 0.01f);
		Assert.False(flash);
		Assert.Equal(Color.red, sky.GetComponent<UISprite>().color);
		Assert.Equal(Color.red, sky.GetComponent<MeshFilter>().mesh.colors[0]);
		Assert.Equal(Color.grey, cloud.color);
		// Turning back two degrees a second, for 41 frames.
		Assert.Equal(360f - 41f * 2f / 30f, sky.transform.eulerAngles.z, 0.01f);
		Assert.True(effect.activeSelf);
		Colorizer.boss = false;
		EngineLoop.Run(1);
		Assert.Equal(0f, sign.alpha);
	}

	[Fact]
	public void SpriteFramesOrdersFillsAndLabelsFollowTheirSource()
	{
		Manager manager = Scene();
		SpriteSheetAnim sheet = Add<SpriteSheetAnim>(Make("Sheet", null, typeof(UISprite)));
		sheet.root = "fx-";
		sheet.sequence = new[] { 1, 2, 3 };
		sheet.frameTime = 0.05f;

		// A status icon shows the effect last added, then turns through them every two seconds.
		GameObject iconObject = Make("EffectIcon", null, typeof(TweenScale));
		EffectIcon icon = Add<EffectIcon>(iconObject);
		icon.bg = Add<UISprite>(Make("Bg", iconObject.transform));
		icon.icon = Add<UISprite>(Make("Icon", iconObject.transform));
		icon.label = Add<UISprite>(Make("Label", iconObject.transform));
		icon.code = new[] { "atk", "def" };
		icon.energyParticles = new[] { -1, -1 };
		icon.playerLimit = 1;
		icon.AddEffect(0, 3);
		icon.AddEffect(1, 3);
		Assert.Equal("p-effect-def-icon", icon.icon.spriteName);

		// Each 2D enemy draws its sprites in a band of its own, and its animation's events bring
		// a part to the front.
		EnemyAnim2D.ResetDepth();
		SpriteRenderer[] parts = new SpriteRenderer[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject enemy = Make("Enemy" + i, null, typeof(Animator), typeof(EnemyAnim2D), typeof(AnimationUtils));
			LayerSwitcher layer = Add<LayerSwitcher>(Make("Arm", enemy.transform));
			parts[i] = layer.sprite = Add<SpriteRenderer>(layer.gameObject);
			parts[i].sortingOrder = 5;
			layer.frontLayer = 20;
		}

		// A tween enemy orders its sprites, and on death shakes and fades out.
		EnemyAnimTween.ResetDepth();
		GameObject tweened = Make("TweenEnemy", null, typeof(kh));
		EnemyAnimTween anim = Add<EnemyAnimTween>(tweened);
		GameObject body = Make("Animation", tweened.transform, typeof(Fade));
		anim.spriteOrder = new[] { Add<UISprite>(Make("Body", body.transform)), Add<UISprite>(Make("Head", body.transform)) };
		anim.Init();
		anim.PlayAnim(4);

		// A particle group sorts its particles into its layer and goes after its time.
		ParticleGroup particles = Add<ParticleGroup>(Make("Particles", null));
		particles.sortingLayer = "FX";
		GameObject spark = Make("Spark", particles.transform, typeof(ParticleSystem), typeof(Renderer));
		particles.SetDuration(0.5f);
		Killer killer = Add<Killer>(Make("Hit", null));
		killer.time = 0.5f;
		killer.deactivateOnly = true;

		// Gauges and labels read the enemy, the spirit and the download.
		EnemyController enemyController = Add<EnemyController>(Make("Boss", null));
		enemyController.enabled = false;
		enemyController.hpDisplay = 0.25f;
		enemyController.atkCount = 3;
		EnemyBarUpdater hp = Add<EnemyBarUpdater>(Make("Hp", null, typeof(UIFilledSprite)));
		hp.Init(enemyController.transform);
		EnemyBarUpdater counter = Add<EnemyBarUpdater>(Make("Counter", null, typeof(UILabel)));
		counter.type = ENEMY_GAUGE_TYPE.COUNTER;
		counter.Init(enemyController.transform);
		manager.spirit = Add<SpiritController>(Make("Spirit", null));
		manager.spirit.enabled = false;
		manager.spirit.summonDisplay = 0.5f;
		Add<SummonBarUpdater>(Make("Summon", null, typeof(UIFilledSprite)));
		GameObject loading = Make("Loading", null, typeof(DataLoader), typeof(LoadingManager));
		loading.GetComponent<DataLoader>().enabled = loading.GetComponent<LoadingManager>().enabled = false;
		loading.GetComponent<DataLoader>().downloadingProgress = 0.42f;
		loading.GetComponent<LoadingManager>().Init();
		Add<ProgressUpdater>(Make("Progress", null, typeof(UILabel)));

		EngineLoop.Run(4);
		Assert.Equal("fx-3", sheet.GetComponent<UISprite>().spriteName);
		Assert.Equal(new[] { 5, 55 }, Array.ConvertAll(parts, p => p.sortingOrder));
		Assert.Equal("ENEMY", parts[1].sortingLayerName);
		parts[1].transform.parent.SendMessage("LayerFront", 1);
		Assert.Equal(70, parts[1].sortingOrder);
		Assert.Equal(new[] { 100, 101 }, Array.ConvertAll(anim.spriteOrder, s => s.depth));
		Assert.NotEqual(0f, tweened.transform.position.y);
		Assert.InRange(anim.spriteOrder[1].alpha, 0.5f, 0.99f);
		Assert.Equal("FX", spark.renderer.sortingLayerName);
		Assert.Equal(0.25f, hp.GetComponent<UIFilledSprite>().fillAmount);
		Assert.Equal("3", counter.GetComponent<UILabel>().text);
		Assert.Equal(0.5f, GameObject.Find("Summon").GetComponent<UIFilledSprite>().fillAmount);
		Assert.Equal("42%", GameObject.Find("Progress").GetComponent<UILabel>().text);
		EngineLoop.Run(63);
		Assert.Equal("fx-1", sheet.GetComponent<UISprite>().spriteName);
		Assert.Equal("effect-atk-icon", icon.icon.spriteName);
		Assert.Equal(0f, anim.spriteOrder[1].alpha, 0.01f);
		Assert.Equal(0f, tweened.transform.position.y);
		Assert.False(particles);
		Assert.False(killer.gameObject.activeSelf);
	}

	[Fact]
	public void LayoutHelpersPlaceAndSizeElementsFromTheScreenAndTheirContent()
	{
		Scene();
		// A frame fits its content's height with a margin above and below.
		Resizer resizer = Add<Resizer>(Make("Frame", null));
		resizer.content = Make("Content", null).transform;
		Make("Text", resizer.content, typeof(UISprite)).transform.localScale = new Vector3(100f, 50f, 1f);
		resizer.rescaleList = new[] { Make("Back", null).transform };
		resizer.repositionList = new[] { Make("Bottom", null).transform };
		resizer.margin = 10f;

		// A box stretches to its label's printed width.
		ResizableTextBox box = Add<ResizableTextBox>(Make("Box", null));
		box.label = Add<UILabel>(Make("Label", box.transform));
		box.label.font = Add<UIFont>(Make("Font", null));
		box.label.text = "Hello";
		box.label.transform.localScale = new Vector3(20f, 20f, 1f);
		box.margin = 10f;
		box.boxLeft = new[] { Make("Left", box.transform).transform };
		box.boxCenter = new[] { Make("Center", box.transform).transform };
		box.boxRight = new[] { Make("Right", box.transform).transform };
		box.resizeAtStart = true;

		// An anchor takes its place and width from the screen, in the part its controller gives.
		GameObject half = Make("Half", null);
		half.SetActive(false);
		ScreenAnchor anchor = Add<ScreenAnchor>(Make("Bar", half.transform));
		anchor.anchor = new Vector3(0.5f, 0.25f, -1f);
		anchor.handleParent = false;
		anchor.strechX = true;
		Add<ScreenAnchorController>(half).screenSize = new Vector2(0.5f, 1f);
		half.SetActive(true);

		// A camera too wide for its aspect is narrowed to a centred band.
		Camera wide = Add<Camera>(Make("WideCamera", null));
		Add<AspectRatioLimiter>(wide.gameObject).targetAspectRatio = 2f;

		// A popup past the right edge of the screen is brought back inside it.
		ViewportLimiter popup = Add<ViewportLimiter>(Make("Popup", null));
		Make("Sprite", popup.transform, typeof(UISprite)).transform.localScale = new Vector3(100f, 100f, 1f);
		popup.transform.localPosition = new Vector3(300f, 0f, 0f);

		// A window frame takes the height of its size.
		Window1 window = Add<Window1>(Make("Window", null));
		window.heightAdjust = new[] { Make("Frame", window.transform).transform };
		window.yPosAdjust = new[] { Make("Title", window.transform).transform };
		window.resize("m");

		// A background layer fills the screen with copies of its piece, and brings back to the
		// left edge a copy that scrolls past the right one.
		GameObject piece = Make("Hill", null);
		piece.transform.localScale = new Vector3(0.3f, 0.1f, 1f);
		Add<UISprite>(piece).pivot = UIWidget.Pivot.BottomLeft;
		Replicator hills = Add<Replicator>(Make("Hills", null));
		hills.source = new[] { piece.transform };
		hills.randomMargin = false;
		hills.cloudControlled = true;

		// A list fills from its template, one row an entry, in order.
		UITable table = Add<UITable>(Make("Table", null));
		GameObject row = Make("List", table.transform, typeof(UILabel), typeof(Row));
		row.SetActive(false);
		YuGUIExpander lists = Add<YuGUIExpander>(table.gameObject);
		lists.RefillWithData(table, new short[] { 7, 9, 8 });
		lists.RefillWithData(table, new short[] { 5, 6 });

		EngineLoop.Run(2);
		Assert.Equal(70f, resizer.rescaleList[0].localScale.y);
		Assert.Equal(-70f, resizer.repositionList[0].localPosition.y);
		Assert.Equal(30f, resizer.transform.localPosition.y);
		Assert.Equal(-45f, box.boxLeft[0].localPosition.x);
		Assert.Equal(92f, box.boxCenter[0].localScale.x);
		Assert.Equal(45f, box.boxRight[0].localPosition.x);
		Assert.Equal(new Vector3(160f, 240f, -1f), anchor.transform.localPosition);
		Assert.Equal(320f, anchor.transform.localScale.x);
		Assert.Equal(0.125f, wide.rect.x);
		Assert.Equal(0.75f, wide.rect.width);
		Assert.Equal(218f, popup.transform.localPosition.x);
		Assert.Equal(415f, window.heightAdjust[0].localScale.y);
		Assert.Equal(-400f, window.yPosAdjust[0].localPosition.y);
		Assert.Equal(new[] { 0f, 0.3f, 0.6f, 0.9f }, Xs(hills.transform));
		Assert.Equal(new[] { "000List \"#5\"", "001List \"#6\"" }, Array.ConvertAll(Rows(table), t => t.name + " \"" + t.GetComponent<UILabel>().text + "\""));
		Assert.Equal(-1f, Rows(table)[1].localPosition.y);

		hills.transform.localPosition = new Vector3(0.2f, 0f, 0f);
		EngineLoop.Run(1);
		Assert.Equal(new[] { 0f, 0.2f, 0.5f, 0.8f }, Xs(hills.transform));
	}

	// The world x of each child, in order.
	static float[] Xs(Transform parent)
	{
		float[] xs = new float[parent.childCount];
		for (int i = 0; i < xs.Length; i++) xs[i] = (float)Math.Round(parent.GetChild(i).position.x, 3);
		Array.Sort(xs);
		return xs;
	}

	static Transform[] Rows(UITable table) { return table.children.FindAll(t => t.gameObject.activeSelf).ToArray(); }

	// A list row as a menu's list item fills it.
	class Row : MonoBehaviour
	{
		public void FillData(short id) { GetComponent<UILabel>().text = "#" + id; }
	}
}
