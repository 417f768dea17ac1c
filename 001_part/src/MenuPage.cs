using UnityEngine;

/// <summary>
/// The menu window: a title bar over one page at a time. A page is the prefab named after its
/// MENUPAGE_TYPE, put under content. The types opened are kept on a stack for the way back, which
/// belongs to the window: it is emptied when the window goes. The window opens through
/// ModalManager when the first page is asked for.
/// </summary>
[System.Serializable]
public class MenuPage : MonoBehaviour
{
	public Transform titleBar;
	public UILabel title;
	public Transform content;

	private Transform page;

	[System.NonSerialized]
	public static MenuPage instance;

	private static UnityScript.Lang.Array stack = new UnityScript.Lang.Array();

	public static Transform Instantiate(MENUPAGE_TYPE type)
	{
		if (instance == null)
		{
			Singleton<ModalManager>.Instance.Show(MODAL_TYPE.MENU_PAGE, Singleton<HudManager>.Instance.transform, true);
			instance = Singleton<ModalManager>.Instance.window.GetComponent("MenuPage") as MenuPage;
		}
		stack.Push(type);
		return instance.Open(type);
	}

	/// <summary>
	/// Opens a page whose way back leads to the given page rather than to the one shown now.
	/// </summary>
	public static Transform InstantiateWithBackPage(MENUPAGE_TYPE type, MENUPAGE_TYPE back)
	{
		Transform t = Instantiate(type);
		stack.Pop();
		stack.Push(back);
		stack.Push(type);
		return t;
	}

	/// <summary>
	/// Shows the page before the current one, or closes the window from the first page.
	/// </summary>
	public static void Back()
	{
		if (stack.length > 0) stack.Pop();
		if (stack.length > 0)
			instance.Open((MENUPAGE_TYPE)stack[stack.length - 1]);
		else
			Close();
	}

	public static void Close()
	{
		stack.Clear();
		if (instance != null)
			(instance.GetComponent("ModalWindow") as ModalWindow).OnButtonPressed(BUTTON_ACTION.MENU_BACK);
		instance = null;
	}

	public static void ClearStack()
	{
		stack.Clear();
	}

	/// <summary>
	/// Back from a story played from the menu, the window shows again the page it was on.
	/// </summary>
	public static void restoreStack()
	{
		if (stack.length > 0) Instantiate((MENUPAGE_TYPE)stack.Pop());
	}

	/// <summary>
	/// -1 when no page is open.
	/// </summary>
	public static MENUPAGE_TYPE GetCurrentPage()
	{
		return (stack.length > 0) ? (MENUPAGE_TYPE)stack[stack.length - 1] : (MENUPAGE_TYPE)(-1);
	}

	/// <summary>
	/// A page opened in the window already shown (Back after a list's OK, LEVELUP_LIST) ends the
	/// transition its caller started, as OnFocus does for the window's first page.
	/// </summary>
	public virtual Transform Open(MENUPAGE_TYPE type)
	{
		if (page != null) Destroy(page.gameObject);
		page = Singleton<PrefabPool>.Instance.AddTo(type.ToString(), content, Vector3.one, Vector3.zero);
		Singleton<HudManager>.Instance.transition = false;
		return page;
	}

	public virtual void OnDestroy()
	{
		if (instance == this) stack.Clear();
	}

	/// <summary>
	/// Shown, or shown again once a popup over it has gone: the transition that opened it is
	/// over, as for the other windows.
	/// </summary>
	public virtual void OnFocus()
	{
		Singleton<HudManager>.Instance.transition = false;
	}

	public virtual void setTitleTxt(string txt)
	{
		title.text = txt;
	}

	public virtual void switchTitleBarDisp(bool on)
	{
		titleBar.gameObject.SetActive(on);
	}

	public virtual void showtitleAndSet(string txt)
	{
		switchTitleBarDisp(true);
		setTitleTxt(txt);
	}

	public virtual void setTitleHide()
	{
		switchTitleBarDisp(false);
	}

	public virtual void SendMessageToContent(string message)
	{
		page.SendMessage(message);
	}
}
