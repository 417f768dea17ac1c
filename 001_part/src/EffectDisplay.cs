/*
 * Hides every child object while any enabled check is true (a modal or message box is open, the
 * HUD has a front filter, or the HUD open factor is above zero) and shows them again once all
 * enabled checks are false. show keeps the last state, so children are toggled only when that
 * state changes, not every frame.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class EffectDisplay : MonoBehaviour
{
	private bool show = true;

	public bool checkModal = true;

	public bool checkFilter = true;

	public bool checkOpenFactor = true;

	private bool _e;

	private int _i;

	public virtual void Update()
	{
		// _e starts false each frame, and each enabled block can only turn it on, never off.
		_e = false;
		if (checkModal)
		{
			EffectDisplay effectDisplay = this;
			bool flag = _e;
			if (!flag)
			{
				flag = ModalManager.activated;
			}
			if (!flag)
			{
				flag = MsgBox.activated;
			}
			effectDisplay._e = flag;
		}
		if (checkFilter)
		{
			EffectDisplay effectDisplay = this;
			bool flag = _e;
			if (!flag)
			{
				flag = Singleton<HudManager>.Instance.frontFilter != null;
			}
			effectDisplay._e = flag;
		}
		if (checkOpenFactor)
		{
			EffectDisplay effectDisplay = this;
			bool flag = _e;
			if (!flag)
			{
				flag = Singleton<HudManager>.Instance.openFactor > 0;
			}
			effectDisplay._e = flag;
		}
		if (show && _e)
		{
			for (_i = 0; _i < base.transform.childCount; _i++)
			{
				base.transform.GetChild(_i).gameObject.SetActive(false);
			}
			show = false;
		}
		else if (!show && !_e)
		{
			for (_i = 0; _i < base.transform.childCount; _i++)
			{
				base.transform.GetChild(_i).gameObject.SetActive(true);
			}
			show = true;
		}
	}

	public virtual void Main()
	{
	}
}
