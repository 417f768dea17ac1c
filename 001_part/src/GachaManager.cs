/*
 * Runs a 3D gacha draw. Load builds the scene and hides the unit's sprites. Next is a coroutine
 * that runs one phase per call: the camera intro, then coins that unlock the rope, then the
 * reveal. Update turns the player's drags into rope rotation and starts Next again once enough
 * shaking has built up; it also spins the camera, fades the unit in and ends the draw with a white
 * flash. Skip jumps from the intro to phase 1, and Clear destroys the scene and UI and resets the
 * state.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class GachaManager : Singleton<GachaManager>
{
	public Transform scene;
	public Camera cam;
	public int phase;
	private Transform rope;
	private bool locked = true;
	private bool pressed;
	private Vector3 target;
	private float rotateY, rotateX;

	public Texture woodTexture;
	public Texture jinjaTexture;
	public Texture roofTexture;

	public float rotate;
	public float prev;
	public float accu;
	/// <summary>
	/// Rope rotation for a drag at the right edge of the screen; a drag at the left edge gives
	/// +150.
	/// </summary>
	private float maxRotation = -150;
	/// <summary>
	/// Total rotation change that the drags must add up to before the rope advances the sequence.
	/// </summary>
	private float maxShake = 500;
	/// <summary>
	/// Progress of the rope's return, running up from 0; dragging resets it to 0 so the return
	/// starts over.
	/// </summary>
	private float backRatio;

	private Transform ui, sk;
	[NonSerialized]
	public static bool activated;
	private Transform white;
	private bool endLock = true;
	private int coinCount = 5;
	private bool lock_sound = false;

	private Transform effect, effect2;
	private Component[] sprites;
	/// <summary>
	/// After the reveal, alpha counts down from alphaDuration, and the sprites' opacity is 1 -
	/// alpha/alphaDuration.
	/// </summary>
	private float alpha = 0, alphaDuration = 1.0f;
	private bool skip;

	public virtual void Start()
	{
		cam = (Camera)Singleton<HudManager>.Instance.gachaParent.FindChild("3DCamera").GetComponent("Camera");
	}

	public virtual void Update()
    {
		if(pressed) rope.renderer.material.color = Color.white;

		//カメラの振動を表現。
		Vector3 v;
		int i;
		Component[] c;
		int l;

		// rotateY and rotateX are degrees per second; Next sets them to drift the camera during
		// the intro.
		float angle = cam.transform.localRotation.eulerAngles.y + Time.deltaTime * rotateY;
		var q = cam.transform.localRotation;
		var angles = q.eulerAngles;
		angles.y = angle;
		q.eulerAngles = angles;
		cam.transform.localRotation = q;
			
		angle = cam.transform.localRotation.eulerAngles.x + Time.deltaTime * rotateX;
		q = cam.transform.localRotation;
		angles = q.eulerAngles;
		angles.x = angle;
		q.eulerAngles = angles;
		cam.transform.localRotation = q;

		if(!locked)
			if(Singleton<Manager>.Instance.inputState != INPUT_STATE.DEFAULT)
			{
				if(!lock_sound)
				{
					Singleton<SoundManager>.Instance.PlaySound(SE.SYSTEM_GACHA_RETRIEVE_SPIN);
					lock_sound = true;
				}
				backRatio = 0;
				v = cam.ScreenToViewportPoint(new Vector3(Singleton<Manager>.Instance.drag.x, Singleton<Manager>.Instance.drag.y, 0));
				// A drag at viewport x 0.75 gives (0.75-0.5)*2 = 0.5, so rotate = -75; the screen
				// centre gives 0.
				rotate = (maxRotation * ((v.x - 0.5f)*2));
				// This sums changes from frame to frame, so swinging back and forth counts; going
				// from -75 to 75 adds 150, and once the sum passes 500 the next phase starts.
				accu += Mathf.Abs(rotate - prev);
				prev = rotate;

				if(accu > maxShake)
				{
					// locked is set straight after, so a single shake starts only one coroutine.
					if(!locked) StartCoroutine_Auto (Next());
					locked = true;
				}
			}
			else RopeBack();
		else RopeBack();


		if(white != null)
		{
			// Spins the White object found in phase 2 at 100 degrees per second.
			float angle_Roulette = white.localRotation.eulerAngles.z + 100 * Time.deltaTime;
			var q_Roulette = white.localRotation;
			var angle_Roulette_s = q_Roulette.eulerAngles;
			angle_Roulette_s.z = angle_Roulette;
			q_Roulette.eulerAngles = angle_Roulette_s;
			white.localRotation = q_Roulette;
		}

		// Fires only after the reveal has cleared endLock, the fade has finished and new input
		// arrives; setting endLock again makes it fire once.
		if(!endLock && alpha <= 0 && activated && (Singleton<Manager>.Instance.inputState != INPUT_STATE.DEFAULT))
		{
			if(Singleton<HudManager>.Instance.unitVisual != null)
				GameObject.Destroy(Singleton<HudManager>.Instance.unitVisual.gameObject);
			Singleton<SoundManager>.Instance.StopBGM();
			Singleton<SoundManager>.Instance.StopSoundLoop();
			Singleton<HudManager>.Instance.Flash(2, Utils.FLASH_LAYER_FRONT, Color.white, FLASH_TYPE.STAY | FLASH_TYPE.END_FADE);
			activated = false;
			endLock = true;
		}

		if(alpha > 0)
		{
			alpha -= TimeManager.deltaTime;
			for(i = 0, c = sprites, l = c.Length; i < l; i++)
			{
				// With alphaDuration 1 and alpha 0.25, the opacity is 0.75.
				float temp = 1 - alpha/alphaDuration;
				var color = ((SpriteRenderer)c[i]).color;
				color.a = temp;
				((SpriteRenderer)c[i]).color = color;
			}
			if(alpha <= 0) alpha = 0;
		}
	}

	public virtual void RopeBack()
	{
		if(backRatio < 1)
		{
			backRatio += Time.deltaTime;
			// Starts from the last dragged value prev and changes by -prev over a duration of 1,
			// so the rope eases back toward 0 as backRatio reaches 1.
			rotate = CUtils.BounceOut(backRatio, prev, -prev, 1);
		}
	}

	public virtual void Load()
	{
		phase = 0;
		endLock = true;
		lock_sound = false;
		scene = Singleton<PrefabPool>.Instance.Instantiate("3DScene");
		scene.parent = Singleton<HudManager>.Instance.gachaParent;
		rope = scene.FindChild("rope").FindChild("Rope");
		effect = scene.FindChild("CycloneLight");
		effect.gameObject.SetActive(false);
		effect2 = scene.FindChild("CycloneLight2");
		effect2.gameObject.SetActive(false);

		//出現させないための措置。gameObjectだとdestroyだとUpdateが回っちゃうので、直にSetActiveを使う。
		Singleton<HudManager>.Instance.unitVisual.gameObject.SetActive(true);
		// The sprites are collected while the visual is active, inactive children included, so the
		// fade can reach all of them later.
		sprites = Singleton<HudManager>.Instance.unitVisual.GetComponentsInChildren(typeof(SpriteRenderer), true);

		var animator = Singleton<HudManager>.Instance.unitVisual.GetComponent("Animator") as Animator;
		if(animator != null)
			animator.enabled = false;


		// The visual stays hidden until phase 2 of Next shows it.
		Singleton<HudManager>.Instance.unitVisual.gameObject.SetActive(false);


		int i = 0;
		Component[] c = sprites;
		// Every sprite starts fully transparent so the reveal can fade it in.
		for(int l = c.Length; i < l; i++)
		{
			var color = ((SpriteRenderer)c[i]).color;
			color.a = 0;
			((SpriteRenderer)c[i]).color = color;
		}

		skip = false;
	}
	
	public virtual void Clear()
	{
		// ui and scene are used without null checks, so Load and phase 0 of Next must have run
		// first.
		Destroy(ui.gameObject);
		if(sk != null) Destroy(sk.gameObject);
		Destroy(scene.gameObject);
		locked = true;
		phase = 0;
		rotateY = 0;
		rotateX = 0;
		rotate = 0;
		prev = 0;
		accu = 0;
		backRatio = 0;
		skip = false;
	}
	
	/// <summary>
	/// Each finished phase increments phase, so the next call runs the following step. A skipped
	/// phase 0 breaks out without incrementing, because Skip has already set phase 1 and started
	/// its own Next.
	/// </summary>
	public virtual IEnumerator Next()
	{
		switch(phase)
		{
			case 0:
				Singleton<HudManager>.Instance.transition = false;
				activated = true;
				ui = Singleton<PrefabPool>.Instance.AddTo("GachaUI", Singleton<HudManager>.Instance.hudParent.parent);
				sk = Singleton<PrefabPool>.Instance.AddTo("SkipButton", Singleton<HudManager>.Instance.hudParent.parent);
				// An id above 1 uses the premium textures and gives 7 to 14 coins, since an int
				// Range excludes its maximum; otherwise 2 to 5 coins.
				if(GashaponMenu.gashapon_id > 1)
				{
					SetPremium();
					coinCount = UnityEngine.Random.Range(7, 15);
				}
				else coinCount = UnityEngine.Random.Range(2, 6);

				cam.transform.position = new Vector3(-0.56f, 0.744f, -2.12f);
				var target = new Vector3(0, 55.3f, 0);
                var angles = target;
                var q = cam.transform.rotation;
                q.eulerAngles = angles;
                cam.transform.rotation = q;

                rotateY = -2;
				yield return new WaitForSeconds(1.5f);
				// These checks after each wait let Skip abandon this coroutine, because Skip has
				// already placed the camera and started phase 1.
				if(skip) break;

				Singleton<HudManager>.Instance.Flash(1, Utils.FLASH_LAYER_FRONT, Color.black, FLASH_TYPE.FADE_IN | FLASH_TYPE.STAY);
				yield return new WaitForSeconds(0.5f);
				if(skip) break;
				cam.transform.position = new Vector3(-3.94f, 3.92f, 0.28f);

				target = new Vector3(15.3f, 44.12f, 2.41f);
                angles = target;
                q = cam.transform.rotation;
                q.eulerAngles = angles;
                cam.transform.rotation = q;

                rotateX = 2;
				rotateY = 0;

				yield return new WaitForSeconds(1.5f);
				if(skip) break;

				Singleton<HudManager>.Instance.Flash(1, Utils.FLASH_LAYER_FRONT, Color.black, FLASH_TYPE.FADE_IN | FLASH_TYPE.STAY);
				yield return new WaitForSeconds(0.5f);
				if(skip) break;

				// The skip button is removed once the intro can no longer be skipped.
				if(sk != null) Destroy(sk.gameObject);
				rotateY = 0;
				rotateX = 0;
                target = Vector3.zero;
                angles = target;
                q = cam.transform.rotation;
                q.eulerAngles = angles;
                cam.transform.rotation = q;

                // Tells the scene's children to start sequence 0, then moves on to phase 1.
                Singleton<HudManager>.Instance.gachaParent.BroadcastMessage("StartSequence", 0);
				phase++;
				break;
			case 1:
				if(sk != null) Destroy(sk.gameObject);
				for ( int i = 0; i < coinCount; i++)
				{
					Transform coin = Singleton<PrefabPool>.Instance.Instantiate("Coin");
					coin.parent = Singleton<HudManager>.Instance.gachaParent;
					Singleton<SoundManager>.Instance.PlaySound(SE.SYSTEM_GACHA_COIN_SPAWN);
					yield return new WaitForSeconds(0.15f);
				}
				Singleton<HudManager>.Instance.gachaParent.BroadcastMessage("StartSequence", 1);
				ui.BroadcastMessage("StartSequence", 1);
				// Opens the rope to dragging; Update will start phase 2 once enough shaking adds
				// up.
				locked = false;
				phase++;
				break;
			case 2:
				Singleton<SoundManager>.Instance.PlaySound(SE.SYSTEM_GACHA_COIN_DROP);
				Singleton<HudManager>.Instance.gachaParent.BroadcastMessage("StartSequence", 2);
				effect.gameObject.SetActive(true);
				effect.BroadcastMessage("StartSequence", 0);
				Singleton<SoundManager>.Instance.PlaySoundLoop(SE.SYSTEM_GACHA_WIND_END);
				// Locks the rope again so drags during the reveal are ignored and only return the
				// rope.
				locked = true;
				yield return new WaitForSeconds(0.5f);
				effect2.gameObject.SetActive(true);
				ui.BroadcastMessage("StartSequence", 2);
				white = ui.FindChild("White");
				yield return new WaitForSeconds(1.5f);
				effect2.BroadcastMessage("StartSequence", 0);
				Singleton<SoundManager>.Instance.PlaySound(SE.SYSTEM_SUMMON_ROARING);
				Singleton<SoundManager>.Instance.PlaySound(SE.SYSTEM_GACHA_GET);
				Singleton<HudManager>.Instance.unitVisual.gameObject.SetActive(true);
				// Starts the fade-in; endLock false lets Update end the draw after the fade.
				alpha = alphaDuration;
				endLock = false;
				yield return new WaitForSeconds(1);
				Singleton<HudManager>.Instance.unitVisual.SendMessage("PlayVoice", SendMessageOptions.DontRequireReceiver);
				effect2.BroadcastMessage("StartSequence", 1);
				phase++;
				break;
		}
	}

	public virtual void SetPremium()
	{
		scene.FindChild("jinja_uv").FindChild("Structure").renderer.material.mainTexture = woodTexture;
		scene.FindChild("jinja_uv").FindChild("Roof").renderer.material.mainTexture = roofTexture;
		scene.FindChild("jinja_uv").FindChild("Walls").renderer.material.mainTexture = jinjaTexture;
	}

	public virtual void LoadingOver()
	{
		if(Singleton<HudManager>.Instance.unitVisual != null)
		{
			var positioner = (Positioner)Singleton<HudManager>.Instance.unitVisual.GetComponent("Positioner");
			// A foot-anchored unit sits 1.5 sizes below the origin and any other unit 0.5 sizes
			// above it, each shifted by its centre of interest; with gachaSize 2 and a foot anchor
			// the offset is (0,-3) minus that point.
			Singleton<HudManager>.Instance.unitVisual.localPosition = positioner.positionList[0].anchor == ANCHOR_TYPE.FOOT ?
				new Vector2(0, -1.5f) * positioner.positionList[0].gachaSize - (Vector2)positioner.positionList[0].centerOfInterest.localPosition : 
				new Vector2(0, 0.5f) * positioner.positionList[0].gachaSize - (Vector2)positioner.positionList[0].centerOfInterest.localPosition;
			Singleton<HudManager>.Instance.unitVisual.localScale = Vector3.one * positioner.positionList[0].gachaSize;

            {
                // The z rotation is cleared first so that the RotateAround below applies the
                // configured rotation from upright.
                var q = Singleton<HudManager>.Instance.unitVisual.localRotation;
                var angles = q.eulerAngles;
                angles.z = 0;
                q.eulerAngles = angles;
                Singleton<HudManager>.Instance.unitVisual.localRotation = q;
            }
			Singleton<HudManager>.Instance.unitVisual.RotateAround(positioner.positionList[0].centerOfInterest.position, Vector3.forward, positioner.positionList[0].rotation);
		}
	}

	public virtual void Skip()
	{
		// Only the camera intro can be skipped; calls in later phases do nothing.
		if(phase == 0)
		{
			skip = true;
			// The tweens under the camera are disabled so they no longer move it away from the
			// fixed pose set below.
			var tweens = cam.GetComponentsInChildren(typeof(UITweener));
			for(int i = 0, l = tweens.Length; i < l; i++) ((UITweener)tweens[i]).enabled = false;
			cam.SendMessage("StopSequence");
			cam.transform.position = new Vector3(0, 0.92f, 2.8f);
			{
			    var angles = Vector3.zero;
			    var q = cam.transform.rotation;
			    q.eulerAngles = angles;
			    cam.transform.rotation = q;
			}
			rotateY = 0;
			rotateX = 0;
			phase = 1;
			StartCoroutine_Auto(Next());
		}
	}
}
