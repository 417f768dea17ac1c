/*
 * Fills the info view for GashaponMenu.sData: its banner, its title, and two rows cloned from a
 * template. Each row receives its index through FillData. The selection must be set by
 * GashaponMenu.setSelectedGashapon before this starts.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GashaponInfo : MonoBehaviour
{
	public UITexture img_main;
	public UITexture img_sub;
	public UITable lst_table;
	public Transform lst_template;

	private YuGUI yu;

	public void Awake () {
		yu = transform.GetComponent("YuGUI") as YuGUI;
	}

	public void Start () {
		Fill();
	}

	public void Fill () {
		StartCoroutine( yu.setBanner(img_main, Singleton<NetManager>.Instance.getGashaponURL(GashaponMenu.sData.product_id)) );

		yu.setTitle(String.Empty + GashaponMenu.sData.description);

  		// The row count is fixed at two; row 0 gets index 0 and row 1 gets index 1.
  		int numMax =2;
		for(int i=0; i<numMax; i++){
			Transform ret = UnityEngine.Object.Instantiate(lst_template) as Transform;
		    ret.parent = lst_table.transform;
		    ret.localScale = Vector3.one;
		    Vector3 pos = ret.localPosition;
		    pos.z = -0.1f;
		    ret.localPosition = pos;
		    ret.gameObject.SetActive( true );
		    // Index 1 gives the name "101List".
		    ret.name = "1" + i.ToString("D2") + "List";
		    ret.SendMessage("FillData", i);
		}
		lst_table.Reposition();
	}

////////////////////////////////////////////////////////////////////////////////
// 入力
////////////////////////////////////////////////////////////////////////////////
	public void OnPressBtn( string act_type ){
		int actType = int.Parse(act_type);

		switch (actType) {
			// Code 0 is the only one that acts, and it closes this view.
			case 0 :
				Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.GASHAPON_INFO_CLOSE);
				break;
		}
	}
}
