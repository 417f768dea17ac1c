/*
 * Confirms a ball purchase, with the labels taken from ShopBall.selected's amount and price.
 * HudManager.transition is set true when the window closes and false when it gains focus or is
 * destroyed. Escape hides the modal.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class N_Shop_buyBall : MonoBehaviour
{
	public GenericButton btn_red_yes;
	public GenericButton btn_blue_no;
	public UILabel lbl_object;
	public UILabel lbl_price;
	private YuGUI yu;
	public virtual void OnClose()
	{
		Singleton<HudManager>.Instance.transition = true;
	}

	public virtual void OnDestroy()
	{
		// The destroy path checks that HudManager still exists before clearing its transition
		// flag.
		if (Singleton<HudManager>.Instance != null)
		{
			Singleton<HudManager>.Instance.transition = false;
		}
	}

	public virtual void OnFocus()
	{
		Singleton<HudManager>.Instance.transition = false;
	}

	public virtual void Awake()
	{
		yu = (YuGUI)((Component)((Component)this).transform).GetComponent("YuGUI");
	}

	public virtual void Start()
	{
		lbl_object.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("x", Convert.ToInt32(ShopBall.selected.product_amount)), "個");
		lbl_price.text = RuntimeServices.op_Addition("￥", Convert.ToInt32(ShopBall.selected.price));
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
