/*
 * Menu page whose Start calls Init, which calls Fill, which has an empty body. In OnPressBtn, "0"
 * opens the SHOP_MONEY page; any other value does nothing.
 */
using UnityEngine;

[System.Serializable]
public class ShopMenuBall : MonoBehaviour
{
	public UILabel val_maga_amount;
	public UILabel val_maga_zeni;
	public UITable table_list;
	public Transform template;
	public BinaryLoader.db_units_data data;
	
	public ShopMenuBall()
	{
	}

	public void Start()
	{
		Init();
	}

	public  void Init()
	{
		Fill();
	}

	public  void Fill()
	{
		
	}

	public  void OnPressBtn(string act_type)
	{
		int item = UnityScript.Lang.UnityBuiltins.parseInt(act_type);
		int num = item;
		if (num == 0)
		{
			MenuPage.Instantiate(MENUPAGE_TYPE.SHOP_MONEY);
		}
		else if (num == 1)
		{
		}
	}
}
