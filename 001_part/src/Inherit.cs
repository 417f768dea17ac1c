/*
 * Takes a password for account transfer and shows the transfer id. Update turns the button on or
 * off whenever IsAvailable changes. OnSet adds the password to NetManager.input and starts an
 * INHERIT_SET request. OnCopy copies the shown id to the clipboard through a TextEditor.
 */
using UnityEngine;
using System.Linq;

[System.Serializable]
public class Inherit : MonoBehaviour
{
	public UILabel	id;
	public UILabel	pass;
	public UILabel	pass2;
	public GenericButton button;
	public int minimumLength = 6;
	
	bool	available	=	false;
	
	public virtual void Start()
	{
		id.text		=	Singleton<NetManager>.Instance.inheritId;
	}
	
	public virtual void Update()
	{
		// SetAvailable is only called when the state flips, which the available field tracks.
		if(IsAvailable() && !available) {
			available = true;
			button.SetAvailable(true);
		}else if(!IsAvailable() && available) {
			available = false;
			button.SetAvailable(false);
		}
	}
	
	public virtual void OnSet(BUTTON_ACTION act)
	{
		if(IsAvailable()) {
			Singleton<NetManager>.Instance.input.Add(pass.text);
			StartCoroutine(Singleton<HudManager>.Instance.RequestConnection( CONNECTION_TYPE.INHERIT_SET, HUD_STATE.IDLE, LOADING_TYPE.NONE));
		}
	}
	
	public virtual void OnCopy(BUTTON_ACTION act)
	{
		TextEditor te = new TextEditor();
		te.content = new GUIContent(id.text);
		te.SelectAll();
		te.Copy();
		te = null;
	}
	
	public virtual bool IsAvailable()
	{
		// The password must be at least minimumLength long, match the confirmation field, and hold
		// only letters or digits; char.IsLetterOrDigit also accepts non-Latin letters.
		bool result = pass.text.Length >= minimumLength;
		if(result) {
			result = pass.text == pass2.text;
		}
		if(result) {
			result = (pass.text).All(char.IsLetterOrDigit);
		}
		return result;
	}
}
