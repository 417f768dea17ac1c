/*
 * Currency-shop page built like ShopBall, but with its own focus callback and connection type.
 * DidReceiveResponse stores the list and fills one row per product, each sent its index. In
 * OnPressBtn, "0" goes back one page and "1" does nothing.
 */
using UnityEngine;

[System.Serializable]
public class ShopMoney : MonoBehaviour
{
	public UITable lst_table;
	public Transform lst_template;

	
	public static BinaryLoader.shop_list_data data;
	public static BinaryLoader.shop_list_struct0 selected;

	public ShopMoney()
	{
	}
	
	public void DidReceiveResponse(BinaryLoader.shop_list_data ret)
	{
		// Fill reads this static, so it must be set first.
		data = ret;
		Fill();
	}
	
	public void Start()
	{
		Singleton<HudManager>.Instance.callbackOnFocus = (HUD_CALLBACK)17;
		
		StartCoroutine(Singleton<HudManager>.Instance.RequestConnection((CONNECTION_TYPE)24, (HUD_STATE)0, LOADING_TYPE.NONE));
	}
	
	public  void Init()
	{
	}
	
	public  void Fill()
	{
		int len = data.products.Length;
		for (int i = 0; i < len; i++)
		{
			Transform item 			= (Transform)Object.Instantiate(lst_template);
			item.parent 			= lst_table.transform;
			item.localScale  		= Vector3.one;
			// Example: three products give rows "0item", "1item" and "2item" at z -0.1.
			item.localPosition 		= new Vector3(item.localPosition.x,item.localPosition.y,-0.1f);
			item.gameObject.SetActive(true);
			item.name 				= i + "item";
			item.SendMessage("FillData", i);
		}
		lst_table.Reposition();
	}
	
	public void OnPressBtn(string act_type)
	{
		int item = UnityScript.Lang.UnityBuiltins.parseInt(act_type);
		int num = item;
		if (num == 0)
		{
			MenuPage.Back();
		}
		else if (num == 1)
		{
		}
	}
}
