/*
 * Friend row used in five modes: friends, pending approvals, search results and two helper lists.
 * Each fillData_ method sets the mode with switchFill, stores its record in a field for that mode
 * and draws the shared user info. Each press handler reads its own mode's field; OnDissolve uses
 * fD, which only fillData_getList sets. The helper modes swap the background and route the base
 * button to OnSelect_Helper, which records the friend in NetManager and runs the deck action. Slot
 * checks compare FriendsMenu's static counts.
 */
using UnityEngine;
using System;

[Serializable]
public class List_Friend : MonoBehaviour
{
	public UISprite			spr_chara;											// フレンドの顔画像
	
	public UILabel			lbl_nameAndLv;										// フレンド名＋LV
	public UILabel			lbl_lastPaly;										// 最終プレイ
	public UILabel			lbl_lv;												// LV
	public UISprite			img_attr_ring;										// 属性リング
	public UISprite			img_frd_icon;										// 友達カウント
	public UISprite			img_attr_icon;										// 属性

	public UILabel			lbl_select_reward;									// セレクトクエスト報酬額

	public GenericButton	btn_base;											// 吹き出しベース
	public UISprite			img_base;											// 吹き出しベース
	public GenericButton	btn_dissolve;										// 解散
	public GenericButton	btn_reject;											// 拒否
	public GenericButton	btn_approv;											// 承認
	public GenericButton	btn_prefer;											// 申請

	public Transform		coin;

	/// <summary>
	/// Values 4 and 5 mark the two helper lists; OnSelect_Helper branches on them.
	/// </summary>
	private int				type_state;											// 1:仲間リスト・2承認待ちリスト・3探索リスト
	/// <summary>
	/// Set by every fill except fillData_seekResult, which leaves it unchanged.
	/// </summary>
	public string			friend_public_id;
	
	private													BinaryLoader.friend_getlist_struct0		fD;
	private													BinaryLoader.friend_getlist_struct0		iD;
	private													BinaryLoader.friend_search_struct0		sD;
	private													BinaryLoader.friend_pickup_struct0		hfD;
	private													BinaryLoader.friend_pickup_struct1		hcD;

	private YuGUI			yu;													// yugui用スクリプト

	// ----------------------------------------------------------------
	// -- Awake -------------------------------------------------------
	// ----------------------------------------------------------------
	public void Awake()
	{
		yu					= (YuGUI)( transform.GetComponent( "YuGUI" ) );			// yugui用スクリプト
	}

	// ----------------------------------------------------------------
	// -- データでフィル ----------------------------------------------
	// ----------------------------------------------------------------
	public void fillData_getList( BinaryLoader.friend_getlist_struct0 f )
	{
		// The mode is set first so the right buttons show before the data is drawn.
		switchFill( 1 );

		fD					= f;
		// last_active_at is turned into a string and shown after "最終：".
		drawUserInfo( f.avatar, f.name, f.level, "" + f.last_active_at, f.pending, f.attribute_spirit );
		setpublicId(f.public_id);
	}
	
	public void fillData_acceptList( BinaryLoader.friend_getlist_struct0 i )
	{
		switchFill( 2 );

		iD					= i;
		drawUserInfo( i.avatar, i.name, i.level, "" + i.last_active_at, i.pending, i.attribute_spirit );
		setpublicId(i.public_id);

		// Hides approval when slots are full; with 20 slots, 18 friends and a swing of 2, 20 <= 20
		// hides it. OnPressApprov repeats the check.
		if ( FriendsMenu.tmp_friendSlots <= FriendsMenu.tmp_friendsNum + FriendsMenu.tmp_swing ) yu.switchDisp( btn_approv, false );
	}
	
	public void fillData_seekResult( BinaryLoader.friend_search_struct0 s )
	{
		switchFill( 3 );

		sD					= s;
		drawUserInfo( s.avatar, s.name, s.level, "" + s.last_active_at, s.pending, s.attribute_spirit );

		// The same slot check hides the friend request button.
		if ( FriendsMenu.tmp_friendSlots <= FriendsMenu.tmp_friendsNum + FriendsMenu.tmp_swing ) yu.switchDisp( btn_prefer, false );
	}
	
	public void fillData_helper_f_list( BinaryLoader.friend_pickup_struct0 f )
	{
		switchFill( 4 );

		hfD					= f;
		// Helper rows pass a fixed pending value, -1 here and 1 in the other helper fill, in place
		// of record data.
		drawUserInfo( f.avatar, f.name, f.level, "" + f.last_active_at, -1, f.attribute );
		setpublicId(f.public_id);

		// A nonzero flag shows a +100 reward; otherwise the coin is hidden.
		if ( f.flag != 0 )	dispCoinPlus( 100 );
		else				coin.gameObject.SetActive( false );

		changeBGImageForHelperMode();
		chengeOnPress();
	}
	
	public void fillData_helper_c_list( BinaryLoader.friend_pickup_struct1 f )
	{
		switchFill( 5 );

		hcD					= f;
		drawUserInfo( f.avatar, f.name, f.level, "" + f.last_active_at, 1, f.attribute );
		setpublicId(f.public_id);

		coin.gameObject.SetActive( false );

		changeBGImageForHelperMode();
		chengeOnPress();
	}
	// ----------------------------------------------------------------
	
