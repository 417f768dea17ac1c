/*
 * Runs the quest-start screen footer and its buttons. Start sets isAvalable back to true, caches
 * money and jewel from the net database status, and fills the footer with the friend unit's image,
 * level, name and description. Button messages reach quest start, equip or back only while the
 * static isAvalable flag is true, which other code can clear through setAvailable. Destroying the
 * screen resets Header.temporaryCost to zero.
 */
using UnityEngine;

[System.Serializable]
public class QuestItemSelection : MonoBehaviour {
    
    [System.NonSerialized]
    public static bool isAvalable = true;
    public static void setAvailable (bool b) { isAvalable = b; }
	
	public Transform summon;//未使用
	public Transform hp;//未使用
	public Transform chain;//未使用
	public Transform effect;//未使用
	public UILabel lbl_price_chain_auto;//未使用
	public UILabel lbl_price_chain_expand;//未使用
	public UILabel lbl_price_exp_up;
	public Transform grp_foot_sub;
	
	private bool chain_auto_flg;
	private bool chain_expand_flg;
	private bool exp_up_flg;
	private int money;
	private int jewel;
	
	public virtual void Start () {
		isAvalable = true;
		chain_auto_flg = false;
		chain_expand_flg = false;
		exp_up_flg = false;
		money = Singleton<NetManager>.Instance.db.status().money;
		jewel = Singleton<NetManager>.Instance.db.status().jewel;
		var d = Singleton<NetManager>.Instance.friendData;
		wrirteFootSubWin(Singleton<NetManager>.Instance.friendData);
	}
	
	public virtual void Reload () {
		money = Singleton<NetManager>.Instance.db.status().money;
		jewel = Singleton<NetManager>.Instance.db.status().jewel;
	}
	
	public virtual void OnDestroy () {
		// clear the amount of cost
		Header.temporaryCost = 0;
	}
    
	public virtual void UpdateContent (bool init) { }
	
	/// <summary>
	/// The nested if puts all three branches under the isAvalable check; any other message does
	/// nothing.
	/// </summary>
	public virtual void OnButtonPressed (string message) {
		if (isAvalable)
			if (message == "validate")
				Singleton<HudManager>.Instance.questStartWithCheck();
			else if (message == "equip")
				Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.EQUIP);
			else if (message == "back")
				Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.SELECT_SEASON_PARTNER_MENU);
	}
	
	/// <summary>
	/// Returns true when the selected quest's AP cost is at most the current AP, e.g. cost 10 with
	/// 10 AP passes and cost 11 fails.
	/// </summary>
	public virtual bool CheckAPAmount () {
		if (HudManager.selected_quest_ap > Singleton<NetManager>.Instance.db.GetCurrentAP())
			return false;
		else
			return true;
	}
	
	private void wrirteFootSubWin(UnitDescriptor d){//ペット
		// Each lookup follows a fixed child path under 3_Content/Texts, and the level shown is
		// d.level+1, so a stored 0 appears as 1.
		Transform foot_sub = (grp_foot_sub.transform.FindChild("3_Content").FindChild("Texts")).GetComponent("Transform") as Transform;
		((foot_sub.transform.FindChild("20_size_pet").FindChild("20_img_pet")).GetComponent("UISprite") as UISprite).spriteName = "" + d.unit_id;//ペット画像
		((foot_sub.transform.FindChild("21_info_LV").FindChild("1_lbl_LV_now")).GetComponent("UILabel") as UILabel).text = "" + (d.level+1);//レベル
		((foot_sub.transform.FindChild("22_lbl_user_name")).GetComponent("UILabel") as UILabel).text = "" + d.name;//ペット名
		((foot_sub.transform.FindChild("25_lbl_sk_explain")).GetComponent("UILabel") as UILabel).text = "" + d.spirit_description;//詳細
	}
	
	public virtual void Main () {}
}
