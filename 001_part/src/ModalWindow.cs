using UnityEngine;

/// <summary>
/// On every modal window. A button of the window that sends its action here closes the window and
/// keeps the action; once the close has finished, ModalManager.Hidden calls OnAction, which hands
/// the action to ModalManager.Execute. ModalManager.Close sends MENU_BACK, which only closes.
/// </summary>
[System.Serializable]
public class ModalWindow : MonoBehaviour
{
	private BUTTON_ACTION action = BUTTON_ACTION.MENU_BACK;

	private bool closing;

	// A popup that asks over a window waiting for its answer (the befriend question over the reward
	// screen) leaves that window shown.
	public bool overWindow;

	public virtual void OnButtonPressed(BUTTON_ACTION pressed)
	{
		// One window closes once, whatever is pressed while it goes.
		if (closing) return;
		closing = true;
		action = pressed;
		Singleton<ModalManager>.Instance.Hide();
	}

	public virtual void OnAction()
	{
		Singleton<ModalManager>.Instance.Execute(action);
	}

	/// <summary>
	/// ModalManager.HideAll sends this to every window: it goes at once, without its action.
	/// </summary>
	public virtual void OnCloseImmediate()
	{
		Destroy(gameObject);
	}

	/// <summary>
	/// ModalManager sends OnOpen to every window it opens, and OnClose when it starts closing one.
	/// Once the window has come in, the manager is told it is shown (7) and the window beneath is
	/// let go (10), unless this one is over it; once it has gone, that it is hidden (8), which pops
	/// it and runs OnAction.
	/// </summary>
	public virtual System.Collections.IEnumerator OnOpen()
	{
		yield return StartCoroutine(Slide());
		Singleton<HudManager>.Instance.OnTweenNotify(7);
		if (!overWindow) Singleton<HudManager>.Instance.OnTweenNotify(10);
	}

	public virtual System.Collections.IEnumerator OnClose()
	{
		// The pages and menus in the window are told it closes, as HideImmediate tells them.
		BroadcastMessage("OnMenuClose", SendMessageOptions.DontRequireReceiver);
		yield return StartCoroutine(Slide());
		// Hidden takes the stack's top off: this window, while still on it, goes to the top, so that
		// one opened while it went stays.
		int count = Singleton<ModalManager>.Instance.stack.length;
		Singleton<ModalManager>.Instance.stack.Remove(transform);
		if (Singleton<ModalManager>.Instance.stack.length < count) Singleton<ModalManager>.Instance.stack.Push(transform);
		Singleton<HudManager>.Instance.OnTweenNotify(8);
	}

	// The window slides in or out as NGUI's tweens do, in real time, so a window opened while the
	// game is paused (the pause menu) comes and goes.
	private System.Collections.IEnumerator Slide()
	{
		float end = Time.realtimeSinceStartup + Utils.HUD_OPEN_SPEED;
		while (Time.realtimeSinceStartup < end) yield return null;
	}
}
