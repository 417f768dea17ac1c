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
		SM_randomRotation turn = Add<SM_randomRotation>(Make("Turn", null));
		turn.rotationMaxY = 0f;
		turn.rotationMaxZ = 90f;

		// A cloud drifts right at its speed and wraps back to the left edge past x = 350.
		CloudScroller cloud = Add<CloudScroller>(Make("Cloud", null, typeof(UISprite)));
		cloud.speeds = new float[] { 30f };
		cloud.variationCnt = new int[] { 1 };
		cloud.useRandomSpeed = false;
		cloud.transform.localPosition = new Vector3(100f, 0f, 0f);

		// The parallax root scrolls at its speed; a layer follows at its factor from its anchor.
		Parallax parallax = Add<Parallax>(Make("Parallax", null));
		Transform layer = Make("Layer", parallax.transform).transform;
		layer.localPosition = new Vector3(10f, 5f, 0f);
		parallax.layers = new Transform[] { layer };
		parallax.factors = new float[] { 0.5f };
		parallax.verticalFactors = new float[] { 1f };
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
		Assert.InRange(grow.transform.localScale.x, 1f, 2f);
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
}
