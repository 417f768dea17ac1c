using UnityEngine;

/// <summary>
/// The message box of hints, tutorial steps, story lines and the prologue. One box shows at a
/// time: CreateInstance replaces the last one, and its text is entry idx of the loaded text
/// (Text.Fetch). The prefab is named after its MESSAGE_TYPE. A tap tells once per text that it has
/// been read: tutorial boxes raise TEXT_OVER and story boxes let the story go on, each staying
/// until the next box or Close; a battle hint closes. A box told SetDuration closes by itself.
/// While lockClose is set, the box is not replaced: the next text is written into it.
/// </summary>
[System.Serializable]
public class MsgBox : MonoBehaviour
{
	public UILabel text;
	public UILabel speaker;
	public Transform tail;
	public Transform[] ornaments;

	public bool lockClose;

	private MESSAGE_TYPE type;
	private bool read;
	private float duration;

	[System.NonSerialized]
	public static Transform lastInstance;
	[System.NonSerialized]
	public static bool activated;
	[System.NonSerialized]
	public static int ornament;
	[System.NonSerialized]
	public static string speakerName = string.Empty;

	public static Transform CreateInstance(int idx, MESSAGE_TYPE type, Vector2 pos)
	{
		MsgBox box = (lastInstance != null) ? lastInstance.GetComponent("MsgBox") as MsgBox : null;
		if (box == null || !box.lockClose)
		{
			Close();
			lastInstance = Singleton<PrefabPool>.Instance.AddTo(type.ToString(), Singleton<ModalManager>.Instance.GetParent(), pos);
			box = lastInstance.GetComponent("MsgBox") as MsgBox;
		}
		box.type = type;
		box.read = false;
		box.text.text = Text.Fetch(idx);
		if (type == MESSAGE_TYPE.STORY_BOX)
			box.speaker.text = speakerName;
		// Ornament n shows the n-th decoration; -1 shows none.
		for (int i = 0; i < box.ornaments.Length; i++)
			box.ornaments[i].gameObject.SetActive(i == ornament);
		activated = true;
		return lastInstance;
	}

	public static void Close()
	{
		if (lastInstance == null) return;
		Object.Destroy(lastInstance.gameObject);
		lastInstance = null;
		activated = false;
	}

	/// <summary>
	/// Shows the tail toward the speaker, or hides it when the same speaker goes on.
	/// </summary>
	public virtual void SetSpeaker(Transform who, bool show)
	{
		tail.gameObject.SetActive(show);
		if (show)
		{
			Vector3 pos = tail.localPosition;
			pos.x = Utils.WorldToHUD(who).x - transform.localPosition.x;
			tail.localPosition = pos;
		}
	}

	public virtual void SetDuration(float time)
	{
		duration = time;
	}

	public virtual void Update()
	{
		if (duration > 0)
		{
			duration -= Time.deltaTime;
			if (duration <= 0)
			{
				if (lastInstance == transform) activated = false;
				Destroy(gameObject);
			}
		}
	}

	public virtual void OnPress(bool isPressed)
	{
		if (isPressed || read) return;
		read = true;
		switch (type)
		{
			case MESSAGE_TYPE.HINT_BOX:
			case MESSAGE_TYPE.TUTO_BOX:
			case MESSAGE_TYPE.BLACKBOARD_BOX:
				TutorialManager.Trigger(TUTO_TRIGGER.TEXT_OVER);
				break;
			case MESSAGE_TYPE.INGAME_BLACKBOARD_BOX:
				// The battle hints are outside the tutorial's steps: read, they go with their guide.
				TutorialManager.ClearSubTutorial();
				break;
			case MESSAGE_TYPE.STORY_BOX:
			case MESSAGE_TYPE.STORY_TEXT:
				StoryManager.Play();
				break;
		}
	}
}
