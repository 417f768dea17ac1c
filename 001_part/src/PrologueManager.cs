using UnityEngine;
using System.Collections;

[System.Serializable]
public class PrologueManager : Singleton<PrologueManager>
{
	public Transform root;
	public Transform scene;
	public Transform flame;
	public Camera cam;
	public int phase;
	public bool demoMode;
	[System.NonSerialized]
	public static bool activated;

	virtual public void Start() 
	{
	}
	
	virtual public void Update () {
		if (activated)
		{
			Vector3 localPos = parallax.localPosition;
			localPos.x = parallax.localPosition.x + defaultSpeedX * Time.deltaTime;
			parallax.localPosition = localPos;
			localPos = parallax.localPosition;
			localPos.y = parallax.localPosition.y + defaultSpeedY * Time.deltaTime;
			parallax.localPosition = localPos;
			Vector3 localScale = parallax.localScale;
			localScale.x = parallax.localScale.x + defaultScale * Time.deltaTime;
			parallax.localScale = localScale;
			
			(parallax.GetComponent("Parallax") as Parallax).colorRatio += defaultColorFactor * Time.deltaTime;
			
			float alpha = (scene.FindChild("Layer1").FindChild("gion").GetChild(0).GetComponent("SpriteRenderer") as SpriteRenderer).color.a + defaultAlphaFactor * Time.deltaTime;
			Color scolor = (scene.FindChild("Layer1").FindChild("gion").GetChild(0).GetComponent("SpriteRenderer") as SpriteRenderer).color;
			scolor.a = alpha;
			(scene.FindChild("Layer1").FindChild("gion").GetChild(0).GetComponent("SpriteRenderer") as SpriteRenderer).color = scolor;
		}
	}
	
	private Transform msg;
	private Transform parallax;
	
	private float defaultSpeedX;
	private float defaultSpeedY;
	private float defaultScale;
	private float defaultColorFactor;
	private float defaultAlphaFactor;
	
	private bool skipped;
	
	virtual public void Init()
	{
		defaultSpeedX = defaultSpeedY = defaultScale = defaultColorFactor = defaultAlphaFactor = 0;
		
		skipped = false;
		phase = 0;
		cam.transform.localPosition = new Vector3(0, -1.36f, -10.0f); 
		
		Vector3 rot = Vector3.zero;
		Quaternion trot = cam.transform.localRotation;

		trot.eulerAngles = rot;

		cam.transform.localRotation = trot;
		
		cam.orthographic = true;
		
		flame.gameObject.SetActive(true);
	}
	
	virtual public void Load()
	{
		phase = 0;
		scene = Singleton<PrefabPool>.Instance.Instantiate("PrologueScene");
		parallax = scene.FindChild("Parallax");
		activated = true;
		Init();
	}
	
	virtual public void Clear()
	{
		GameObject.Destroy(scene.gameObject);
		activated = false;
		(root.GetComponent("Animator") as Animator).Play("Idle");
		root.gameObject.SetActive(false);
	}
	
