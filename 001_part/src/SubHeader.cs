/*
 * Header holding a title label and sprite. Awake caches the YuGUI helper from the same object.
 */
using UnityEngine;

[System.Serializable]
public class SubHeader : MonoBehaviour
{
	public UILabel lbl_title;
	public UISprite spr_title;
	
	private YuGUI yu;
	
	public SubHeader()
	{
	}
	
	public void Awake()
	{
		yu = transform.GetComponent("YuGUI") as YuGUI;
	}
	
	public  void switchDisp(bool bl)
	{
	}
}
