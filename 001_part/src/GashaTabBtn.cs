/*
 * Tab button for one shop entry. It shows the entry's image and, when pressed, passes its sequence
 * number to GashaponMenuContents through static fields, which are read elsewhere.
 */
using UnityEngine;

[System.Serializable]
public class GashaTabBtn : MonoBehaviour
{
	public UISprite img_tab;

	public int seqNum = 0;

	private int product_id = 0;
	private BinaryLoader.shop_list_struct0 gData;

	private YuGUI yu;

	public void Awake () {
		yu = transform.GetComponent("YuGUI") as YuGUI;
	}

	public void Start () {
	}

	public void fillData ( BinaryLoader.shop_list_struct0 data ) {
		gData = data;
		product_id = gData.product_id;

		// The sprite name comes from yu, which is looked up from the product id.
		img_tab.spriteName = yu.getGashaponImage(product_id);
	}

	public void setSeq( int seq ) {
		seqNum = seq;
	}

////////////////////////////////////////////////////////////////////////////////
// 入力
////////////////////////////////////////////////////////////////////////////////
	public void OnPressBtn () {
		// The sequence number is written before the flag is raised, so a reader that sees the flag
		// also gets the number.
		GashaponMenuContents.tapSeqNum = seqNum;
		GashaponMenuContents.didTapTab = true;
	}
}