	virtual public IEnumerator Next()
	{
		if (phase == 0)
		{
			yield return StartCoroutine(Singleton<LoadingManager>.Instance.loader.RetrieveData("prologue"));

			var story = Singleton<LoadingManager>.Instance.loader.LoadData("prologue") as TextAsset;
			Text.Load(story.bytes);
			
			root.gameObject.SetActive(true);
			Singleton<SoundManager>.Instance.PlayBGM("Title");
			(root.GetComponent("Animator") as Animator).enabled = true;
			(root.GetComponent("Animator") as Animator).Play("Prologue");
		}
		else if (phase == 1)
		{
			msg = MsgBox.CreateInstance(0, MESSAGE_TYPE.PROLOGUE_TEXT, new Vector2(0, Utils.GetY(-0.3f)));
			msg.SendMessage("SetDuration", 4.0f);
		}
		else if (phase == 2)
		{
			msg = MsgBox.CreateInstance(1, MESSAGE_TYPE.PROLOGUE_TEXT, new Vector2(0, Utils.GetY(-0.3f)));
			msg.SendMessage("SetDuration", 4.0f);
		}
		else if (phase == 3)
		{
			msg = MsgBox.CreateInstance(4, MESSAGE_TYPE.PROLOGUE_TEXT, new Vector2(0, Utils.GetY(0.3f)));
			msg.SendMessage("SetDuration", 4.0f);
		}
		else if (phase == 4)
		{
			msg = MsgBox.CreateInstance(5, MESSAGE_TYPE.PROLOGUE_TEXT, new Vector2(0, Utils.GetY(0.2f)));
			msg.SendMessage("SetDuration", 4.0f);
		}
		else if (phase == 5)
		{
			msg = MsgBox.CreateInstance(6, MESSAGE_TYPE.PROLOGUE_TEXT, new Vector2(0, Utils.GetY(-0.2f)));
			msg.SendMessage("SetDuration", 4.0f);
		}
		else if (phase == 6)
		{
			msg = MsgBox.CreateInstance(7, MESSAGE_TYPE.PROLOGUE_TEXT, new Vector2(0, Utils.GetY(-0.3f)));
			msg.SendMessage("SetDuration", 4.0f);
		}
		else if (phase == 7)
		{
			Vector3 scale;
			Vector3 camPos;

			if (flame != null)
				flame.gameObject.SetActive(false);
			
			yield return StartCoroutine(FlashAndWait(1.0f));

			if (skipped) yield break;

			Singleton<SoundManager>.Instance.PlayBGM("BattleBoss");
			scene.gameObject.SetActive(true); 
			(root.GetComponent("Animator") as Animator).enabled = false;
			cam.backgroundColor = new Color32(10, 41, 88, 255);
			parallax.position = new Vector3(4.83f, 2, 1);
			scale = parallax.localScale;
			scale.x = 2;
			parallax.localScale = scale;
			defaultSpeedX = -0.2f;
			
			(scene.FindChild("Layer5").FindChild("Rasetsu").GetComponent("Animator") as Animator).Play("Action");
			
			yield return new WaitForSeconds(0.5f);

			if (skipped) yield break;

			msg = MsgBox.CreateInstance(8, MESSAGE_TYPE.BUBBLE_BOX, new Vector2(0, 0));
			(msg.GetComponent("HudFollower") as HudFollower).Init(scene.FindChild("Layer5").FindChild("Rasetsu"), new Vector2(1.0f, 2.8f));
			
			msg.SendMessage("SetDuration", 2.5f);
			
			yield return new WaitForSeconds(2.8f);

			if (skipped) yield break;

			yield return StartCoroutine(FlashAndWait(0.2f));

			if (skipped) yield break;
			
			(scene.FindChild("Layer4").FindChild("Oboro").GetComponent("Animator") as Animator).Play("Action");
			
			parallax.position = new Vector3(0, -3.2f, 1);
			scale = parallax.localScale;
			scale.x = 3;
			parallax.localScale = scale;
			camPos = cam.transform.position;
			camPos.y = 1;
			cam.transform.position = camPos;
			defaultSpeedX = 0.2f;
			
			yield return new WaitForSeconds(0.5f);

			if (skipped) yield break;

			msg = MsgBox.CreateInstance(9, MESSAGE_TYPE.BUBBLE_BOX, new Vector2(0, 0));
			(msg.GetComponent("HudFollower") as HudFollower).Init(scene.FindChild("Layer4").FindChild("Oboro"), new Vector2(-0.5f, 2.8f));
			
			msg.SendMessage("SetDuration", 2.5f);
			
			yield return new WaitForSeconds(1.0f);

			if (skipped) yield break;

			msg = MsgBox.CreateInstance(10, MESSAGE_TYPE.BUBBLE_BOX, new Vector2(0, 0));
			(msg.GetComponent("HudFollower") as HudFollower).Init(scene.FindChild("Layer4").FindChild("Oboro"), new Vector2(0, 2.0f));
			
			msg.SendMessage("SetDuration", 2.0f);
			
			yield return new WaitForSeconds(2.0f);

			if (skipped) yield break;

			yield return StartCoroutine(FlashAndWait(0.2f));

			if (skipped) yield break;
			
			(scene.FindChild("Layer6").FindChild("Murasaki").GetComponent("Animator") as Animator).Play("Action");
			
			parallax.position = new Vector3(-2.45f, 2, 1);
			scale = parallax.localScale;
			scale.x = 2;
			parallax.localScale = scale;

			camPos = cam.transform.position;
			camPos.y = 0;
			cam.transform.position = camPos;
			camPos = cam.transform.position;
			camPos.x = 0.9f;
			cam.transform.position = camPos;

			defaultSpeedX = 0;
			defaultSpeedY = 0.2f;
			
			yield return new WaitForSeconds(0.5f);

			if (skipped) yield break;

			msg = MsgBox.CreateInstance(11, MESSAGE_TYPE.BUBBLE_BOX, new Vector2(0, 0));
			(msg.GetComponent("HudFollower") as HudFollower).Init(scene.FindChild("Layer6").FindChild("Murasaki"), new Vector2(-2.5f, 3.5f));
			
			msg.SendMessage("SetDuration", 2.0f);
			
			yield return new WaitForSeconds(2.0f);

			if (skipped) yield break;

			yield return StartCoroutine(FlashAndWait(0.2f));

			if (skipped) yield break;

			parallax.position = new Vector3(0, -2.5f, 1);
			scale = parallax.localScale;
			scale.x = 2;
			parallax.localScale = scale;
			
			camPos = cam.transform.position;
			camPos.y = -2;
			cam.transform.position = camPos;
			camPos = cam.transform.position;
			camPos.x = 0;
			cam.transform.position = camPos;
			
			defaultSpeedX = 0;
			defaultSpeedY = -0.3f;
			defaultScale = -0.05f;
			
			(scene.FindChild("FireClose").GetComponent("ParticleSystem") as ParticleSystem).Play();
			(scene.FindChild("rocks").GetComponent("ParticleSystem") as ParticleSystem).Play();
			(scene.FindChild("Sparkle").GetComponent("ParticleSystem") as ParticleSystem).Play();
			(root.GetComponent("kh") as kh).Shake(0.05f, 1000.0f, false);
			(scene.FindChild("Layer4").FindChild("Oboro").GetComponent("Animator") as Animator).Play("Wind");
			(scene.FindChild("Layer5").FindChild("Tsukumo").GetComponent("Animator") as Animator).Play("Wind");
			(scene.FindChild("Layer5").FindChild("Rasetsu").GetComponent("Animator") as Animator).Play("Wind");
			(scene.FindChild("Layer5").FindChild("Rasetsu").GetComponent("Animator") as Animator).Play("WindSub");
			(scene.FindChild("Layer6").FindChild("Murasaki").GetComponent("Animator") as Animator).Play("Wind");
			
			yield return new WaitForSeconds(2.5f);

			if (skipped) yield break;

			yield return StartCoroutine(FlashAndWait(0.1f));

			parallax.position = new Vector3(-5f, -6, 1);
			scale = parallax.localScale;
			scale.x = 3;
			parallax.localScale = scale;
			
			camPos = cam.transform.position;
			camPos.y = -6;
			cam.transform.position = camPos;
			camPos = cam.transform.position;
			camPos.x = 0;
			cam.transform.position = camPos;

			defaultSpeedX = 0;
			defaultSpeedY = -0.2f;
			defaultScale = 0;
			
			(root.GetComponent("kh") as kh).amplitude = 0.03f;
			
			msg = MsgBox.CreateInstance(12, MESSAGE_TYPE.BUBBLE_BOX, new Vector2(0, 0));
			(msg.GetComponent("HudFollower") as HudFollower).Init(scene.FindChild("Layer6").FindChild("Murasaki"), new Vector2(-3.4f, 14f));
			(scene.FindChild("Layer6").FindChild("Murasaki").GetComponent("Animator") as Animator).Play("Speaking");
			
			msg.SendMessage("SetDuration", 1.5f);

			(scene.FindChild("FireFar").GetComponent("ParticleSystem") as ParticleSystem).Play();
			yield return new WaitForSeconds(1.5f);

			if (skipped) yield break;

			defaultColorFactor = -0.5f;
			
			yield return StartCoroutine(FlashAndWait(0.2f));

			if (skipped) yield break;

			parallax.position = new Vector3(-0.7f, 0, 1);
			scale = parallax.localScale;
			scale.x = 1;
			parallax.localScale = scale;
			
			camPos = cam.transform.position;
			camPos.y = 0;
			cam.transform.position = camPos;
			camPos = cam.transform.position;
			camPos.x = 0;
			cam.transform.position = camPos;

			defaultSpeedX = 0;
			defaultSpeedY = 0.1f;
			defaultScale = 0;
			
			(root.GetComponent("kh") as kh).amplitude = 0.02f;
			
			yield return new WaitForSeconds(0.3f);

			if (skipped) yield break;

			msg = MsgBox.CreateInstance(13, MESSAGE_TYPE.BUBBLE_BOX, new Vector2(0, Utils.GetY(-0.4f)));
			(msg.GetComponent("HudFollower") as HudFollower).Init(scene.FindChild("Layer6").FindChild("Murasaki"), new Vector2(-0.5f, 0.5f));
			
			msg.SendMessage("SetDuration", 3.0f);
			(scene.FindChild("Layer6").FindChild("Murasaki").GetComponent("Animator") as Animator).Play("Speaking");
			
			yield return new WaitForSeconds(1.0f);

			if (skipped) yield break;

			defaultAlphaFactor = 0.2f;
			
			yield return new WaitForSeconds(2.0f);

			if (skipped) yield break;

			yield return StartCoroutine(FlashAndWait(0.1f));

			parallax.position = new Vector3(5f, 1.23f, 1);
			scale = parallax.localScale;
			scale.x = 1.5f;
			parallax.localScale = scale;
			
			camPos = cam.transform.position;
			camPos.x = 0;
			cam.transform.position = camPos;
			camPos = cam.transform.position;
			camPos.y = 2.3f;
			cam.transform.position = camPos;

			cam.orthographic = false;
			cam.fieldOfView = 30.0f;
			defaultSpeedX = -1.0f;
			defaultSpeedY = 0;
			defaultScale = 0;
			var layer4 = scene.FindChild("Layer4");
			var layer5 = scene.FindChild("Layer5");
			var layer6 = scene.FindChild("Layer6");
			layer4.gameObject.SetActive(false);
			layer5.gameObject.SetActive(false);
			layer6.gameObject.SetActive(false);
			scene.FindChild("Layer1").FindChild("gion").gameObject.SetActive(false);
			(root.GetComponent("kh") as kh).amplitude = 0.04f;
			(parallax.GetComponent("Parallax") as Parallax).verticalFactors[1] = -0.8f;
			
			yield return new WaitForSeconds(0.2f);

			(scene.FindChild("Layer0").FindChild("Orochi").GetComponent("Animator") as Animator).Play("Rise");
			
			yield return new WaitForSeconds(5.0f);

			if (skipped) yield break;

			yield return StartCoroutine(FlashAndWait(0.2f));

			if (skipped) yield break;

			layer4.gameObject.SetActive(true);
			layer5.gameObject.SetActive(true);
			layer6.gameObject.SetActive(true);
			cam.orthographic = true;
			(parallax.GetComponent("Parallax") as Parallax).verticalFactors[1] = -0.37f;
			
			parallax.position = new Vector3(-0.3f, -0.67f, 1);
			scale = parallax.localScale;
			scale.x = 3.11f;
			parallax.localScale = scale;
			
			camPos = cam.transform.position;
			camPos.y = 2.14f;
			cam.transform.position = camPos;
			camPos = cam.transform.position;
			camPos.x = 0.06f;
			cam.transform.position = camPos;
			
			defaultSpeedX = 0.4f;
			defaultSpeedY = 0;
			defaultScale = 0;
			
			Vector3 fireFarPos = scene.FindChild("FireFar").position;
			fireFarPos.y = 3.69f;
			scene.FindChild("FireFar").position = fireFarPos;
			(root.GetComponent("kh") as kh).amplitude = 0.05f;
			
			scene.FindChild("Layer0").FindChild("Orochi").localScale = Vector3.one * 1.3f;
			
			yield return new WaitForSeconds(0.3f);

			if (skipped) yield break;

			msg = MsgBox.CreateInstance(14, MESSAGE_TYPE.BUBBLE_BOX, new Vector2(0, Utils.GetY(-0.4f)));
			(msg.GetComponent("HudFollower") as HudFollower).Init(scene.FindChild("Layer4").FindChild("Oboro"), new Vector2(-0.2f, 0.5f));
			
			msg.SendMessage("SetDuration", 3.0f);
			(scene.FindChild("Layer4").FindChild("Oboro").GetComponent("Animator") as Animator).Play("Speaking");
			
			yield return new WaitForSeconds(2.5f);

			if (skipped) yield break;

			yield return StartCoroutine(FlashAndWait(0.1f));

			parallax.position = new Vector3(8.86f, 0, 1);
			scale = parallax.localScale;
			scale.x = 4f;
			parallax.localScale = scale;
			
			camPos = cam.transform.position;
			camPos.x = 0.45f;
			cam.transform.position = camPos;
			camPos = cam.transform.position;
			camPos.y = 1.67f;
			cam.transform.position = camPos;
			
			defaultSpeedX = 0;
			defaultSpeedY = -0.4f;
			defaultScale = 0;
			
			msg = MsgBox.CreateInstance(15, MESSAGE_TYPE.BUBBLE_BOX, new Vector2(0, Utils.GetY(-0.4f)));
			(msg.GetComponent("HudFollower") as HudFollower).Init(scene.FindChild("Layer5").FindChild("Rasetsu"), new Vector2(2.0f, 6));
			msg.SendMessage("SetDuration", 2.0f);
			(scene.FindChild("Layer5").FindChild("Rasetsu").GetComponent("Animator") as Animator).Play("Speaking");
			
			yield return new WaitForSeconds(3.0f);

			if (skipped) yield break;

			yield return StartCoroutine(FlashAndWait(2.0f));

			if (skipped) yield break;

			parallax.position = new Vector3(0, 0.55f, 1);
			scale = parallax.localScale;
			scale.x = 1.5f;
			parallax.localScale = scale;
			
			camPos = cam.transform.position;
			camPos.x = 0;
			cam.transform.position = camPos;
			camPos = cam.transform.position;
			camPos.y = 0;
			cam.transform.position = camPos;
			
			defaultSpeedX = 0;
			defaultSpeedY = 0;
			defaultScale = 0;
			
			Vector3 layer7Pos = scene.FindChild("Layer7").position;
			layer7Pos.x = 0;
			scene.FindChild("Layer7").position = layer7Pos;
			
			(root.GetComponent("kh") as kh).amplitude = 0.02f;
			
			layer4.gameObject.SetActive(false);
			layer5.gameObject.SetActive(false);
			layer6.gameObject.SetActive(false);
			scene.FindChild("Layer0").gameObject.SetActive(false);
			scene.FindChild("Layer1").gameObject.SetActive(false);
			scene.FindChild("Layer2").gameObject.SetActive(false);
			scene.FindChild("Layer3").gameObject.SetActive(false);
			scene.FindChild("FireFar").gameObject.SetActive(false);
			scene.FindChild("starry_sky").gameObject.SetActive(false);
			cam.backgroundColor = Color.black;
			(root.GetComponent("kh") as kh).amplitude = 0;
			
			yield return new WaitForSeconds(1.0f);

			if (skipped) yield break;

			msg = MsgBox.CreateInstance(16, MESSAGE_TYPE.BUBBLE_BOX, new Vector2(0, Utils.GetY(-0.4f)));
			(msg.GetComponent("HudFollower") as HudFollower).Init(scene.FindChild("Layer7").FindChild("Rasetsu2_0"), new Vector2(0, -3));
			msg.SendMessage("SetDuration", 3.0f);
			
			yield return new WaitForSeconds(3.0f);

			if (skipped) yield break;

			yield return StartCoroutine(FlashAndWait(2.0f));

			scene.gameObject.SetActive(false);
			cam.backgroundColor = Color.black;
			Singleton<SoundManager>.Instance.StopBGM();
			yield return new WaitForSeconds(1.0f);

			if (skipped) yield break;

			msg = MsgBox.CreateInstance(17, MESSAGE_TYPE.PROLOGUE_TEXT, new Vector2(0, 0));
			msg.SendMessage("SetDuration", 4.0f);
			yield return new WaitForSeconds(5.0f);

			if (skipped) yield break;

			if (demoMode)
			{
				Singleton<SoundManager>.Instance.PlayLastBGM();

				// callback: HudManager.cs -> StoryMenu.cs
				if (StoryMenu.last_menu == MENU_PAGE.MAIN)
					Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.START;
				else if (StoryMenu.last_menu == MENU_PAGE.HERO)
					Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.SETTING;
				else if (StoryMenu.last_menu == MENU_PAGE.COMPARISON)
					Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.LOG;
				else if (StoryMenu.last_menu == MENU_PAGE.BASIC)
					Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.GALLERY;

				Singleton<HudManager>.Instance.Flash(2.0f, Utils.FLASH_LAYER_FRONT, Color.white, FLASH_TYPE.CIRCLE_0);
			}
			else
			{
				StoryManager.storyName = "story_1_1_1_a";
				Singleton<HudManager>.Instance.Flash(2.0f, Utils.FLASH_LAYER_FRONT, Color.black, FLASH_TYPE.TO_OPAQUE, 1);
			}
		}
		phase++;
	}
	
