/*
 * Fills a list entry's name label from the unit table row at index sequence, kept in unitData, and
 * routes its button messages: "1" goes back one menu page and "2" opens the unit detail page; any
 * other value does nothing.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class List_piece : MonoBehaviour
{
	public UILabel lblName;
	public UILabel lblLevel;
	public UISprite image;
	public UISprite detail;
	public GenericButton btn_image;
	public GenericButton btn_detail;
	public UISprite type;
	
	private BinaryLoader.db_units_struct1 unitData;
	private int unitId;
	private int unitType;
	
	public virtual void FillData (int sequence)
	{
		unitData = Singleton<NetManager>.Instance.db.units()[sequence];
		lblName.text = unitData.name;
	}
	
	public virtual void OnButtonPressed (string act_type)
	{
		switch (UnityBuiltins.parseInt(act_type))
		{
			case 1:
				MenuPage.Back();
				break;
			case 2:
				MenuPage.Instantiate(MENUPAGE_TYPE.DETAIL_UNIT);
				break;
		}
	}
	
	public virtual void SetSelected ()
	{
	}
	
	public virtual void Main ()
	{
	}
}
