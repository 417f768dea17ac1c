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
}
