/*
 * Keeps a button enabled only while the label's text length is inside an inclusive range. On press
 * it queues that text as network input and starts a name-change connection request.
 */
using UnityEngine;

[System.Serializable]
public class ChangeName : MonoBehaviour 
{
	public int minimumLength;
	public int maximumLength;
	public UILabel newName;
	public GenericButton changeButton;
	public bool isAvailable;
	
	public ChangeName()
	{
		minimumLength = 1;
		maximumLength = 8;
	}
	//===========
	public virtual void Start(){}
	//Update is called once per frame--------
	public virtual void Update()
	{
		// SetAvailable is called only when availability flips, not every frame. With the default
		// range of 1 to 8, typing a ninth character disables the button.
		if(!isAvailable && minimumLength <= newName.text.Length && !isAvailable && newName.text.Length <= maximumLength)
		{
			isAvailable = true;
			changeButton.SetAvailable(true);
		}
		else if( ( isAvailable && newName.text.Length < minimumLength ) || ( isAvailable && maximumLength < newName.text.Length ) )
		{
			isAvailable = false;
			changeButton.SetAvailable(false);
		}
	}
	//===============
	public virtual void OnSet(BUTTON_ACTION act) 
	{
		Singleton<NetManager>.Instance.input.Add(newName.text);
		StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.CHANGE_NAME, HUD_STATE.NONE, LOADING_TYPE.NONE));
	}
}
