/*
 * Runs the serial-code entry screen for the campaign picked in SerialListMenu. Init copies that
 * selection and loads the campaign banner. Update polls the typed text each frame and turns the OK
 * button on only while its length is within the allowed range. OnPressBtn stores the campaign id
 * and serial in statics and then runs a modal action. The static DidReceiveResponse reads the
 * server reply, builds a message from its result code (listing the presents on success), returns
 * to the previous page and shows the message in a one-button popup.
 */
using UnityEngine;

[System.Serializable]
public class SerialInput : MonoBehaviour
{
	public UITexture bTexture;
	public UILabel lbl_serial;
	public GenericButton btn_OK;
	
	/// <summary>
	/// Inclusive length bounds for the typed serial, set in the constructor to 2 and 30.
	/// </summary>
	private int minimumLength;
	private int maximumLength;
	private bool isAvailable;

	private string lbl_input;
	
	public static int campaign;
	public static string serial;

	/// <summary>
	/// Last reply, assigned in DidReceiveResponse before GetName reads its presents.
	/// </summary>
	public static BinaryLoader.serial_used_data data;
	public static string resultString;
	/// <summary>
	/// 0 when the result code is 0, and 1 for every other code.
	/// </summary>
	public static int btnColor;
	
	private int select_id;
	private string select_imgUrl;
	
	private YuGUI yu;

	public SerialInput()
	{
		minimumLength 	= 2;
		maximumLength 	= 30;
	}
	 
	public void Awake()
	{
		yu 			= transform.GetComponent("YuGUI") as YuGUI;
	}

	public void Start()
	{
		Init();
	}

	public  void Init()
	{
		isAvailable = true;
		// Reads statics that SerialListMenu sets, so a campaign must be chosen there before this
		// page starts.
		select_id 	= SerialListMenu.select_id;
		select_imgUrl 	= SerialListMenu.select_imgUrl;
		
		lbl_serial.text = string.Empty;
		StartCoroutine(yu.setBanner(bTexture, Singleton<NetManager>.Instance.rootUrl + select_imgUrl));
	}

	public  void Update()
	{
		// Example: "A" (length 1) disables OK, "AB" (2) enables it, and 31 characters disable it
		// again.
		int len		= UnityScript.Lang.Extensions.get_length(lbl_serial.text);
		
		if (len >= minimumLength && len <= maximumLength)
		{
			isAvailable = true;
			btn_OK.SetAvailable(true);
		}
		else if (len < minimumLength || len > maximumLength)
		{
			isAvailable = false;
			btn_OK.SetAvailable(false);
		}
	}
	
	public void OnPressBtn()
	{
		// The campaign id and text are captured at the moment of the press, not when the reply
		// arrives.
		campaign 	= select_id;
		serial 		= lbl_serial.text;
		Singleton<ModalManager>.Instance.Execute((BUTTON_ACTION)41);
	}
	
	/// <summary>
	/// Treats the first element of NetManager.output as the reply. Codes 1 to 5 and 99 each have
	/// their own message. Any other nonzero code is logged and gets the same text as code 3.
	/// </summary>
	public static void DidReceiveResponse()
	{
		data = (BinaryLoader.serial_used_data)Singleton<NetManager>.Instance.output[0];
		if (data.result == 0)
		{	
			resultString = ("シリアルコードを受け付けました。\n「" 
							+ GetName() 
							+ "」\nをプレゼントボックスに送りました。");
			btnColor = 0;
		}
		else if (data.result == 1)
		{
			resultString = "桁数が一致しませんでした。(数字のみ入力)";
			btnColor = 1;
		}
		else if (data.result == 2)
		{
			resultString = "入力されたシリアルコードは既に使用されています。";
			btnColor = 1;
		}
		else if (data.result == 3)
		{
			resultString = "無効なシリアルコードです。";
			btnColor = 1;
		}
		else if (data.result == 4)
		{
			resultString = "このキャンペーンが終了致しました。";
			btnColor = 1;
		}
		else if (data.result == 5)
		{
			resultString = "すでに報酬は受け取り済みです。";
			btnColor = 1;
		}
		else if (data.result == 99)
		{
			resultString = "予期しないエラー";
			btnColor = 1;
		}
		else
		{
			Debug.Log(data.result);
			resultString = "無効なシリアルコードです。";
			btnColor = 1;
		}
		
		// Leaves the entry page first, then shows resultString in the popup.
		MenuPage.Back();
		Singleton<ModalManager>.Instance.GenericPopupOneButton(string.Empty, 
																resultString, (TEXT)9, 
																(BUTTON_ACTION)1);
	}
	
	/// <summary>
	/// Builds one line per present: the name and a space, then a suffix picked by type. Type 0 gets
	/// the item text looked up through Utils.ITEM_INDEX[id] plus "(x amount)". Type 1 gets the
	/// amount and a currency word. Type 2 gets only "(x amount)". Other types get no suffix. For
	/// example, presents A (type 1, 100) and B (type 2, 3) give "A 100銭\nB (x 3)". An empty list
	/// returns null.
	/// </summary>
	public static string GetName()
	{
		string preName = null;
		int jLen0 = data.presents.Length;
		for (int j = 0; j < jLen0; j++)
		{
			int type 		= data.presents[j].type;
			int id 	 		= data.presents[j].id;
			string name 	= data.presents[j].name;
			int amount 		= data.presents[j].amount;

			// A newline goes before every entry but the first, so there is no trailing newline.
			if (j > 0) preName = preName + "\n";
			preName = preName + name + " ";
			
			if (type == 0)
			{
				preName = (preName 
						   + Text.Get(System.Convert.ToInt32(Utils.ITEM_INDEX[id]))
						   + "(x " +  amount + ")");
			}
			else if (type == 1)
			{
				preName = preName + amount + "銭";
			}
			else if (type == 2)
			{
				preName = preName + "(x " +  amount + ")";
			}
		}
		return preName;
	}
}
