/*
 * Shows SerialInput.resultString with one of two buttons, chosen by SerialInput.btnColor: 0 shows
 * red, and any other value shows blue. Any button press hides the modal, whatever action it
 * carries.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class N_SerialInput : MonoBehaviour
{
	public UILabel lblLevel;
	public GenericButton btn_red;
	public GenericButton btn_blue;
	public virtual void Start()
	{
		Init();
	}

	public virtual void Init()
	{
		btn_red.gameObject.SetActive(true);
		btn_blue.gameObject.SetActive(false);
		// Red is made visible first, then FillData decides the final button from btnColor.
		FillData(SerialInput.resultString, SerialInput.btnColor);
	}

	public virtual void FillData(string text, int btnColor)
	{
		lblLevel.text = text;
		if (btnColor == 0)
		{
			btn_red.gameObject.SetActive(true);
			btn_blue.gameObject.SetActive(false);
		}
		else
		{
			btn_red.gameObject.SetActive(false);
			btn_blue.gameObject.SetActive(true);
		}
	}

	public virtual void OnPressBtn(BUTTON_ACTION act)
	{
		Singleton<ModalManager>.Instance.Hide();
	}

	public virtual void Main()
	{
	}
}
