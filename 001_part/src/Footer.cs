/*
 * Shows the crystal and present counts as badges, hiding a badge's parent object when its count is
 * zero or less, and forwards button actions to ModalManager.
 */
using UnityEngine;

[System.Serializable]
public class Footer : MonoBehaviour {
	public UILabel number;
	public UILabel presentNumber;

	public void Start (){
		UpdateContent();
	}

	public void UpdateContent (){
		if ( Singleton<NetManager>.Instance.db.status().crystal > 0 ){
			// Counts above 99 display as 99; for example, 150 crystals show "99".
			number.text = "" + ( Singleton<NetManager>.Instance.db.status().crystal <= 99 ? Singleton<NetManager>.Instance.db.status().crystal : 99 );
			number.transform.parent.gameObject.SetActive(true);		
		}else{
			number.transform.parent.gameObject.SetActive(false);
		}
		
		if ( Singleton<NetManager>.Instance.db.present_count() > 0 ){
			presentNumber.text = "" + ( Singleton<NetManager>.Instance.db.present_count() <= 99 ? Singleton<NetManager>.Instance.db.present_count() : 99 );
			presentNumber.transform.parent.gameObject.SetActive(true);		
		}else{
			presentNumber.transform.parent.gameObject.SetActive(false);
		}
	}

	public void Reload (){
		UpdateContent();
	}

	public void OnButtonPressed ( BUTTON_ACTION action ){
		Singleton<ModalManager>.Instance.Execute(action);
	}
}
