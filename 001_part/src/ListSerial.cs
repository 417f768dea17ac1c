/*
 * Campaign banner row. FillData takes an index into SerialListMenu.data.campaigns, keeps the
 * campaign's id and banner path, and starts a coroutine that loads the banner into the texture.
 * Pressing the row copies the id and path into SerialListMenu's static selection and opens the
 * serial input page.
 */
using UnityEngine;
using System;

[Serializable]
public class ListSerial : MonoBehaviour
{
	public UITexture			bTexture;						// バナー
	public GenericButton		lst_btn;						// ボタン

	private int					list_sequence;					// リストのシーケンス
	private int					id;								// リストのユニークID
	private string				imgUrl;							// リスト用バナーのURL

	private YuGUI				yu;								// yugui用スクリプト


	public void Awake()
	{
		yu					= (YuGUI)( transform.GetComponent( "YuGUI" ) );			// yugui用スクリプト
	}


	public void Start()
	{
	}

	// ----------------------------------------------------------------
	// -- インスタンスしたら --------------------------------------------
	// ----------------------------------------------------------------
	public void Init()
	{
	}

	// ----------------------------------------------------------------
	// -- データでフィル ----------------------------------------------
	// ----------------------------------------------------------------
	public void FillData( int sequence )
	{
		list_sequence		= sequence;
		// The button carries the row index as its message string.
		lst_btn.customMessage	= "" + list_sequence;

		BinaryLoader.serial_getlist_struct0 serial_rD = SerialListMenu.data.campaigns[ list_sequence ];
		id					= serial_rD.id;
		imgUrl				= serial_rD.banner;
		// The URL is the network root joined directly to the banner path; the coroutine runs on
		// this component, so it stops if the row is destroyed.
		StartCoroutine(yu.setBanner(bTexture, NetManager.Instance.rootUrl + imgUrl));
	}

	// ----------------------------------------------------------------
	// -- ボタン押下時の処理 ------------------------------------------
	// ----------------------------------------------------------------
	public void OnPressBtn( string act_type )
	{
		int _act_type		= int.Parse( act_type );

		// The selection is written before the input page is created.
		SerialListMenu.select_id		= id;
		SerialListMenu.select_imgUrl	= imgUrl;
		var _mm				= MenuPage.Instantiate( MENUPAGE_TYPE.SERIAL_INPUT );
	}
}
