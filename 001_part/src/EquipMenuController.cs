/*
 * Places an EquipMenuContent instance under the TextBgPanel object and registers it under the
 * "textbg" handle, which OnDestroy clears. Closing the menu destroys the character and spirit
 * models and reloads the HUD data.
 */
using UnityEngine;

[System.Serializable]
public class EquipMenuController : MonoBehaviour {

	private Transform content;

	public void Start (){
		content = Singleton<PrefabPool>.Instance.AddTo("EquipMenuContent", GameObject.Find("TextBgPanel").transform, Vector3.one, Vector2.zero);
		Singleton<PrefabPool>.Instance.KeepHandle(content, "textbg");

		AutoFilter.activate = true;
	}

	public void Update (){
	}

	public void HidePanel (){
		// HidePanel is forwarded to the content's parent, not to the content itself.
		if ( content != null ) content.parent.SendMessage("HidePanel");
	}

	public void OnDestroy (){
		Singleton<PrefabPool>.Instance.ClearHandles("textbg");
	}

	public void OnMenuClose (){
        if( Singleton<Manager>.Instance.chara != null ) DestroyImmediate( Singleton<Manager>.Instance.chara.gameObject );
        if( Singleton<Manager>.Instance.spirit != null ) DestroyImmediate( Singleton<Manager>.Instance.spirit.gameObject );

        Singleton<HudManager>.Instance.ReloadData();
	}

}