	// ----------------------------------------------------------------
	// -- 指定状態にスイッチする --------------------------------------
	// ----------------------------------------------------------------
	private void switchFill( int st )
	{
		type_state			= st;

		// Mode 1 shows dissolve, 2 shows reject and approve, 3 shows request, and 4 or 5 hides all
		// four; any other value leaves the buttons as they were.
		switch( type_state )
		{
			case 1 :
				btn_dissolve.gameObject.SetActive( true );				// 解散
				btn_reject.gameObject.SetActive( false );				// 拒否
				btn_approv.gameObject.SetActive( false );				// 承認
				btn_prefer.gameObject.SetActive( false );				// 申請
				break;

			case 2 :
				btn_dissolve.gameObject.SetActive( false );				// 解散
				btn_reject.gameObject.SetActive( true );				// 拒否
				btn_approv.gameObject.SetActive( true );				// 承認
				btn_prefer.gameObject.SetActive( false );				// 申請
				break;

			case 3 :
				btn_dissolve.gameObject.SetActive( false );				// 解散
				btn_reject.gameObject.SetActive( false );				// 拒否
				btn_approv.gameObject.SetActive( false );				// 承認
				btn_prefer.gameObject.SetActive( true );				// 申請
				break;
			
			case 4 : case 5 :
				btn_dissolve.gameObject.SetActive( false );				// 解散
				btn_reject.gameObject.SetActive( false );				// 拒否
				btn_approv.gameObject.SetActive( false );				// 承認
				btn_prefer.gameObject.SetActive( false );				// 申請
				break;
		}
	}

	private void drawUserInfo( int ava, string nam, int lve, string lst, int pen, int attr )
	{
		spr_chara.spriteName			= "" + ava;
		lbl_nameAndLv.text				= "" + nam;
		lbl_lv.text						= "" + lve;
		lbl_lastPaly.text				= "最終：" + lst;
		
		// The friend icon follows whatever yu decides from the pending value.
		bool	isFriend				= yu.getIsFriendFromPending( pen );
		yu.switchDisp( img_frd_icon, isFriend );
		
		// Ring and icon sprites are both picked from the same attribute value.
		img_attr_ring.spriteName		= yu.getPrtAttributeRingImage(	attr );
		img_attr_icon.spriteName		= yu.getPrtAttributeIconImage(	attr );
	}
	
	private void setpublicId( string id ) { friend_public_id			= id; }
	// ----------------------------------------------------------------

	// ----------------------------------------------------------------
	// --  セレクトquestのヘルパー選択画面を設定します
	// ----------------------------------------------------------------
	private void dispCoinPlus( int price )
	{
		string	_color	= "[FF0066]";
		// Prices above 50 use [66ccff] and others use [FF0066]; for 100 the text becomes
		// "[66ccff]+100[66ccff]".
		if ( 50 < price ) _color = "[66ccff]";
		lbl_select_reward.text			= _color + "" + "+" + price + _color;
	}

	private void changeBGImageForHelperMode()	{ img_base.spriteName	= "quest_list_bg_helper"; }		// 背景を変更
	/// <summary>
	/// Replaces the base button's callback name with OnSelect_Helper, the method below.
	/// </summary>
	private void chengeOnPress()				{ btn_base.callback		= "OnSelect_Helper"; }			// 挙動を変更

	// ----------------------------------------------------------------
	// -- ボタン押下時の処理 ------------------------------------------
	// ----------------------------------------------------------------
	public void OnPress( bool isPressed ) { Debug.Log( "**" ); }
	
	/// <summary>
	/// The balloon of a friend's row sends them AP (friend/send).
	/// </summary>
	public void OnPressBtn()		{	FriendsMenu.send_friend_id = fD.public_id;	FriendsMenu.send_friend_name = fD.name;	Singleton<ModalManager>.Instance.Execute( BUTTON_ACTION.SEND_FRIENDS ); }
	/// <summary>
	/// When slots are full this returns silently, matching the button hidden at fill time.
	/// </summary>
	public void OnPressPrefer()	{ if ( FriendsMenu.tmp_friendSlots <= FriendsMenu.tmp_friendsNum + FriendsMenu.tmp_swing ) return;	FriendsMenu.OnPressPrefer( sD ); }
	public void OnPressApprov()	{ if ( FriendsMenu.tmp_friendSlots <= FriendsMenu.tmp_friendsNum + FriendsMenu.tmp_swing ) return;	FriendsMenu.OnPressApprov( iD ); }
	/// <summary>
	/// Reject and dissolve run without any slot check.
	/// </summary>
	public void OnReject()			{	FriendsMenu.OnReject( iD ); }
	public void OnDissolve()		{	FriendsMenu.OnDissolve( fD ); }


	// ----------------------------------------------------------------
	// --  セレクトquestのヘルパー選択画面を設定します
	// ----------------------------------------------------------------
	public void OnSelect_Helper()
	{
		string	_id			= "";
		// Takes the id from the record of whichever helper mode filled this row.
		switch( type_state )
		{
			case 4 : _id = hfD.public_id; break;
			case 5 : _id = hcD.public_id; break;
		}
		
		NetManager.Instance.selectedFriend			= _id;
		// The selected id is also the key for the friend's unit in NetManager.friendList.
		NetManager.Instance.friendData					= (UnitDescriptor)NetManager.Instance.friendList[ _id ];
		
		// The transition flag is raised before the deck action runs.
		HudManager.Instance.transition				= true;
		ModalManager.Instance.Execute( BUTTON_ACTION.DECK );
	}

}
