/*
 * Builds a paged product menu and slides it sideways. fill() clones two row templates once per
 * entry in GashaponMenu.data.products and sends each clone its product through fillData.
 * transSlider() and transport() only set timer, startPos and endPos, and Update() then eases
 * sTarget's x toward endPos while timer is positive. Tabs talk to this component through the
 * static didTapTab and tapSeqNum, which Update reads once and clears. Start() either jumps to page
 * 2 during the tutorial or slides back to the last product when GashaponMenu asks for it.
 */
using UnityEngine;
using System.Collections.Generic;
using static BinaryLoader;

[System.Serializable]
public class GashaponMenuContents : MonoBehaviour {
	public UIGrid	content;
	public Transform	sTarget;
	public Transform	a_lst_content;
	public Transform	a_lst;
	public Transform	b_lst_content;
	public Transform	b_lst;
	public GashaView[]	sets;
	
	public db_units_data	data;
	
	/// <summary>
	/// A positive value means a slide is running; Update lowers it by frame time until it reaches
	/// zero or below.
	/// </summary>
	public float timer =0;
	public float	duration =1;
	
	float startPos =0;
	float endPos =0;
	
	//方向転換ウェイト
	public int	transPos=0;
	
	[System.NonSerialized]
	public static int select_set;
	
	public int		centerPosi =0; //中心となる位置
	[System.NonSerialized]
	public static bool		didTapTab; // タップ有無
	[System.NonSerialized]
	public static int		tapSeqNum; // タップされたタブの順番
	
	// Use this for initialization
	public virtual void Start () {	
		TutorialManager.Trigger(TUTO_TRIGGER.GACHA_MENU_LOADED);
		if(TutorialManager.activated) {
			Vector3 pos = sTarget.localPosition;
			// In the tutorial, sTarget is placed straight on page 2 with no animation: x =
			// -(cellWidth * screen ratio * 2).
			pos.x = content.cellWidth * Utils.SCREEN_RATIO() * 2 * -1;
			sTarget.localPosition = pos;
		}else if(GashaponMenu.isNeedBackPosition && 0 < GashaponMenu.gashapon_productId) {
			// gashapon_productId is counted from 1, so one is taken off to get the page index; the
			// flag is cleared so the jump happens once.
			transport(GashaponMenu.gashapon_productId-1);
			GashaponMenu.isNeedBackPosition = false;
		}
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if(0 >= timer) {
		}else {
			timer	-=	Time.deltaTime;
			// Progress is 1 - timer/duration; transSlider starts timer at 2/3 of duration, so
			// progress runs from 1/3 to 1, and Mathf.SmoothStep clamps it, so the frame where
			// timer goes below zero still lands exactly on endPos.
			float pos = Mathf.SmoothStep(startPos,endPos,1.0f - (timer/duration));
			Vector3 lpos = sTarget.localPosition;
			lpos.x = pos;
			sTarget.localPosition = lpos;
		}
		
		// The tap is handled on the next frame after it is set, and at most once per frame.
		if(didTapTab) {
			didTapTab = false;
			Debug.Log(tapSeqNum);
			transSlider(tapSeqNum);
		}
	}
	
	//////////////////////////////////////////////////////////////
	///// ENGINE: IO													/////
	//////////////////////////////////////////////////////////////	
	public virtual void fill() {
		centerPosi	=	0;
		
		GashaponMenu.money	=	Singleton<NetManager>.Instance.db.status().money;
		GashaponMenu.jewel	=	Singleton<NetManager>.Instance.db.status().jewel;
		
		int	lValue;
		lValue	=	GashaponMenu.data.products.Length;
		
		// The pager gets one page per product, and each page is one cellWidth wide.
		transform.GetComponent<pagingSlider>().size	=	lValue;
		transform.GetComponent<pagingSlider>().unitSize	=	content.cellWidth;
		for (int i =0;i < lValue;i++)
		{
			Transform	clone;
			clone	=	Instantiate(a_lst) as Transform;
			clone.parent		= a_lst_content;
			clone.localScale	= Vector3.one;
			
			Vector3 lpos = clone.localPosition;
			// The a-list rows are stacked along y one cellWidth apart, so row 2 sits at y = 2 *
			// cellWidth.
			lpos.y	=	content.cellWidth * i;
			lpos.z	=	-0.1f;
			clone.localPosition = lpos;
			
			clone.gameObject.SetActive(true);
			
			// The zero-padded index ("003List") keeps name order the same as product order.
			clone.name			= i.ToString("D3") + "List";
			clone.SendMessage("fillData",		GashaponMenu.data.products[i]);
		}
		
		for (int i =0;i < lValue;i++)
		{
			Transform   clone;
			clone = Instantiate(b_lst) as Transform;
			clone.parent     = b_lst_content;
			clone.localScale = Vector3.one;
			
			Vector3 lpos = clone.localPosition;
			// The b-list items are 140 apart starting at -200: i=0 gives -200, i=1 gives -60, i=2
			// gives 80; every item has y 150.
			lpos.x   = 140 * i - 200;
			lpos.y   = 150;
			lpos.z   = -0.1f;
			clone.localPosition = lpos;
			
			clone.gameObject.SetActive(true);
			
			clone.name			= i.ToString("D3") + "List";
			clone.SendMessage("fillData",		GashaponMenu.data.products[i]);
			// Each b-list clone also gets its own index through setSeq.
			clone.SendMessage("setSeq",		i);
		}
	}
	
	public virtual void Reload() {
		GashaponMenu.money	=	Singleton<NetManager>.Instance.db.status().money;
		GashaponMenu.jewel	=	Singleton<NetManager>.Instance.db.status().jewel;
	}
	
	public virtual void UpdatePosition(int dir) {
	}
	
	public virtual void OnPressBtn(string act_type) {
		// Values 1 to 3 pick pages 0 to 2; 4 and any other number do nothing.
		int	d	=	UnityScript.Lang.UnityBuiltins.parseInt(act_type);
		switch(d) {
		case 1: /// Left
			transSlider( 0 );
			break;
		case 2:	
			transSlider( 1 );
			break;
		case 3:	
			transSlider( 2 );
			break;
		case 4:	
			break;
		}
	}
	
	public virtual void OnPressGoShop() {
		Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.SHOP);
	}
	
	public virtual void transSlider(int stepNum) {
		// A tab slide uses two thirds of duration, and the curve starts a third of the way along,
		// as worked out in Update.
		timer = duration * 2 / 3;
		startPos =  sTarget.localPosition.x;
		// Pages lie at negative x: step 1 gives -(cellWidth * screen ratio).
		endPos = content.cellWidth * Utils.SCREEN_RATIO() * stepNum * -1;
	}
	
	public virtual void transport(int stepNum) {
		// Only 1/24 of duration is used, so the curve starts at progress 23/24 and the move looks
		// close to instant.
		timer = duration * 1 / 24;
		startPos =  sTarget.localPosition.x;
		endPos = content.cellWidth * Utils.SCREEN_RATIO() * stepNum * -1;
	}
}
