/*
 * Takes its index from the object name after the first nine characters, minus one; for example, a
 * suffix "12" gives id 11. The button is enabled when the matching area (MAIN) or stage entry in
 * the flow data has a total above zero. That entry's count then appears in a Number child label.
 * MapHandler.forceUnlock enables the button regardless, but the count still comes only from the
 * data.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class MapButton : MonoBehaviour {
	public MAP_TYPE type = MAP_TYPE.MAIN;
	public string load = string.Empty;
	public string opening = string.Empty;
	
	public int id;
	
	public virtual void Start() {
		id = Convert.ToInt32(gameObject.name.Substring(9, gameObject.name.Length-9)) - 1;
		int number = 0;
				
		if(type == MAP_TYPE.MAIN) {
			if(id < NetManager.Instance.db.flow().areas.Length)
				if(NetManager.Instance.db.flow().areas[id].total > 0) {
					number = NetManager.Instance.db.flow().areas[id].count;
					SendMessage("SetAvailable", true);
				}
		} else {
			if(id < NetManager.Instance.db.flow().stages.Length)
				if(NetManager.Instance.db.flow().stages[id].total > 0) {
					number = NetManager.Instance.db.flow().stages[id].count;
					SendMessage("SetAvailable", true);
				}
		}
		
		if(MapHandler.forceUnlock) SendMessage("SetAvailable", true);
		
		if(number > 0) {
			Transform t = transform.FindChild("Number");
			if(t != null) {
				((UILabel)((UILabel) t.FindChild("Label").GetComponent("UILabel"))).text = ""+number;
				t.gameObject.SetActive( true );
			}
		}
	}
}
