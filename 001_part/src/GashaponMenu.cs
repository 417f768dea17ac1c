/*
 * Holds the shop list and the selected entry in static fields that GashaView and GashaponInfo
 * read. DidReceiveResponse stores a list and raises didReceive. Update then builds the content
 * panel once from PrefabPool and tells it to fill. Start raises the flag itself when a list
 * already exists, so data received before this object started is still shown. OnDestroy destroys
 * the panel and resets the selected id and price.
 */
using UnityEngine;

[System.Serializable]
public class GashaponMenu : MonoBehaviour
{
	public Transform content;

	private YuGUI yu;

	public static bool didReceive = false;
	public static BinaryLoader.shop_list_data data;

	public static BinaryLoader.shop_list_struct0 sData;// select data

	public static int gashapon_id=0;
	public static int gashapon_price=0;
	public static int gashapon_productId=0;

	public static int slider_position=0;

	public static bool isNeedBackPosition = false;

	public static int money=0;
	public static int jewel=0;

	/// <summary>
	/// A price equal to the player's money counts as enough: price 300 with money 300 returns true,
	/// and price 301 returns false.
	/// </summary>
	public static bool checkEnoughMoney(){
		bool retBool = false;
		if(gashapon_price <= Singleton<NetManager>.Instance.db.status().money ){
			retBool = true;
		}else{
			Debug.Log("* not EnoughMoney" + money + "/" + gashapon_price );
		}
		return retBool;
	}

	/// <summary>
	/// Copies the fields other code reads, so they match the stored entry until the next selection
	/// or OnDestroy.
	/// </summary>
	public static void setSelectedGashapon( BinaryLoader.shop_list_struct0 gD ) {
		sData = gD;
		gashapon_id = gD.id;
		gashapon_price = gD.price;
		gashapon_productId = gD.product_id;
	}

	// -----------------------
	// on notice
	public static void DidReceiveResponse (BinaryLoader.shop_list_data ret ) {
		data = ret;
 		didReceive = true;
	}

	public void Start () {
		AutoFilter.activate = true;

		// A list stored before this object started would otherwise wait for another response,
		// since didReceive may already have been cleared.
		if(data.products != null){
			didReceive = true;
		}
	}

////////////////////////////////////////////////////////////////////////////////
// response
////////////////////////////////////////////////////////////////////////////////
	public void Update () {
		if( didReceive ){
			didReceive = false;

			fill();
		}
	}

////////////////////////////////////////////////////////////////////////////////
// fill
////////////////////////////////////////////////////////////////////////////////
	public void fill(){
		// The panel is placed under the object found by the name "TextBgPanel"; the lookup fails
		// if no such object is active.
		content = Singleton<PrefabPool>.Instance.AddTo("GashaponMenuContent", GameObject.Find("TextBgPanel").transform, Vector3.one, Vector2.zero );
		// Kept as the submenu, as the other submenus are, so that HideSubMenu finds it.
		Singleton<PrefabPool>.Instance.KeepHandle(content, "submenu");
		content.SendMessage("fill");
	}

////////////////////////////////////////////////////////////////////////////////
// destroy
////////////////////////////////////////////////////////////////////////////////
	public void HidePanel () {
		if(content!=null){
			// Sends HidePanel to every object under the panel's parent, which reaches each
			// GashaView's HidePanel.
			content.parent.BroadcastMessage("HidePanel");
		}
	}

	public void OnDestroy () {
		if(content!=null){
			Destroy(content.gameObject);
		}

		// Only id and price are reset; productId, sData and slider_position keep their values.
		gashapon_id = 0;
		gashapon_price = 0;
	}

	public void OnMenuClose () {
	}
}
