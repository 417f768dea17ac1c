/*
 * Runs the invite code screen. Start clears the code, loads a banner from the invite URL and, if
 * the user is already invited, hides root and moves the banner up. Update enables OK only for
 * codes of 2 to 30 characters. OnPressBtn stores the code in static fields and runs
 * FRIEND_INVITE_INPUT, and the static DidReceiveResponse reads NetManager.output[0], builds the
 * result message, goes back a page and shows a one-button popup.
 */
using UnityEngine;
using static BinaryLoader;

[System.Serializable]
public class InviteMenu : MonoBehaviour
{
	public UITexture bTexture;
	public UILabel	lbl_code;
	public GenericButton btn_OK;
	public Transform root;
	
	private int		minimumLength =2;
	private int		maximumLength =30;
	private bool	isAvailable;
	
	string		lbl_input;	// 入力されたフレンド申請文字列
	int			select_id;	// 選択された候補のId
	string		select_imgUrl;	//選択された候補のURL
	YuGUI yu;
	
	[System.NonSerialized]
	public static int campaign;
	[System.NonSerialized]
	public static string input_id;// フレンド申請に使用
	
	[System.NonSerialized]
	public static friend_invited_data data;
	[System.NonSerialized]
	public static string resultString;
	[System.NonSerialized]
	public static int btnColor;
	
	public static void DidReceiveResponse()
	{
		data = (friend_invited_data) Singleton<NetManager>.Instance.output[0];
		// A reward means the code was accepted: the message names it and btnColor is 0; with no
		// reward, the ID is reported as invalid and btnColor is 1.
		if((object)data.reward != null) {
			resultString = "プレゼントボックスに\n「" + InviteMenu.GetName() + "」を送りました。";
			btnColor = 0;	// 召喚ボタン
		}else {
			resultString = "無効なIDです。";
			btnColor = 1;	// フレボタン
		}
		MenuPage.Back();
		Singleton<ModalManager>.Instance.GenericPopupOneButton(string.Empty, resultString, TEXT.FRIEND_INVITE_2, BUTTON_ACTION.BACK_GACHA);
	}
	
	public virtual void Awake()
	{
		yu = (YuGUI)transform.GetComponent("YuGUI");
	}
	
	// Use this for initialization
	public virtual void Start () {
		Init();
		Prepare();
	}
	
	public virtual void Init()
	{
		isAvailable = true;
		lbl_code.text = string.Empty;
		StartCoroutine(yu.setBanner(bTexture,Singleton<NetManager>.Instance.getInviteURL()));
	}
	
	/// <summary>
	/// Type 0 gives an item name found through ITEM_INDEX with the amount, type 1 gives the amount
	/// with a currency sign, and type 2 gives the reward's own name; any other type gives null.
	/// </summary>
	public static string GetName() {		
		int t = data.reward.type;
		int i = data.reward.id;
		int a = data.reward.amount;
		
		string jousi = null;
		if (t == 0) jousi = Text.Get((int)Utils.ITEM_INDEX[i]) + "(x " + a + ")";
		else if (t == 1) jousi = a + "銭";
		else if (t == 2) jousi = data.reward.name + "(x " + a + ")";
		
		return jousi;
	}
	
	public virtual void Update()
	{
		//テキスト長さに応じてボタンを切り替える
		int textLength	=	lbl_code.text.Length;
		// The two branches cover every length, so the button state is set again on every frame.
		if( minimumLength <= textLength && textLength <= maximumLength)
		{
			isAvailable	=	true;
			btn_OK.SetAvailable( true );
		}else if(textLength < minimumLength || maximumLength < textLength) {
			isAvailable = false;
			btn_OK.SetAvailable( false );
		}
	}
	
	public virtual void OnPressBtn() {
		// campaign is set to a fixed value together with the entered code, and the request is made
		// from the static fields.
		campaign	=	1234;
		input_id	=	lbl_code.text;
		Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.FRIEND_INVITE_INPUT);
	}
	
	//招待設定の情報から、設定する
	//受け取り済みでは、経路ID、画像の位置を詰める
	public virtual void Prepare()
	{
		if(Singleton<NetManager>.Instance.db.user().invited == 1) {
			root.gameObject.SetActive(false);
			
			// When the invite section is hidden, the banner moves to y 284 to fill the space.
			int pos = 284;
			Vector3	basePos	=	bTexture.transform.localPosition;
			basePos.y	=	pos;
			bTexture.transform.localPosition = basePos;
		}
	}
	
	public virtual void Reload() {
		Prepare();
	}
	
	/// <summary>
	/// isPressed is not checked, so the page opens whatever value is passed.
	/// </summary>
	public virtual void OnPress(bool isPressed)
	{
		Singleton<NetManager>.Instance.OpenInvitePage();
	}
}
