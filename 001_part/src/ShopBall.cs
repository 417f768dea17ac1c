/*
 * Shop page whose Start sets HudManager's focus callback and starts a connection coroutine.
 * DidReceiveResponse stores the returned product list in a static and calls Fill. Fill clones the
 * row template once per product, sends each clone its index through FillData, and then repositions
 * the table. In OnPressBtn, "0" runs a modal action and "1" does nothing.
 */
using UnityEngine;

[System.Serializable]
public class ShopBall : MonoBehaviour
{
	public UITable lst_table;
	public Transform lst_template;

	
	public static BinaryLoader.shop_list_data data;
	public static BinaryLoader.shop_list_struct0 selected;
	public static bool gameover;

	public ShopBall()
	{
	}
	
	static ShopBall()
	{
	}
	
	public void DidReceiveResponse(BinaryLoader.shop_list_data ret)
	{
		// Stored before Fill, because Fill and the rows it creates read from this static.
		data = ret;
		Fill();
	}
	
	public void Start()
	{
		Singleton<HudManager>.Instance.callbackOnFocus = (HUD_CALLBACK)16;

		StartCoroutine(Singleton<HudManager>.Instance.RequestConnection((CONNECTION_TYPE)23, (HUD_STATE)0, LOADING_TYPE.NONE));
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
			// Rows sit at z -0.1, while the serial and story lists use -1.
			item.localPosition 		= new Vector3(item.localPosition.x,item.localPosition.y,-0.1f);
			item.gameObject.SetActive(true);
			item.name 				= i + "item";
			item.SendMessage("FillData", i);
		}
		lst_table.Reposition();
	}

	public void OnPressBtn(string act_type)
	{
		// act_type arrives as text, for example "0", and is parsed to an int.
		int item = UnityScript.Lang.UnityBuiltins.parseInt(act_type);
		int num = item;
		if (num == 0)
		{
			Singleton<ModalManager>.Instance.Execute((BUTTON_ACTION)48);
		}
		else if (num == 1)
		{
		}
	}
}