	virtual public void Skip()
	{
		if (phase <= 6)
		{
			phase = 7;
			MsgBox.Close();
			StartCoroutine(Next());
		}
		else if (phase == 7 && !skipped)
		{
			skipped = true;
			
			Singleton<SoundManager>.Instance.StopBGM();
			cam.backgroundColor = Color.black;
			
			if (demoMode)
			{
				Singleton<SoundManager>.Instance.PlayLastBGM();

				// callback: HudManager.cs -> StoryMenu.cs
				if (StoryMenu.last_menu == MENU_PAGE.MAIN)
					Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.START;
				else if (StoryMenu.last_menu == MENU_PAGE.HERO)
					Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.SETTING;
				else if (StoryMenu.last_menu == MENU_PAGE.COMPARISON)
					Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.LOG;
				else if (StoryMenu.last_menu == MENU_PAGE.BASIC)
					Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.GALLERY;

				Singleton<HudManager>.Instance.Flash(2.0f, Utils.FLASH_LAYER_FRONT, Color.white, FLASH_TYPE.CIRCLE_0);
			}
			else
			{
				StoryManager.storyName = "story_1_1_1_a";
				Singleton<HudManager>.Instance.Flash(2.0f, Utils.FLASH_LAYER_FRONT, Color.black, FLASH_TYPE.TO_OPAQUE, 1);
			}
		}
	}
	
	virtual public IEnumerator FlashAndWait(float time)
	{
		Singleton<HudManager>.Instance.Flash(time, Utils.FLASH_LAYER_FRONT, Color.black);
		yield return new WaitForSeconds(time / 2.0f);
	}
}
