/*
 * Footer for sub-menus. setType stores a one-letter mode, and the next Update runs the setup for
 * that mode. The code then clears the mode, so each setType is handled only once. type_latetime
 * records the previous mode and decides whether a setup runs at all. Reload writes the jewel and
 * money values from NetManager's status into comma-formatted labels. The press handlers pass their
 * action to ModalManager, and OnPressBack first checks for an EquipMenu sibling.
 */
using UnityEngine;

[System.Serializable]
public class SubFooter 	: MonoBehaviour
{
	public Transform 		sprit1;
	public Transform 		sprit2;
	public GenericButton 	btn_back;
	public GenericButton 	btn_equip;
	public GenericButton 	btn_friend;
	public GenericButton 	btn_gashapon;
	public GenericButton 	btn_shop;
	public Transform		info_maga;
	public Transform		info_zeni;
	public UILabel 			lbl_maga_amount;
	public UILabel 			lbl_zeni_amount;

	private YuGUI yu;
	
	/// <summary>
	/// Pending mode ("n", "s", "g", "c"). It is cleared to empty after one Update.
	/// </summary>
	private string 			type;
	/// <summary>
	/// Mode handled last; null until the first one.
	/// </summary>
	private string			type_latetime;
	
	public SubFooter()
	{
	}
	
	public void Awake()
	{
		yu = transform.GetComponent("YuGUI") as YuGUI;
	}
	
	public void Start()
	{
	}
	
	public void Update()
	{
		if (type == "n")
		{
			if (ck_typeState(type))
			{
				setDefault();
			}
		}
		else if (type == "s")
		{
			// Unlike the other modes, "s" always runs its setup and reload, with no check against
			// the previous mode.
			setShopSetting();
			cycle_typeState(type);
			Reload();
		}
		else if (type == "g")
		{
			if (ck_typeState(type))
			{
				setGashaponSetting();			
			}
			// Runs even when ck_typeState returned false, so "g" always refreshes the currency
			// labels.
			Reload();
		}
		else if (type == "c")
		{
			if (ck_typeState(type)) setCharasetSetting();			
		}
	}
	
	public void setType(string ty)
	{
		type = ty;
	}
	
	/// <summary>
	/// Returns true only if ty equals the previous mode or there was none, and it records ty in
	/// either case. Example: previous "s", then setType("n"): this returns false, so setDefault is
	/// skipped. A second setType("n") then returns true.
	/// </summary>
	public bool ck_typeState(string ty)
	{
		bool result = false;

		if (ty == type_latetime) result = true;
		else if (type_latetime == null) result = true;
		cycle_typeState(ty);
		
		return result;
	}
	
	public void cycle_typeState(string ty)
	{
		type = string.Empty;
		type_latetime = ty;
	}
	
	public void setDefault()
	{
		Debug.Log("*  SubFooter _ setDefault :");
		yu.switchDisp(btn_back, true);
	}
	
	public void setCharasetSetting()
	{
		Debug.Log("*  SubFooter _ setCharasetSetting :");
		yu.switchDisp(btn_back, true);
	}
	
	public void setGashaponSetting()
	{
		Debug.Log("*  SubFooter _ setGashaponSetting :");
		yu.switchDisp(btn_back, true);
	}
	
	public void setShopSetting()
	{
		Debug.Log("*  SubFooter _ setShopSetting :");
		yu.switchDisp(btn_back, true);
	}
	
	public  void Reload()
	{
		BinaryLoader.db_status_struct0 status;
		status = new BinaryLoader.db_status_struct0();
		
		status = Singleton<NetManager>.Instance.db._status.status;
		
		// Values are converted to int and then formatted with commas, for example 12345 becoming
		// "12,345".
		lbl_maga_amount.text = yu.addComma(string.Empty + System.Convert.ToInt32(status.jewel));
		lbl_zeni_amount.text = yu.addComma(string.Empty + System.Convert.ToInt32(status.money));
	}

	public  void OnPressBtn(BUTTON_ACTION act)
	{
		Singleton<ModalManager>.Instance.Execute(act);
	}
	
	public  void OnPressBack()
	{
		// If the parent has a child named "EquipMenu", a notice popup appears instead of the back
		// action.
		if (transform.parent.FindChild("EquipMenu"))
			Singleton<ModalManager>.Instance.GenericPopupOneButton(string.Empty, "1つ以上 使用できるキャラセットを作ってください。", (TEXT)25, (BUTTON_ACTION)1);
		else Singleton<ModalManager>.Instance.Execute((BUTTON_ACTION)22);
	}
}
