/*
 * Runs a three-tab friends screen: the friend list, incoming requests and search. Static callbacks
 * store server replies and raise static flags. Update then clears one flag per frame, in a fixed
 * priority order, and runs the matching handler, which rebuilds rows from a template or removes
 * one row. Approve, dissolve, reject and request each record the chosen player in send_friend_id
 * and push that id onto NetManager input before asking ModalManager to run the action. The later
 * success flags remove the row keyed by that same id. The title count is the received list length
 * plus tmp_swing, the running change since that list arrived.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class FriendsMenu : MonoBehaviour
{
	public string sPageTitle = "フレンド"; //title

	public Transform trn_friends;
	public Transform trn_accept;
	public Transform trn_seek;

	public GenericButton btn_friends;
	public GenericButton btn_accept;
	public GenericButton btn_seek;

	public GenericButton btn_copy_id;

	public UILabel lbl_noticeNum;
	public UISprite spr_noticeNum;
	/// <summary>
	/// Net change in friend count since the list was last built. A dissolve success lowers it by
	/// one and an approve success raises it by one. It returns to 0 whenever the list is rebuilt.
	/// </summary>
	public static int tmp_swing = 0;
	public static int tmp_friendsNum = 0;
	/// <summary>
	/// Slot limit read from the player's status friend_slots each time the title is drawn.
	/// </summary>
	public static int tmp_friendSlots = 0;

	public UITable tbl_friends;
	public Transform tmp_friends;

	public UITable tbl_accept;
	public Transform tmp_accept;

	public Transform tmp_seek;

	public UILabel lbl_id; // player id on panel
	public static string inputUserId = String.Empty; // for text search
	public string txt_id = ""; // for friend requests

	public UILabel lbl_input_id;
	public GenericButton btn_serch;

	public UILabel lbl_explain_friend;

	private YuGUI yu;

	/// <summary>
	/// Maps public_id to the friend row built for it. eraseSelectedFriend(1) looks rows up here.
	/// </summary>
	private Hashtable lst_friends;
	/// <summary>
	/// Maps public_id to the request row built for it. eraseSelectedFriend(2) looks rows up here.
	/// </summary>
	private Hashtable lst_accept;

	/// <summary>
	/// Maps public_id to the rows built by Fill. The table is created once and is not cleared here.
	/// </summary>
	private Hashtable list;
	private int self_seq = 0; //自分のseq

	public static BinaryLoader.friend_getlist_data data; // 初期表示リストだけでなく送受信成功、キャンセルの成功後にも呼ばれる
	public static BinaryLoader.friend_mission_data challenge;
	public static BinaryLoader.friend_getlist_data invited;
	public static BinaryLoader.friend_search_data searched;

	/// <summary>
	/// Public id of the player last acted on. The success handlers in Update use it to find the row
	/// to remove.
	/// </summary>
	public static string send_friend_id = ""; // 承認、
	public static string send_friend_name = "";
	public static string clearChallengeRewordName = "";
	public static string todayChallengeName = "";
	public static bool displayClearedMessage = false;

	/// <summary>
	/// Set by the static call_ methods and cleared by Update, which then runs the matching
	/// DidReceiveResponse_ method on the instance.
	/// </summary>
	public static bool didReceive_getList = false;
	public static bool didReceive_acceptList = false;
	public static bool didReceive_seekResult = false;

	/// <summary>
	/// Set by the On*CallBack methods with the value they receive. Only true makes Update run the
	/// matching _GOES action.
	/// </summary>
	public static bool didOnPressApprovCallBack = false;
	public static bool didOnDissolveCallBack = false;
	public static bool didOnRejectCallBack = false;
	public static bool didOnPressPreferCallBack = false;

	public static bool didApprovSuccess = false;
	public static bool didDissolveSuccess = false;
	public static bool didRejectSuccess = false;

	public static bool didPrefer_OK = false;
	public static bool didPrefer_NOTFOUND = false;
	public static bool didPrefer_MAX_SELF = false;
	public static bool didPrefer_MAX_FRIEND = false;

	public void Awake () {
		// Must run before Start, which uses yu to format the id shown on the panel.
		yu = transform.GetComponent("YuGUI") as YuGUI;
	}

	public void Start () {
		tmp_swing = 0;
		tmp_friendsNum = 0;
		tmp_friendSlots = 0;

		// Each button carries its action code as a decimal string. OnPressBtn turns it back into a
		// number with int.Parse.
		btn_friends.customMessage = String.Empty + Convert.ToInt32(ACT_FRIENDS_MENU.TAB_FRIENDS);
		btn_accept.customMessage = String.Empty + Convert.ToInt32(ACT_FRIENDS_MENU.TAB_ACCEPT);
		btn_seek.customMessage = String.Empty + Convert.ToInt32(ACT_FRIENDS_MENU.TAB_SEEK);

		btn_serch.customMessage = String.Empty + Convert.ToInt32(ACT_FRIENDS_MENU.FRIEND_SEEK);
		btn_copy_id.customMessage = String.Empty + Convert.ToInt32(ACT_FRIENDS_MENU.ID_COPY);

		// txt_id keeps the id without separators, while lbl_id shows it grouped with periods.
		// checkInputSameSelf compares input against txt_id.
		txt_id = String.Empty + Singleton<NetManager>.Instance.publicId;
		lbl_id.text = yu.addPeriodBy4(String.Empty + Singleton<NetManager>.Instance.publicId);

		// Fill reads the static data, so data must already hold a list before this object starts.
		Fill();
	}

////////////////////////////////////////////////////////////////////////////////
// respons
////////////////////////////////////////////////////////////////////////////////
	public void DidReceiveResponse_getList() {
		// Shows the friend tab and hides its own tab button, leaving the other two tab buttons
		// visible.
		switchBtn(1);
		switchTab(1);

		// The fresh list already includes earlier approvals and dissolves, so the running change
		// starts again from zero.
		tmp_swing = 0;
		tmp_friendsNum = 0;
		tmp_friendSlots = 0;

		if(lst_friends==null){
			lst_friends = new Hashtable();
		}else{
			lst_friends.Clear();
		}

		// Only active children are destroyed; inactive children stay under the table. Rows made by
		// Fill are active, so this removes them too.
		foreach( Transform trs in tbl_friends.children){
			if (trs.gameObject.activeSelf) {
				UnityEngine.Object.DestroyImmediate(trs.gameObject);
			}
		}

		int dataNum = data.friends.Length;

		for( int i=0; i<dataNum; i++){
			Transform ret = UnityEngine.Object.Instantiate(tmp_friends) as Transform;
		    ret.parent = tbl_friends.transform;
		    ret.localScale = Vector3.one;
		    Vector3 pos = ret.localPosition;
		    pos.z = -0.1f;
		    ret.localPosition = pos;
		    ret.gameObject.SetActive( true );
		    // Index 7 gives "007" followed by this object's name. The zero padding keeps the names
		    // in index order when compared as text.
		    ret.name = i.ToString("D3") + name;
		    ret.SendMessage("fillData_getList", data.friends[i]);

		    // Hashtable.Add throws if two entries in the list share a public_id.
		    lst_friends.Add(data.friends[i].public_id, ret);
		}
		tbl_friends.Reposition();

		// tmp_swing is 0 at this point, so the explanation label shows only when the received list
		// is empty.
		if(0 < dataNum + tmp_swing){
			yu.switchDisp(lbl_explain_friend, false);
		}else{
			yu.switchDisp(lbl_explain_friend, true);
		}

		tmp_friendsNum = dataNum;

		dispCountAndNotice();
	}

	/// <summary>
	/// Rebuilds the request tab the same way as the friend list. It leaves tmp_swing and
	/// tmp_friendsNum unchanged, so the title count stays as it was.
	/// </summary>
	public void DidReceiveResponse_acceptList() {
		switchBtn(2);
		switchTab(2);

		if(lst_accept==null){
			lst_accept = new Hashtable();
		}else{
			lst_accept.Clear();
		}

		foreach( Transform trs in tbl_accept.children){
			if (trs.gameObject.activeSelf) {
				UnityEngine.Object.DestroyImmediate(trs.gameObject);
			}
		}

		int dataNum = invited.friends.Length;

		for( int i=0; i<dataNum; i++){
			Transform ret = UnityEngine.Object.Instantiate(tmp_accept) as Transform;
		    ret.parent = tbl_accept.transform;
		    ret.localScale = Vector3.one;
		    Vector3 pos = ret.localPosition;
		    pos.z = -0.1f;
		    ret.localPosition = pos;
		    ret.gameObject.SetActive( true );
		    ret.name = i.ToString("D3") + name;
		    ret.SendMessage("fillData_acceptList", invited.friends[i]);
		    // Hides the child "7_grp_type" on every request row.
		    ret.FindChild("7_grp_type").gameObject.SetActive( false );

		    lst_accept.Add(invited.friends[i].public_id, ret);
		}
		tbl_accept.Reposition();

		dispCountAndNotice();
	}

	/// <summary>
	/// Reuses the single tmp_seek row instead of cloning one. When result is null, the row keeps
	/// whatever state it already had.
	/// </summary>
	public void DidReceiveResponse_seekResult() {
		switchBtn(3);
		switchTab(3);

		if( (object)searched.result != null ) {
			Transform ret = tmp_seek;
		    ret.localScale = Vector3.one;
		    Vector3 pos = ret.localPosition;
		    pos.z = -0.1f;
		    ret.localPosition = pos;
		    ret.gameObject.SetActive( true );
		    ret.SendMessage("fillData_seekResult", searched.result);
		    ret.gameObject.SetActive( true );
		}
		dispCountAndNotice();
	}

	/// <summary>
	/// Tab 1 removes from the friend table and tab 2 from the request table; any other value does
	/// nothing. send_friend_id must be a key in that table, or ret is null and ret.gameObject
	/// throws. The Hashtable entry itself is left in place.
	/// </summary>
	public void eraseSelectedFriend( int tab ) {
		switch(tab){
		case 1:
		{
			Transform ret = lst_friends[send_friend_id] as Transform;
			UnityEngine.Object.DestroyImmediate( ret.gameObject );
	    	tbl_friends.Reposition();
			break;
		}
		case 2:
		{
			Transform ret = lst_accept[send_friend_id] as Transform;
			UnityEngine.Object.DestroyImmediate( ret.gameObject );
	    	tbl_accept.Reposition();
		break;
		}
		}
	}

////////////////////////////////////////////////////////////////////////////////
// 表示制御
////////////////////////////////////////////////////////////////////////////////
	//friendの数とスロットの数
	public void dispCountAndNotice() {
		// Title example: with 12 friends received, tmp_swing 1 and 30 slots, the title reads as
		// the page title, then the count 13/30 wrapped in the [444444] colour tag.
		BinaryLoader.db_status_struct0 status;
		status = Singleton<NetManager>.Instance.db._status.status;
		tmp_friendSlots = Convert.ToInt32(status.friend_slots);

		string strCount = "[444444]";
		MenuPage.instance.setTitleTxt(sPageTitle + "  " + strCount + yu.addComma(String.Empty + (tmp_friendsNum + tmp_swing)) + "/" + yu.addComma(String.Empty + tmp_friendSlots) + strCount);

		yu.setBatchNoticeNum(lbl_noticeNum, spr_noticeNum);
	}

	//ボタンを押して帰ってきた時のタイトルの表示、新規申請書の表示の更新
	public void dispCountAndNoticeFromReciveD( int leng) {
		// The displayed count comes from the caller's leng, not from the friend_count stored in
		// tmp_friendsNum. For example, leng 5 with 30 slots shows 5/30.
		BinaryLoader.db_status_struct0 status;
		status = Singleton<NetManager>.Instance.db._status.status;
		string strCount = "[444444]";

		tmp_friendsNum = Convert.ToInt32(status.friend_count);
		tmp_friendSlots = Convert.ToInt32(status.friend_slots);

		string numStrCount = yu.addComma(String.Empty + tmp_friendsNum);
		string numStrSlots = yu.addComma(String.Empty + tmp_friendSlots);

		MenuPage.instance.setTitleTxt(sPageTitle + "  " + strCount + String.Empty + leng + "/" + numStrSlots + strCount);

		yu.setBatchNoticeNum(lbl_noticeNum, spr_noticeNum);
	}

	//タブ入力
	private void switchTab(int tab){
		switch(tab){
		case 1:
			yu.switchDisp(trn_friends, true);
			yu.switchDisp(trn_accept, false);
			yu.switchDisp(trn_seek, false);
			break;
		case 2:
			yu.switchDisp(trn_friends, false);
			yu.switchDisp(trn_accept, true);
			yu.switchDisp(trn_seek, false);
			break;
		case 3:
			yu.switchDisp(trn_friends, false);
			yu.switchDisp(trn_accept, false);
			yu.switchDisp(trn_seek, true);
			break;
		}
	}

	//入力によるタブの切り替え
	private void switchBtn(int ty){
		switch(ty){
		case 1:
			yu.switchDisp(btn_friends, false);
			yu.switchDisp(btn_accept, true);
			yu.switchDisp(btn_seek, true);
			break;
		case 2:
			yu.switchDisp(btn_friends, true);
			yu.switchDisp(btn_accept, false);
			yu.switchDisp(btn_seek, true);
			break;
		case 3:
			yu.switchDisp(btn_friends, true);
			yu.switchDisp(btn_accept, true);
			yu.switchDisp(btn_seek, false);
			break;
		}
	}

////////////////////////////////////////////////////////////////////////////////
// Fill
////////////////////////////////////////////////////////////////////////////////
	public void Fill(){
		string idNum="";
		string nick="";
		int ticketCount=0;
		Transform trn;

		int dataNum = data.friends.Length;

		if(list==null){
			list = new Hashtable();
		}

		for( int i=0; i<dataNum; i++){
			idNum = data.friends[i].public_id;
			nick = data.friends[i].name;
			ticketCount = data.friends[i].ticket_available;

			trn = UnityEngine.Object.Instantiate(tmp_friends) as Transform;
		    trn.parent = tbl_friends.transform;
		    trn.localScale = Vector3.one;
		    Vector3 pos = trn.localPosition;
		    pos.z = -0.1f;
		    trn.localPosition = pos;
		    trn.gameObject.SetActive( true );
		    trn.name = i + nick;

		    list.Add (data.friends[i].public_id, trn);
		}
		tbl_friends.Reposition();
	}

	/// <summary>
	/// Matches the raw input or the input with every period removed. For example, "1234.5678" is
	/// compared as "12345678", so an id typed in the grouped form shown on the panel still counts
	/// as the player's own.
	/// </summary>
	public bool checkInputSameSelf() {
		bool retBool = false;
		if(lbl_input_id.text == txt_id){
			retBool = true;
		}else{
			string replaced = lbl_input_id.text.Replace(".", String.Empty);
			if(replaced == txt_id){
				retBool = true;
			}
		}
		Debug.Log("test!!!!" + retBool + " lbl_input_id.text" + lbl_input_id.text +   " : " +  "txt_id " +  txt_id);
		return retBool;
	}

////////////////////////////////////////////////////////////////////////////////
// 入力
////////////////////////////////////////////////////////////////////////////////
	public void OnPressBtn( string act_type ) {
		// int.Parse throws on a non-numeric string. The codes come from the customMessage values
		// set in Start.
		int actType = int.Parse(act_type);
		switch ( actType ){
		case (int)ACT_FRIENDS_MENU.TAB_FRIENDS :  // 一覧
			Singleton<ModalManager>.Instance.Execute( BUTTON_ACTION.FRIEND_GETLIST );
			break;
		case (int)ACT_FRIENDS_MENU.TAB_ACCEPT : // 承認
			Singleton<ModalManager>.Instance.Execute( BUTTON_ACTION.FRIEND_ACCEPTLIST );
			break;
		// The search tab needs no server call, so it only switches the display here.
		case (int)ACT_FRIENDS_MENU.TAB_SEEK :
			switchBtn(3);
			switchTab(3);
			break;

		case (int)ACT_FRIENDS_MENU.FRIEND_SEEK :
			if(checkInputSameSelf()){
				Singleton<ModalManager>.Instance.GenericPopupOneButton("", "自分自身は検索できません。", TEXT.MSG_SERVER_ERROR, BUTTON_ACTION.CLOSE );
			}else{
				// The raw label text is stored, periods included. Only the self-check strips them.
				inputUserId = lbl_input_id.text;
				Singleton<ModalManager>.Instance.Execute( BUTTON_ACTION.FRIEND_SEARCH );
			}
			break;

		case (int)ACT_FRIENDS_MENU.ID_COPY :
			ClipboardHelper.clipBoard = String.Empty + Singleton<NetManager>.Instance.publicId;
			Debug.Log("★ ★ clip Bord : " + ClipboardHelper.clipBoard);
			break;
		}
	}

	/// <summary>
	/// Does the same as the FRIEND_SEEK case of OnPressBtn.
	/// </summary>
	public void OnPressSeach() {
		if(checkInputSameSelf()){
			Singleton<ModalManager>.Instance.GenericPopupOneButton("", "自分自身は検索できません。", TEXT.MSG_SERVER_ERROR, BUTTON_ACTION.CLOSE );
		}else{
			inputUserId = lbl_input_id.text;
			Singleton<ModalManager>.Instance.Execute( BUTTON_ACTION.FRIEND_SEARCH );
		}
	}

	////////////////////////////////////////////////////////////////////////////////
	// call Back
	////////////////////////////////////////////////////////////////////////////////
	public static void call_DidReceiveResponse_getList( BinaryLoader.friend_getlist_data fD ) {
		data = fD;
		didReceive_getList = true;
	}

	public static void call_DidReceiveResponse_acceptList( BinaryLoader.friend_getlist_data aD ) {
		invited = aD;
		didReceive_acceptList = true;
	}

	public static void call_DidReceiveResponse_seekResult( BinaryLoader.friend_search_data sD ) {
		searched = sD;
		didReceive_seekResult = true;
	}

	/// <summary>
	/// Records the player, then pushes the id onto NetManager input before executing, so the action
	/// finds it there. The approval request itself goes out later, as FRIEND_APPROV_GOES in Update,
	/// once OnPressApprovCallBack(true) arrives.
	/// </summary>
	public static void OnPressApprov( BinaryLoader.friend_getlist_struct0 i ) {
		send_friend_id = i.public_id;
		send_friend_name = i.name;
		// Each call adds another entry to NetManager input.
		Singleton<NetManager>.Instance.input.Add(send_friend_id);
		Singleton<ModalManager>.Instance.Execute( BUTTON_ACTION.FRIEND_APPROV );
	}
	public static void OnPressApprovCallBack(bool b) {
		didOnPressApprovCallBack = b;
	}

	/// <summary>
	/// Same steps as OnPressApprov, but for removing a friend. Update follows up with
	/// FRIEND_DISSOLVE_GOES.
	/// </summary>
	public static void OnDissolve( BinaryLoader.friend_getlist_struct0 f ) {
		send_friend_id = f.public_id;
		send_friend_name = f.name;
		Singleton<NetManager>.Instance.input.Add(send_friend_id);
		Singleton<ModalManager>.Instance.Execute( BUTTON_ACTION.FRIEND_DISSOLVE );
	}
	public static void OnDissolveCallBack(bool b) {
		didOnDissolveCallBack = b;
	}

	/// <summary>
	/// Same steps as OnPressApprov, but for declining a request. Update follows up with
	/// FRIEND_REJECT_GOES.
	/// </summary>
	public static void OnReject( BinaryLoader.friend_getlist_struct0 i ) {
		send_friend_id = i.public_id;
		send_friend_name = i.name;
		Singleton<NetManager>.Instance.input.Add(send_friend_id);
		Singleton<ModalManager>.Instance.Execute( BUTTON_ACTION.FRIEND_REJECT );
	}
	public static void OnRejectCallBack(bool b) {
		didOnRejectCallBack = b;
	}

    public static void OnPressPrefer( BinaryLoader.friend_search_struct0 s ) {
		// Requests go out only while pending is 1 or more; below 1 the player is already a friend.
		if(!getIsFriendFromPending(s.pending)){
			send_friend_id = s.public_id;
			send_friend_name = s.name;
			Singleton<NetManager>.Instance.input.Add(send_friend_id);
			Singleton<ModalManager>.Instance.Execute( BUTTON_ACTION.FRIEND_PREFER );
		}
	}
	public static void OnPressPreferCallBack(bool b) {
		didOnPressPreferCallBack = b;
	}

	/*
	「承認中の人」「フレンドに申請中」「相互招待済み」これがfalseの時だけPREFERできる。
	*/
	public static bool getIsFriendFromPending( int pen ) {
		bool retBool = false;
		if(pen < 1){
			retBool = true;
		}else{
			retBool = false;
		}
		return retBool;
	}

	////////////////////////////////////////////////////////////////////////////////
	// response
	////////////////////////////////////////////////////////////////////////////////
	private void res_didPrefer_OK() {
		tmp_seek.gameObject.SetActive( false );
	}

    private void alert_didPrefer_notfound() {
		Singleton<ModalManager>.Instance.GenericPopupOneButton("", "該当するプレイヤーが見つかりませんでした", TEXT.MSG_SERVER_ERROR, BUTTON_ACTION.CLOSE );
	}

	private void alert_didPrefer_max_self() {
		Singleton<ModalManager>.Instance.GenericPopupOneButton("", "フレンドが上限のため申請を送れません", TEXT.MSG_SERVER_ERROR, BUTTON_ACTION.CLOSE );
	}

	private void alert_didPrefer_max_friend() {
		// Uses the name recorded by OnPressPrefer.
		Singleton<ModalManager>.Instance.GenericPopupOneButton("", send_friend_name + "さんのフレンドが上限のため申請を送れません", TEXT.MSG_SERVER_ERROR, BUTTON_ACTION.CLOSE );
	}

    ////////////////////////////////////////////////////////////////////////////////
	// Update
	////////////////////////////////////////////////////////////////////////////////
	public void Update () {
		if( didOnPressApprovCallBack ){
			didOnPressApprovCallBack = false;
			Singleton<ModalManager>.Instance.Execute( BUTTON_ACTION.FRIEND_APPROV_GOES );
		}else if( didOnDissolveCallBack ){
			didOnDissolveCallBack = false;
			Singleton<ModalManager>.Instance.Execute( BUTTON_ACTION.FRIEND_DISSOLVE_GOES );
		}else if( didOnRejectCallBack ){
			didOnRejectCallBack = false;
			Singleton<ModalManager>.Instance.Execute( BUTTON_ACTION.FRIEND_REJECT_GOES );
		}else if( didOnPressPreferCallBack ){
			didOnPressPreferCallBack = false;
			// Only the request path pushes the id again before its _GOES action; approve, dissolve
			// and reject do not.
			Singleton<NetManager>.Instance.input.Add(send_friend_id);
			Singleton<ModalManager>.Instance.Execute( BUTTON_ACTION.FRIEND_PREFER_GOES );
		}

		else if( didReceive_getList ){
			didReceive_getList = false;
			DidReceiveResponse_getList();
		}else if( didReceive_acceptList ){
			didReceive_acceptList = false;
			DidReceiveResponse_acceptList();
		}else if( didReceive_seekResult ){
			didReceive_seekResult = false;
			DidReceiveResponse_seekResult();

		}else if( didPrefer_OK ){
			didPrefer_OK = false;
			res_didPrefer_OK();
		}else if( didPrefer_NOTFOUND ){
			didPrefer_NOTFOUND = false;
			alert_didPrefer_notfound();
		}else if( didPrefer_MAX_SELF ){
			didPrefer_MAX_SELF = false;
			alert_didPrefer_max_self();
		}else if( didPrefer_MAX_FRIEND ){
			didPrefer_MAX_FRIEND = false;
			alert_didPrefer_max_friend();
		}

		else if( didDissolveSuccess ){
			// Example: 10 friends received, then one dissolve. The row is removed, tmp_swing
			// becomes -1 and the title shows 9.
			didDissolveSuccess = false;
			eraseSelectedFriend(1);
			tmp_swing--;
			dispCountAndNotice();
		}else if( didApprovSuccess ){
			// The approved player leaves the request list and adds one to the friend count shown.
			didApprovSuccess = false;
			eraseSelectedFriend(2);
			tmp_swing++;
			dispCountAndNotice();
		}else if( didRejectSuccess ){
			// A rejected request leaves the request list without changing the friend count.
			didRejectSuccess = false;
			eraseSelectedFriend(2);
			dispCountAndNotice();
		}
	}
}
