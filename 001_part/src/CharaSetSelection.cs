/*
 * Runs the character-set picker: a three-view slider showing the selected valid set and its
 * wrapped neighbours, a mission progress panel, and the character/spirit avatar. Start maps the
 * stored current set id to a position in validSets. UpdatePosition and Reload change that position
 * and call FillSlider, which fills the views, stores the set id in HudManager.selectedSet and
 * flags an avatar reload. Update waits for LoadingManager to be free before LoadAvater rebuilds
 * the avatar, and hides the avatar during slider motion or while a modal window is open. The
 * static activated, moving and HotSpot expose this state to other code.
 */
using UnityEngine;
using UnityScript.Lang;
using System;

public class CharaSetSelection : MonoBehaviour {

	public UIGrid content;
	public pagingSlider slider;
	public CharaSetView[] sets;

	public Transform hotSpot;
	[NonSerialized]
	public static bool moving;

	[NonSerialized]
	public static bool activated = false;

	[NonSerialized]
	public static Transform HotSpot;

	public UISprite missionGauge;
	public UILabel missionName;
	public UILabel missionTarget;
	public UILabel missionValue;
	public UILabel missionRemaining;
	public UILabel missionRemainingLbl;

	/// <summary>
	/// pointer is a position in validSets, not a set id; count mirrors validSets.length.
	/// </summary>
	int pointer = 0;
	int count = 0;
	UnityScript.Lang.Array validSets;

	/// <summary>
	/// showVisual records whether the avatar is active, so the show and hide calls run once per
	/// change instead of every frame.
	/// </summary>
	bool showVisual = true;
	/// <summary>
	/// reloadVisual and lastDisp carry a pending avatar load from FillSlider over to Update.
	/// </summary>
	bool reloadVisual = false;
	bool lastDisp;
/// <summary>
/// Start this instance.
/// </summary>
	public virtual void  Start (  ){
		activated = true;
		HotSpot = hotSpot;
		
		// In the tutorial the stored current set is forced to 0, both in the status record and in
		// HudManager.
		if( TutorialManager.activated ){
			Singleton< NetManager >.Instance.db._status.status.current_set = 0;
			Singleton< HudManager >.Instance.selectedSet = 0;
			pointer = 0;
		} else {
			pointer = Singleton< NetManager >.Instance.db.status().current_set;
		}
		
		content.cellWidth = Utils.ScreenWidth();
		
		slider.unitSize = content.cellWidth;
		// Moves the grid one full cell to the left. Cell width and slider unit both equal the
		// screen width, so one flick moves exactly one set.
		content.transform.localPosition = content.transform.localPosition - Vector3.right * content.cellWidth;
		
		int cnt = 0;
		
		validSets = Singleton< NetManager >.Instance.db.GetValidSets();
		
		// Turns the set id in pointer into its index: with validSets {2,5,7} and current_set 5,
		// pointer becomes 1.
		foreach(int iter in validSets){
			if(iter == pointer)
				pointer = cnt;
			cnt += 1;
		}
		
		count = validSets.length;
		
		TutorialManager.Trigger( TUTO_TRIGGER.CHARASET_LOADED );
		
		missionName.text = Singleton< NetManager >.Instance.db.mission().mission.name;
		// The mission counts as cleared if the cleared flag is set or progress has reached the
		// target. The gauge is then full and both labels show the target.
		if(Singleton< NetManager >.Instance.db.mission().cleared != 0 || (Singleton< NetManager >.Instance.db.mission().current >= Singleton< NetManager >.Instance.db.mission().target)){
			missionGauge.fillAmount = 1;
			missionRemaining.text = "CLEARED!";
			missionRemainingLbl.text = string.Empty;
			missionTarget.text = string.Empty + Singleton< NetManager >.Instance.db.mission().target;
			missionValue.text = string.Empty + Singleton< NetManager >.Instance.db.mission().target;
		}else{
			// Float division for the fill: current 3 of target 12 gives 0.25.
			missionGauge.fillAmount = (Singleton< NetManager >.Instance.db.mission().current*1.0f / (Singleton< NetManager >.Instance.db.mission().target*1.0f));
			missionRemaining.text = Singleton< NetManager >.Instance.db.GetTimeMissionEnd();
			missionTarget.text = string.Empty + Singleton< NetManager >.Instance.db.mission().target;
			missionValue.text = string.Empty + Singleton< NetManager >.Instance.db.mission().current;
		}
		
		FillSlider( true );
	}

