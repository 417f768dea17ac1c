/*
 * Gacha info banner row: FillData starts a coroutine that loads into the texture a picture whose
 * URL NetManager builds from the selected gashapon product id and a number counted from 1.
 */
using UnityEngine;
using System;

[Serializable]
public class List_Gasha_info : MonoBehaviour
{
	public UITexture		bTexture;				// テクスチャ
	
	private YuGUI			yu;										// yugui用スクリプト

	// ----------------------------------------------------------------
	// -- Awake -------------------------------------------------------
	// ----------------------------------------------------------------
	public void Awake()
	{
		// YuGUI on the same object, which runs the banner load.
		yu					= (YuGUI)( transform.GetComponent( "YuGUI" ) );			// yugui用スクリプト
	}
	
	// ----------------------------------------------------------------
	// -- Start -------------------------------------------------------
	// ----------------------------------------------------------------
	public void Start()
	{
	}

	// ----------------------------------------------------------------
	// -- データでフィル ----------------------------------------------
	// ----------------------------------------------------------------
	public void FillData( int seq )
	{
		// The image number is the row index plus one, so row 0 asks for image 1; the coroutine
		// stops if this row is destroyed.
		StartCoroutine(yu.setBanner(bTexture, NetManager.Instance.getGashaponSubURL_afew((int)GashaponMenu.sData.product_id,seq+1)));
	}
}
