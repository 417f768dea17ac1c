/*
 * Adds the id and then the password to NetManager.input, in that order, and starts an INHERIT_GET
 * request that moves the HUD to INHERIT.
 */
using UnityEngine;

[System.Serializable]
public class InheritTransfer : MonoBehaviour
{
	public UILabel id;
	public UILabel pass;
	
	public virtual void OnHandleButton(BUTTON_ACTION action)
	{
		Singleton<NetManager>.Instance.input.Add(id.text);
		Singleton<NetManager>.Instance.input.Add(pass.text);
		StartCoroutine(Singleton<HudManager>.Instance.RequestConnection( CONNECTION_TYPE.INHERIT_GET, HUD_STATE.INHERIT, LOADING_TYPE.NONE));
	}
}
