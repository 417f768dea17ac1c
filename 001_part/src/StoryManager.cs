/*
 * Runs a byte-coded story script: Load reads a header of music names and avatar definitions,
 * preloads each avatar in turn, and then Exec decodes one command per run. Update starts Exec
 * whenever the shared exec flag is set. A command either sets exec again to chain into the next
 * command on the following frame, or leaves the story waiting until Play or Skip sets it. Skip
 * mode still reads every command's bytes, so ptr stays aligned, but it drops most visual effects
 * and forces chaining until an END command is reached. Clean records the story as seen in
 * PlayerPrefs and destroys the avatars, the filter and the manager object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class StoryManager : MonoBehaviour
{
	/// <summary>
	/// Opcode of the command being decoded, with its sign already removed.
	/// </summary>
	public int command;
	/// <summary>
	/// Scratch operands of the current command, reused by every command; Start sizes it to four,
	/// the most any command reads (SE).
	/// </summary>
	public float[] @params;
	public Transform filter;

	/// <summary>
	/// Set to request one Exec run on the next Update; Exec clears it before running, so only one
	/// command starts per request.
	/// </summary>
	public bool exec;
	private byte[] data;
	/// <summary>
	/// Read position in data; Load leaves it just past the header, and Exec advances it by each
	/// command's operand count.
	/// </summary>
	private int ptr;
	private Transform msg, bg;
	/// <summary>
	/// Music names from the header; PLAYBGM indexes into this array and Start plays entry 0.
	/// </summary>
	private string[] musics;
	/// <summary>
	/// Avatars in header order; the avatar indices in the commands refer to positions in this
	/// array.
	/// </summary>
	private AvatarUtils[] handlers;
	/// <summary>
	/// Stage slots for signed positions -3..3, offset by 3: for example -3 maps to index 0 (-6), 0
	/// to index 3 (0) and 2 to index 5 (2.5).
	/// </summary>
	private float[] avatarPositions = new float[]{ -6f, -2.5f, -1, 0, 1, 2.5f, 6f };
	private float avatarY = -0.9f, tutorialAvatarY = 1.5f;
	/// <summary>
	/// When true, commands consume their operands without showing anything and chain straight on to
	/// the next command.
	/// </summary>
	public bool skip;

	[System.NonSerialized]
	public static bool activated;
	[System.NonSerialized]
	public static string storyName = string.Empty;
	[System.NonSerialized]
	public static STORY_CALLBACK callback = STORY_CALLBACK.NONE;
	[System.NonSerialized]
	public static StoryManager instance;

	// Unity methods

	public void Start()
	{
		// musics is assigned by Load, so Load must have got past its music loop before Start runs,
		// or the Length check below has no array to read.
		exec = false;
		skip = false;
		@params = new float[4];
		filter = Singleton<HudManager>.Instance.frontFilter;
		(GameObject.Find("HeadPanel").GetComponent("UIPanel") as UIPanel).alpha = 0;

		// Sets only the camera's y, keeping its x and z.
		float z = -1f;
		Vector3 tmp = Camera.main.transform.localPosition;
		tmp.y = z;
		Camera.main.transform.localPosition = tmp;

		if (musics.Length > 0)
			Singleton<SoundManager>.Instance.PlayBGM(musics[0]);
	}

	public void Update()
	{
		// Clearing the flag first lets a command set it again through execOnNext without starting
		// a second coroutine on the same frame.
		if (exec)
		{
			exec = false;
			StartCoroutine(Exec());
		}
	}

	public IEnumerator Exec()
	{
		// Past the end of the data nothing runs, so the story stays idle until Clean.
		if (ptr < data.Length)
		{
			// Decodes element
			command = Utils.ReadSignedByte(data, ptr++);
			bool execOnNext = false;
			if (command < 0)
			{
				execOnNext = true;
				command = -command;
			}

			// Effacement des écritures si pas de commande spé
			if (command != 16 && command != 6 && command != 17 && command != 15 && command != 8)
				ResetSpeaker(1);

			STORY_COMMAND com = (STORY_COMMAND)command;
			switch (com)
			{
				case STORY_COMMAND.PLACE:
					@params[0] = data[ptr++];
					// The position is signed (-3..3) so that adding 3 gives an avatarPositions
					// index.
					@params[1] = Utils.ReadSignedByte(data, ptr++); // Well I need it signed actually...

					if (!skip)
					{
						handlers[(int)@params[0]].transform.localPosition = new Vector3(avatarPositions[(int)(@params[1] + 3)], avatarY, 0);
						handlers[(int)@params[0]].currentPosition = (int)(@params[1] + 3);
						handlers[(int)@params[0]].gameObject.SetActive(true);
					}
					// Always chained, so in skip mode the placement is simply dropped.
					execOnNext = true;
					break;

				case STORY_COMMAND.SHOW_SIMPLE:
					@params[0] = data[ptr++];

					if (!skip)
						msg = MsgBox.CreateInstance((int)@params[0], MESSAGE_TYPE.STORY_TEXT, new Vector2(0,0));
					else
						execOnNext = true;
					break;

				case STORY_COMMAND.SHOW:
					@params[0] = data[ptr++];
					@params[1] = data[ptr++];

					if (!skip)
					{
						MsgBox.ornament = 0;
						// The speaker label is the avatar's name at currentName, which RENAME can
						// change.
						MsgBox.speakerName = handlers[(int)@params[0]].storyNames[handlers[(int)@params[0]].currentName];
						msg = MsgBox.CreateInstance((int)@params[1], MESSAGE_TYPE.STORY_BOX, new Vector2(0, Utils.GetY(-0.5f)));
						SetSpeaker((int)@params[0]);
						(msg.GetComponent("MsgBox") as MsgBox).SetSpeaker(handlers[(int)@params[0]].transform, true);
					}
					else
						execOnNext = true;
					break;

				case STORY_COMMAND.SHOW_NEXT:
					@params[0] = data[ptr++];
					@params[1] = data[ptr++];

					if (!skip)
					{
						MsgBox.ornament = 1;
						MsgBox.speakerName = handlers[(int)@params[0]].storyNames[handlers[(int)@params[0]].currentName];
						msg = MsgBox.CreateInstance((int)@params[1], MESSAGE_TYPE.STORY_BOX, new Vector2(0, Utils.GetY(-0.5f)));
						SetSpeaker((int)@params[0]);
						(msg.GetComponent("MsgBox") as MsgBox).SetSpeaker(handlers[(int)@params[0]].transform, false);
					}
					else
						execOnNext = true;
					break;

				case STORY_COMMAND.SHOW_EVENT:
					@params[0] = data[ptr++];
					@params[1] = data[ptr++];
					
					if (!skip)
					{
						MsgBox.ornament = 2;
						MsgBox.speakerName = handlers[(int)@params[0]].storyNames[handlers[(int)@params[0]].currentName];
						msg = MsgBox.CreateInstance((int)@params[1], MESSAGE_TYPE.STORY_BOX, new Vector2(0, Utils.GetY(-0.5f)));
						(msg.GetComponent("MsgBox") as MsgBox).SetSpeaker(handlers[(int)@params[0]].transform, true);
						SetSpeaker((int)@params[0]);
					}
					else
						execOnNext = true;
					break;

				case STORY_COMMAND.FLASH:
					@params[0] = data[ptr++];
					// ReadPackedFloat takes up one byte, like every operand here.
					@params[1] = Utils.ReadPackedFloat(data, ptr++);
					@params[2] = data[ptr++];

					if (!skip)
					{
						MsgBox.Close();
						// Mode 1 drives the existing filter through register values and a
						// sequence; other modes replace filter with a new permanent flash, white
						// if the third operand is nonzero and black otherwise.
						if (@params[0] == 1) {
							float[] reg = new float[2];
							reg[0] = 0;
							int targ = 6;
							reg[1] = targ;
							filter.SendMessage("SetRegister", reg);
							filter.SendMessage("StartSequence", @params[0] + 1);
						}
						else
							filter = Singleton<HudManager>.Instance.Flash(@params[1],
							                                   Utils.FLASH_LAYER_FRONT, (@params[2] != 0) ? Color.white : Color.black,
							                                   FLASH_TYPE.PERMANENT, (int)(@params[0] + 1));
					}
					else
						execOnNext = true;
					break;

				case STORY_COMMAND.WAIT:
					@params[0] = Utils.ReadPackedFloat(data, ptr++);

					if (!skip)
						yield return new WaitForSeconds(@params[0]);
					execOnNext = true;
					break;

				case STORY_COMMAND.MOVE:
					@params[0] = data[ptr++];
					@params[1] = Utils.ReadPackedFloat(data, ptr++);
					@params[2] = Utils.ReadSignedByte(data, ptr++); // Well I need it signed actually...

					if (!skip)
					{
						MsgBox.Close();
						// The chaining flag from the opcode byte is passed on inverted as the
						// third argument.
						handlers[(int)@params[0]].Move(avatarPositions[(int)(@params[2] + 3)], @params[1], !execOnNext);
						handlers[(int)@params[0]].currentPosition = (int)(@params[2] + 3);
					}
					else
						execOnNext = true;
					break;

				case STORY_COMMAND.HIDE:
					@params[0] = data[ptr++];

					if (!skip)
						handlers[(int)@params[0]].gameObject.SetActive(false);
					execOnNext = true;
					break;

				case STORY_COMMAND.SHOW_IMAGE:
					@params[0] = data[ptr++];

					if (!skip)
						handlers[(int)@params[0]].gameObject.SetActive(true);
					execOnNext = true;
					break;

				case STORY_COMMAND.MIRROR:
					@params[0] = data[ptr++];
					
					if (!skip)
						handlers[(int)@params[0]].Flip();
					execOnNext = true;
					break;

				case STORY_COMMAND.JUMP:
					@params[0] = data[ptr++];

					if (!skip)
						handlers[(int)@params[0]].Jump(!execOnNext);
					else
						execOnNext = true;
					break;

				case STORY_COMMAND.ORDER:
					@params[0] = data[ptr++];
					@params[1] = data[ptr++];

					if (!skip)
						handlers[(int)@params[0]].Order((int)@params[1]);
					execOnNext = true;
					break;

				case STORY_COMMAND.PAUSE:
					@params[0] = Utils.ReadPackedFloat(data, ptr++);

					if (!skip)
					{
						// A chained pause blinks the filter; an unchained one keeps it as a
						// permanent white flash.
						if (execOnNext)
							filter = Singleton<HudManager>.Instance.Flash(@params[0], Utils.FLASH_LAYER_FRONT, Color.white, FLASH_TYPE.BLINK_2);
						else
							filter = Singleton<HudManager>.Instance.Flash(@params[0], Utils.FLASH_LAYER_FRONT, Color.white, FLASH_TYPE.PERMANENT);
					}
					else
						execOnNext = true;
					break;

				case STORY_COMMAND.END:
					@params[0] = data[ptr++];

					// Opened from the episode list, a title ending is turned into ending 2, so the
					// viewer goes back to the menus instead.
					if (@params[0] == 0 && List_story_episode.activated)
						@params[0] = 2; // Leaving

					if (@params[0] == 0) // Back to title...
					{
						// Queues the current quest's id and an empty string as network input
						// before fading out.
						Singleton<NetManager>.Instance.input.Add(Stage.headers[Stage.currentQuest].id);
						Singleton<NetManager>.Instance.input.Add(string.Empty);
						MsgBox.Close();
						Singleton<SoundManager>.Instance.StopBGM();
						Singleton<HudManager>.Instance.Flash(2, Utils.FLASH_LAYER_FRONT, Color.white, FLASH_TYPE.SWIPE_FADE);
					}
					else if (@params[0] == 1) // Back to tutorial...
					{
						// Tutorial setup runs only outside the episode list, and the script then
						// chains on.
						if (!List_story_episode.activated)
						{
							Singleton<LoadingManager>.Instance.keepPreloadedData = true;
							TutorialManager.Init();
						}
						execOnNext = true;
					}
					else if (@params[0] == 2) // Back to intro or menus...
					{
						MsgBox.Close();
						Singleton<SoundManager>.Instance.StopBGM();
						if (callback == STORY_CALLBACK.AREA)
							Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.BACK_FORMATION;
						else if (callback == STORY_CALLBACK.STAGE)
							Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.PICK_MAP_STAGE;
						else if (callback == STORY_CALLBACK.START_QUEST)
						{
							Singleton<HudManager>.Instance.Flash(2, Utils.FLASH_LAYER_FRONT, Color.white, FLASH_TYPE.SWIPE_FADE);
							// Ends the coroutine here, so callback is not reset and the UP_FADE
							// flash below is not played.
							yield break;
						}
						else if (callback == STORY_CALLBACK.END_QUEST)
							Singleton<HudManager>.Instance.PickDestination();
						else if (callback == STORY_CALLBACK.MENU)
						{
							Singleton<SoundManager>.Instance.PlayLastBGM();
							if (StoryMenu.last_menu == MENU_PAGE.RECRUIT)
								Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.BACK_RECRUIT;
							else if (StoryMenu.last_menu == MENU_PAGE.FORMATION)
								Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.BACK_FORMATION;
							else if (StoryMenu.last_menu == MENU_PAGE.STORE)
								Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.BACK_STORE;
							else if (StoryMenu.last_menu == MENU_PAGE.MISSION)
								Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.BACK_MISSION;
						}
						// The callback is used up here so it cannot carry over into the next
						// story.
						callback = STORY_CALLBACK.NONE;
						Singleton<HudManager>.Instance.Flash(2, Utils.FLASH_LAYER_FRONT, Color.white, FLASH_TYPE.UP_FADE);
					}
					else if (@params[0] == 4)
					{
						Singleton<HudManager>.Instance.selectedSet = 0;
						// Ending 4 moves on to the next quest and keeps running the script.
						Stage.currentQuest++;
						execOnNext = true;
					}
					break;

				case STORY_COMMAND.ACTION:
					@params[0] = data[ptr++];

					// Runs even when skipping; without the negative flag the story then waits for
					// the tutorial trigger's outcome through Play or Skip.
					MsgBox.Close();

					TutorialManager.Trigger(TUTO_TRIGGER.STORY, (int)@params[0]);
					break;

				case STORY_COMMAND.BACKGROUND:
					@params[0] = data[ptr++];

					// The old background is destroyed before the new one is loaded, and it is
					// replaced even in skip mode so the scene stays consistent.
					Object.DestroyImmediate(Singleton<Manager>.Instance.bg.gameObject);
					yield return StartCoroutine(Singleton<LoadingManager>.Instance.loader.RetrieveData("Background"+@params[0]));
					Singleton<Manager>.Instance.CreateBackground("Background"+@params[0]);
					Singleton<LoadingManager>.Instance.loader.ClosePackage();
					execOnNext = true;
					break;

				case STORY_COMMAND.STATE:
					@params[0] = data[ptr++];
					@params[1] = data[ptr++];

					if (!skip)
						handlers[(int)@params[0]].SetState((int)@params[1]);
					execOnNext = true;
					break;

				case STORY_COMMAND.RENAME:
					@params[0] = data[ptr++];
					@params[1] = data[ptr++];
					
					if (!skip)
						handlers[(int)@params[0]].currentName = (int)@params[1];
					execOnNext = true;
					break;
				
				case STORY_COMMAND.PLAYBGM:
					@params[0] = data[ptr++];

					if (!skip)
						Singleton<SoundManager>.Instance.PlayBGM(musics[(int)@params[0]]);
					execOnNext = true;
					break;

				case STORY_COMMAND.SE:
					@params[0] = data[ptr++];
					// Both coordinates have 0.5 subtracted to centre them: a packed value of 0.5
					// gives 0, the centre of the frame or screen.
					@params[1] = Utils.ReadPackedFloat(data, ptr++) - 0.5f;
					@params[2] = Utils.ReadPackedFloat(data, ptr++) - 0.5f;
					@params[3] = Utils.ReadPackedFloat(data, ptr++);
					
					if (!skip)
					{
						Transform tmp = Singleton<PrefabPool>.Instance.AddTo("VSound", Singleton<HudManager>.Instance.storyParent, new Vector2(Utils.GetFrameX(@params[1]), Utils.GetY(@params[2])));
						(tmp.FindChild("Sprite").GetComponent("UISprite") as UISprite).spriteName = "se"+@params[0];
						(tmp.FindChild("Sprite").GetComponent("UISprite") as UISprite).MakePixelPerfect();
						tmp.FindChild("Sprite").localScale = tmp.FindChild("Sprite").localScale * 2;
						(tmp.FindChild("Sprite").GetComponent("UITweener") as UITweener).duration = @params[3];
						(tmp.GetComponent("Killer") as Killer).time = @params[3] * 2;
						(tmp.FindChild("Sprite").GetComponent("kh") as kh).durationAtStart = @params[3];
					}
					execOnNext = true;
					break;

				default:
					Debug.LogError("Unknown story script command");
					break;
			}

			if (execOnNext)
				exec = true;

			yield return null;
		}
	}

	public IEnumerator Load(byte[] d)
	{
		data = d;
		// Skips two length-prefixed blocks: each is one length byte followed by that many bytes.
		ptr += d[ptr] + 1;
		ptr += d[ptr] + 1;

		musics = new string[d[ptr++]];
		int len = 0;
		for (int i = 0; i < musics.Length; i++)
		{
			len = d[ptr++];
			string str = string.Empty;
			for (int j = 0; j < len; j++)
				str += System.Convert.ToChar(d[ptr++]);
			musics[i] = str;
			Singleton<PrefabPool>.Instance.LoadSound(str, false);
		}

		handlers = new AvatarUtils[d[ptr++]];
		int type, id;
		int cnt = 0;
		for (int i = 0; i < handlers.Length; i++)
		{
			type = d[ptr++];
			id = d[ptr++];
			// Avatars are loaded one at a time, so each package is closed before the next one is
			// requested.
			yield return StartCoroutine(Preload(type, id, cnt));
			cnt++;
		}
	}

	public IEnumerator Preload(int type, int id, int counter)
	{
		string key = "Chara";
		if (type == 1)
			key = "Enemy";
		else if (type == 2)
			key = "Spirit";
		// For example type 1 with id 7 gives the key "Enemy7_Avatar"; any type other than 1 or 2
		// uses "Chara".
		key = key+id+"_Avatar";
		yield return StartCoroutine(Singleton<LoadingManager>.Instance.loader.RetrieveData(key));
		Singleton<PrefabPool>.Instance.Preload(key, (Transform)Singleton<LoadingManager>.Instance.loader.LoadData(key));
		Transform tmp = Singleton<PrefabPool>.Instance.AddTo(key, Singleton<Manager>.Instance.gameRoot);
		tmp.localScale = Vector3.one;
		// Avatars start hidden until a PLACE or SHOW_IMAGE command activates them.
		tmp.gameObject.SetActive(false);
		handlers[counter] = (AvatarUtils)tmp.GetComponent("AvatarUtils");
		// Scales the avatar by the prefab's own storyScale, on top of its unit scale.
		handlers[counter].transform.localScale = handlers[counter].transform.localScale * handlers[counter].storyScale;
		Singleton<LoadingManager>.Instance.loader.ClosePackage();
	}

	public void Clean()
	{
		// Value 1 is what AlreadySeen checks for.
		PlayerPrefs.SetInt(storyName, 1);
		foreach (AvatarUtils au in handlers)
			Destroy(au.gameObject);
		activated = false;
		data = null;
		skip = false;
		if (filter != null)
			Destroy(filter.gameObject);
		Destroy(gameObject);
	}

	// Accessors

	public void ResetSpeaker(float col)
	{
		// Gives every avatar the same grey level; 1 gives full colour.
		foreach (AvatarUtils au in handlers)
			au.Colorize(new Color(col, col, col));
	}

	public void SetSpeaker(int id)
	{
		// Dims every avatar to 40% and then restores only the speaker.
		ResetSpeaker(0.4f);
		handlers[id].Colorize(Color.white);
	}

	// STATIC

	public static void Init()
	{
		GameObject obj = new GameObject();
		obj.name = "StoryManager";
		obj.transform.parent = GameObject.Find("Managers").transform;
		// Sets instance and activated together; Play and Skip depend on both.
		instance = (StoryManager)(obj.AddComponent("StoryManager"));
		activated = true;
	}
	
	public static void Play()
	{
		// Without a loaded story, Play does nothing.
		if (!activated) return;
		instance.exec = true;
	}

	public static void Unload()
	{
		if (instance != null)
			instance.Clean();
	}

	public static void Skip()
	{
		// With no story active, the request is passed to the prologue if it is running, and
		// otherwise to the gacha.
		if (!activated) {
			if (PrologueManager.activated)
				Singleton<PrologueManager>.Instance.Skip();
			else
				Singleton<GachaManager>.Instance.Skip();
			return;
		}

		// Only the first Skip takes effect; it starts the chain, and skip mode keeps it running
		// from then on.
		if (!instance.skip)
		{
			instance.skip = true;
			instance.exec = true;
			MsgBox.Close();
		}
	}

	public static bool AlreadySeen(string name)
	{
		// A missing key counts as not seen; only a stored value of exactly 1 counts as seen.
		bool ok = PlayerPrefs.HasKey(name);
		if (ok)
			ok = (PlayerPrefs.GetInt(name) == 1);
		return ok;
	}
}
