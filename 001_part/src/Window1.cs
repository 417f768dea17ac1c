/*
 * Resizes a window from a size code. Each heightAdjust transform's y scale is set to the chosen
 * height plus the offset. Each yPosAdjust transform is moved to minus that height.
 */
using UnityEngine;

[System.Serializable]
public class Window1 : MonoBehaviour
{
	public int win_offset;
	public Transform[] heightAdjust;
	public Transform[] yPosAdjust;
	public int[] heightSet;
	public int index;
	public UISprite bgSheet1;
	
	public Window1()
	{
	}
	
	public void Awake()
	{
		// Heights for the size codes "s", "m", "l"/"default" and "ll", in that order. The default
		// index 2 selects 500.
		heightSet 	= new int[]{180, 400, 500, 640};
		win_offset 	= 15;
		index		= 2;
	}
	
	public void Start()
	{
	}
	
	public void Update()
	{
	}
	
	public void resize(string size)
	{
		// "auto", empty or null leave the window unchanged.
		if (size == "auto" || size == string.Empty || size == null) return;
		
		if (size == "s") 		index = 0;
		else if (size == "m") 	index = 1;
		else if (size == "l") 	index = 2;
		else if (size == "default") 	index = 2;
		else if (size == "ll") 	index = 3;
		else Debug.Log("! resize no selected ! need check !");
		
		foreach(Transform ui in heightAdjust)
		{
			// Example: "m" gives 400 + 15 = 415 as the y scale, and the y position becomes -400.
			int height = heightSet[index] + win_offset;
			Vector3 vectorSet = ui.localScale;
			vectorSet.y = height;
			ui.localScale = vectorSet;
		}
		
		foreach(Transform uaa in yPosAdjust)
		{
			uaa.localPosition = new Vector3(uaa.localPosition.x, (heightSet[index] * (-1)), uaa.localPosition.z); // ウィンドウタイトルは　heightset の定数をそのまま採用する。
		}
	}
	
	public void switchDispBGSheet(bool b)
	{
		bgSheet1.gameObject.SetActive(b);
	}
	
	public void OnMenuClose()
	{
		switchDispBGSheet(false);
	}
}
