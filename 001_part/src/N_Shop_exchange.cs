/*
 * Confirms exchanging balls for money: the ball label shows ShopMoney.selected.price and the money
 * label shows its product_amount. HudManager.transition is set true on close and false on destroy,
 * guarded by a check that the HudManager instance exists. Escape hides the modal.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class N_Shop_exchange : MonoBehaviour
{
	public GenericButton btn_red_yes;
	public GenericButton btn_blue_no;
	public UILabel lbl_ball;
	public UILabel lbl_zeni;
	public virtual void Start()
	{
		lbl_ball.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("×", Convert.ToInt32(ShopMoney.selected.price)), "個");
		lbl_zeni.text = RuntimeServices.op_Addition(Convert.ToInt32(ShopMoney.selected.product_amount), "銭");
	}

	public virtual void OnClose()
	{
		Singleton<HudManager>.Instance.transition = true;
	}

	public virtual void OnDestroy()
	{
		if (Singleton<HudManager>.Instance != null)
		{
			Singleton<HudManager>.Instance.transition = false;
		}
	}

	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Singleton<ModalManager>.Instance.Hide();
		}
	}

	public virtual void Main()
	{
	}
}