	public virtual void OnDestroy(){
		activated = false;
	}
/// <summary>
/// Update this instance.
/// </summary>
	public virtual void  Update (  ){
		// moving follows slider.idle, and each change is copied once into HudManager.transition,
		// which the visibility logic below reads.
		if(!moving && !slider.idle){
			Singleton< HudManager >.Instance.transition = true;
			moving = true;
		}else if(moving && slider.idle){
			Singleton< HudManager >.Instance.transition = false;
			moving = false;
		}
		
		// With no modal window, the avatar is hidden while a transition runs and shown again after
		// it. With a window open it stays hidden unless EquipMenu is active, and showVisual is
		// cleared so it reappears once the window closes and no transition runs.
		if(Singleton< ModalManager >.Instance.window == null){
			if(Singleton< HudManager >.Instance.transition && showVisual){
				if(Singleton< Manager >.Instance.chara != null) Singleton< Manager >.Instance.chara.gameObject.SetActive(false);
				if(Singleton< Manager >.Instance.spirit != null)Singleton< Manager >.Instance.spirit.gameObject.SetActive(false);
				
				showVisual = false;
				
			}else if( !showVisual && !Singleton< HudManager >.Instance.transition){
				
				if( Singleton< Manager >.Instance.chara != null )Singleton< Manager >.Instance.chara.gameObject.SetActive( true );
				if( Singleton< Manager >.Instance.spirit != null )Singleton< Manager >.Instance.spirit.gameObject.SetActive( true );
				
				showVisual = true;
			}
		}else{
			
			showVisual = false;
			
			if(!EquipMenu.activated){
				if( Singleton< Manager >.Instance.chara != null )Singleton< Manager >.Instance.chara.gameObject.SetActive( false );
				if( Singleton< Manager >.Instance.spirit != null )Singleton< Manager >.Instance.spirit.gameObject.SetActive( false );
			}
		}
		
		if(Singleton< NetManager >.Instance.db.mission().cleared == 0)
			if(Singleton< NetManager >.Instance.db.mission().current < Singleton< NetManager >.Instance.db.mission().target)
				missionRemaining.text = Singleton< NetManager >.Instance.db.GetTimeMissionEnd();

		if(Singleton< ModalManager >.Instance.window == null && !Singleton< HudManager >.Instance.transition && !TutorialManager.activated && Input.GetKeyDown(KeyCode.Escape))
			Singleton< ModalManager >.Instance.Execute( BUTTON_ACTION.BACK );
		
		// The avatar is rebuilt only when LoadingManager is not busy, so several quick flicks
		// collapse into one load that uses the last disp value.
		if(reloadVisual && !Singleton< LoadingManager >.Instance.busy ){
			reloadVisual = false;
			LoadAvater(lastDisp);
		}	
	}

	public virtual void UpdatePosition (int dir){
		if(dir !=0){
			pointer += dir;
			// Wraps one step at either end: with 5 sets, pointer 4 plus 1 becomes 0, and 0 minus 1
			// becomes 4.
			if(pointer < 0) pointer = count -1;
			if(pointer >= count) pointer = 0;
			
			TutorialManager.Trigger( TUTO_TRIGGER.CHARASET_FLICKED );
			FillSlider( true );
		}
	}

	public virtual void FillSlider( bool disp ){
		// Neighbour positions wrap the same way; with a single valid set, all three views show it.
		int p2 = pointer + 1;
		if(p2 >= count) p2 = 0;
		int m2 = pointer - 1;
		if(m2 < 0) m2 = count -1;
		
		// With no valid sets nothing is filled and selectedSet is left unchanged.
		if(count == 0) return;
		
		sets[ 0 ].FillData( (int)validSets[ m2 ] );
		sets[ 1 ].FillData( (int)validSets[ pointer ] );
		sets[ 2 ].FillData( (int)validSets[ p2 ] );
		
		// The skill explanation uses only the character unit of the centre set.
		BinaryLoader.db_units_struct1 unitData = Singleton< NetManager >.Instance.db.units()[ (int)Singleton< NetManager >.Instance.db.sets()[(int)validSets[ pointer ]].chara_unit_id ];
		N_Skill_explain.setCharaData( unitData );
		
		Singleton< HudManager >.Instance.selectedSet = (int)validSets[ pointer ];
		reloadVisual = true;
		lastDisp = disp;
	}
	
	public virtual void Reload(){
		validSets = Singleton< NetManager >.Instance.db.GetValidSets();
		int cnt = 0;
		int currentSet = Singleton< HudManager >.Instance.selectedSet;
		// Matches against the currently selected set id and turns it into its position.
		foreach(int iter in validSets){
			if(iter == currentSet)
				pointer = cnt;
			
			cnt +=1;
		}
		
		count = validSets.length;
		FillSlider(true);
		
	}
	
	void wrirteFootSubWin( UnitDescriptor d ){
	}

	public virtual void LoadAvater( object disp ){
		if( Singleton< Manager >.Instance.chara != null )
			DestroyImmediate( Singleton< Manager >.Instance.chara.gameObject );
		
		if( Singleton< Manager >.Instance.spirit != null )
			DestroyImmediate( Singleton< Manager >.Instance.spirit.gameObject );

		// Both avatars are destroyed at once before the loading coroutine starts, so nothing from
		// the previous set remains while it loads.
		StartCoroutine_Auto(Singleton< LoadingManager >.Instance.CharaSetLoading( CHARASET_LOADING_TYPE.CHARASET_SELECT,(bool)disp ));
	}

	public virtual void OnPressBtnStartQ(){
		// Once the quest start check passes, the slider is disabled so no further flicks change
		// the selection.
		if(Singleton< HudManager >.Instance.questStartWithCheck(  )){
			slider.enabled = false;
		}
	}
	
	public virtual void  OnPressBack (  ){
		Singleton< ModalManager >.Instance.Execute( BUTTON_ACTION.BACK );
	}

	public virtual void  Main (  ){}
}
