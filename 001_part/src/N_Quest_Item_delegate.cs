/*
 * Handles messages from the item-set screen. OnCallWindowSW swaps the two windows, with true
 * showing b_window and hiding a_window. Both go-back and go-next destroy the two windows and hide
 * the modal; go-next then also starts the quest battle through ModalManager. The other handlers
 * are empty.
 */
using System;
using UnityEngine;
[Serializable]
public class N_Quest_Item_delegate : MonoBehaviour
{
	public GameObject a_window;
	public GameObject b_window;
	public virtual void OnCallWindowSW(bool sw)
	{
		a_window.gameObject.SetActive(!sw);
		b_window.gameObject.SetActive(sw);
	}

	public virtual void OnCallGoBackSC()
	{
		UnityEngine.Object.Destroy(a_window);
		UnityEngine.Object.Destroy(b_window);
		Singleton<ModalManager>.Instance.Hide();
	}

	public virtual void OnCallGoNextSC()
	{
		UnityEngine.Object.Destroy(a_window);
		UnityEngine.Object.Destroy(b_window);
		Singleton<ModalManager>.Instance.Hide();
		Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.QUEST_BATTLE_START);
	}

	public virtual void OnOpen()
	{
	}

	public virtual void OnFocus()
	{
	}

	public virtual void OnClose()
	{
	}

	public virtual void Layer()
	{
	}

	public virtual void Main()
	{
	}
}
