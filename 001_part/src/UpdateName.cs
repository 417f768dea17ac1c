/*
 * Prefills the name input with the stored user name. Each frame the button is enabled only while
 * the input is non-empty, and SetAvailable is called only on a change. Pressing stores the label
 * text as the user name and starts an ACTION_USER request that returns the HUD to the top state.
 */
using UnityEngine;

[System.Serializable]
public class UpdateName : MonoBehaviour
{
	public UIInput input;
	public GenericButton button;
	private bool available;
	
	public virtual void Start ()
	{
		input.label.text = Singleton<NetManager>.Instance.userName;
	}
	
	public virtual void Update ()
	{
		if (IsAvailable() && !available)
		{
			available = true;
			button.SetAvailable(true);
		}
		else if (!IsAvailable() && available)
		{
			available = false;
			button.SetAvailable(false);
		}
	}
	
	public virtual void OnHandleButton ()
	{
		Singleton<NetManager>.Instance.userName = input.label.text;
		StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.ACTION_USER, HUD_STATE.TO_TOP, LOADING_TYPE.NONE));
	}
	
	public virtual bool IsAvailable ()
	{
		return (input.text != string.Empty);
	}
	
	public virtual void Main ()
	{
	}
}
