/*
 * Tooltip popup. CreateInstance spawns a pooled "TipBox" under the modal parent and sets its title
 * and body from text ids. Start adds a hint character and keeps it in chibi. The box closes after
 * timer seconds or when a press is released.
 */
using UnityEngine;

[System.Serializable]
public class TipBox : MonoBehaviour
{
	public Transform chibi;
	public float timer;
	
	/// <summary>
	/// Only the newest box is kept here, so the static Close acts on that one.
	/// </summary>
	public static Transform instance;
	
	public TipBox()
	{
		// Four-second lifetime by default.
		timer = 4f;
	}
	
	public void Start()
	{
		chibi = TutorialManager.HintSaki(new Vector2(Utils.GetFrameX(0.1f), Utils.GetY(0.05f)));
	}
	
	public void Update()
	{
		// Counting stops once the timer reaches zero, so Close runs only once from this path.
		if (!(timer <= 0))
		{
			timer -= Time.deltaTime;
			if (!(timer > 0)) Close();
		}
	}
	
	public void OnPress(bool isPressed)
	{
		if (!isPressed) Close();
	}
	
	public void Clean()
	{
		Object.Destroy(chibi.gameObject);
	}
	
	public static void CreateInstance(int tit, int msg, Vector2 pos)
	{
		string name = "TipBox";
		Transform parent = Singleton<ModalManager>.Instance.GetParent();

		instance = Singleton<PrefabPool>.Instance.AddTo(name, parent, pos);

		UILabel lbl_t = (UILabel)instance.FindChild("1_Label_title").GetComponent("UILabel");
		UILabel lbl_m = (UILabel)instance.FindChild("2_Label_contents").GetComponent("UILabel");

		lbl_t.text = Text.Fetch(tit);
		lbl_m.text = Text.Fetch(msg);
	}
	
	public static void Close()
	{
		if (instance != null)
		{
			// Clean runs first so the hint character is destroyed together with the box.
			instance.SendMessage("Clean");
			Object.Destroy(instance.gameObject);
		}
	}
}
