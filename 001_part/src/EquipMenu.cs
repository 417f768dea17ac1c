/*
 * Drives the three-panel equip set slider. Init sizes the grid to the screen, then FillSlider
 * fills the left, center and right views with the sets around centerPosi. It also copies the
 * center set's unit ids into the static selection fields and flags an avatar reload. Update
 * performs that reload once the loader is idle, and hides the character and spirit while the
 * slider moves. The statics carry the selection between this menu and other screens, with -1
 * meaning an empty slot.
 */
using UnityEngine;

[System.Serializable]
public class EquipMenu : MonoBehaviour {

public UIGrid content;
public pagingSlider slider;
public EquipSetView[] sets;

[System.NonSerialized]
static public int centerPosi;	// 中央表示情報
[System.NonSerialized]
static public bool updatedFlg;	// Unit情報更新判定

static public int select_set;	// 選択したセット編成No
static public int select_id_char;	// 選択したキャラUnitID
static public int select_id_wepon;	// 選択した武器Unit ID
static public int select_id_pet;	// 選択したペットUnit ID
static public int select_wepon_type;	// 選択したキャラの武器タイプ
static public int change_weapon_type;	// 変更武器 武器タイプ

static public bool changeWeaponTypeFlg;	// WeaponType変更判定

static public int selected_unit_id;
static public bool activated;
static public bool moving;

public BinaryLoader.db_units_data data;

public int set1WeaponState;
public int set2WeaponState;
public int set3WeaponState;

static public Transform HotSpot;
public Transform hotSpot;
private bool isReposition;
private bool showVisual = true;
private int setLength;
private bool reloadVisual;

	/// <summary>
	/// Unit type 1 compares the chara selection, 2 the weapon and 3 the pet; any other type reports
	/// no difference.
	/// </summary>
	static public bool checkSelectedDiff ( int unitType, int unitId ) {
		bool diff = false;

		switch ( unitType ) {
			case 1:
				if ( select_id_char != unitId ) diff = true;
				break;
			case 2:
				if ( select_id_wepon != unitId ) diff = true;
				break;
			case 3:
				if ( select_id_pet != unitId ) diff = true;
				break;
		}
		return diff;
	}

	/// <summary>
	/// Types outside 1 to 3 change nothing and leave updatedFlg as it is.
	/// </summary>
	static public void setSelectedUnit ( int unitType, int unitId ) {
		switch ( unitType ) {
			case 1:
				select_id_char = unitId;
				updatedFlg = true;
				Debug.Log(" select CHAR  ");
				break;
			case 2:
				select_id_wepon = unitId;
				updatedFlg = true;
				Debug.Log(" select WEPON ");
				break;
			case 3:
				select_id_pet = unitId;
				updatedFlg = true;
				Debug.Log(" select PET   ");
				break;
		}
	}

	static public bool ck_charaSelected () {
		// GetCenterSet writes -1 when the center set has no character, so any negative id means
		// none is selected.
		return 0 <= select_id_char;
	}

	public void Start () {
		HotSpot = hotSpot;

		activated = true;
		Init();

		TutorialManager.Trigger( TUTO_TRIGGER.EQUIP_MENU );
	}
	
	public void Init(){
		// During tutorial scenes below 3 the slider opens on the second set.
		if( TutorialManager.activated && TutorialManager.scene < 3 ) centerPosi = 1;
		
		content.cellWidth = Utils.ScreenWidth();
		slider.unitSize = content.cellWidth;

		float target = content.transform.localPosition.x - content.cellWidth;
		Vector3 v3 = content.transform.localPosition;
		v3.x = target;
		content.transform.localPosition = v3;
		content.Reposition();
		
		setLength = Singleton<NetManager>.Instance.db._units.sets.Length;
		data = Singleton<NetManager>.Instance.db._units;

		FillSlider();
		
	}
	
	public void Update () {
		// moving records the last slider state, so HudManager.transition is written only when the
		// slider starts or stops.
		if ( !moving && !slider.idle ) {
			Singleton<HudManager>.Instance.transition = true;
			moving = true;
		}else if ( moving && slider.idle ) {
			Singleton<HudManager>.Instance.transition = false;
			moving = false;
		}

		if ( Singleton<HudManager>.Instance.transition && showVisual ) {
			if( Singleton<Manager>.Instance.chara != null ) Singleton<Manager>.Instance.chara.gameObject.SetActive(false);
			if( Singleton<Manager>.Instance.spirit != null ) Singleton<Manager>.Instance.spirit.gameObject.SetActive(false);
			showVisual = false;
		} else if ( !showVisual && !Singleton<HudManager>.Instance.transition ) {
			if( Singleton<Manager>.Instance.chara != null ) Singleton<Manager>.Instance.chara.gameObject.SetActive(true);
			if( Singleton<Manager>.Instance.spirit != null ) Singleton<Manager>.Instance.spirit.gameObject.SetActive(true);
			showVisual = true;
		}
		
		// The reload requested by FillSlider waits here until LoadingManager is no longer busy;
		// reloadVisual stays set until then, so the request is deferred rather than dropped.
		if ( reloadVisual && !Singleton<LoadingManager>.Instance.busy ){
			reloadVisual = false;
			LoadAvater();
		}
	}

	public void OnDestroy () {
		activated = false;
		TutorialManager.Trigger( TUTO_TRIGGER.MENU_OVER );

		// While CharaSetSelection is active, the models are left in place for it.
		if ( !CharaSetSelection.activated ){
			if( Singleton<Manager>.Instance.chara != null ) DestroyImmediate( Singleton<Manager>.Instance.chara.gameObject );
			if( Singleton<Manager>.Instance.spirit != null ) DestroyImmediate( Singleton<Manager>.Instance.spirit.gameObject );
		}
	}

	public void LoadAvater(){
		if( Singleton<Manager>.Instance.chara != null ) DestroyImmediate( Singleton<Manager>.Instance.chara.gameObject );
		if( Singleton<Manager>.Instance.spirit != null ) DestroyImmediate( Singleton<Manager>.Instance.spirit.gameObject );
		StartCoroutine( Singleton<LoadingManager>.Instance.CharaSetLoading( CHARASET_LOADING_TYPE.EQUIP_MENU, true ) );
	}

	public void UpdatePosition ( int dir ) {
		if ( dir != 0 ) {
			centerPosi += dir;
			// Wraps by one step: with three sets, centerPosi 0 and dir -1 give 2, and centerPosi 2
			// with dir 1 gives 0.
			if ( centerPosi < 0 ) centerPosi = setLength - 1;
			if ( setLength <= centerPosi ) centerPosi = 0;
			FillSlider();
		}
	}

	public void FillSlider () {
	
		int rightPosi = centerPosi +1;
		int leftPosi = centerPosi -1;
		
		// The neighbours wrap too: with three sets and center 0, left is 2 and right is 1; with
		// one set, all three views show set 0.
		if( rightPosi >= setLength)rightPosi = 0;
		if( leftPosi < 0 )leftPosi = setLength-1;

		// With no sets nothing is filled, but select_set is still written.
		if(0 < setLength){
			sets[0].FillData(leftPosi);
			sets[1].FillData(centerPosi);
			sets[2].FillData(rightPosi);
			GetCenterSet();
			reloadVisual = true;
		}
		
		select_set = centerPosi;	// 選択セット物No.
	}

	public void GetCenterSet () {
		// The set holds indices into the units array; a negative index is an empty slot and
		// becomes -1 in the matching select_id field.
		int charaID	= Singleton<NetManager>.Instance.db._units.sets[centerPosi].chara_unit_id;
		int wepanID = Singleton<NetManager>.Instance.db._units.sets[centerPosi].weapon_unit_id;
		int petID	= Singleton<NetManager>.Instance.db._units.sets[centerPosi].spirit_unit_id;
		
		if(0 <= wepanID)select_id_wepon	= Singleton<NetManager>.Instance.db._units.units[wepanID].id; else	select_id_wepon = -1;// 選択した武器Unit ID
		if(0 <= petID)	select_id_pet 	= Singleton<NetManager>.Instance.db._units.units[petID].id; else	select_id_pet	= -1;// 選択したペットUnit ID
 
		if(0 <= charaID){
			select_id_char	= Singleton<NetManager>.Instance.db._units.units[charaID].id;	// 武器選択リストから呼ばれる用
			select_wepon_type	= Singleton<NetManager>.Instance.db._units.units[charaID].weapon_type;	// 選択したキャラの武器タイプ
		}else{
			select_id_char	= -1;		// 武器選択リストから呼ばれる用
			select_wepon_type	= -1;	// 選択したキャラの武器タイプ
		}

		// Both flags start cleared for the new center set; setSelectedUnit raises updatedFlg
		// again.
		updatedFlg		= false;	// 下からが変更か判定
		changeWeaponTypeFlg	= false;	// WeaponType変更判定
	}
	
	
 
	public void OnPressFlick ( string dir ) {
		if ( dir == "right" ) Debug.Log("Did tap right");
		else if ( dir == "left" ) Debug.Log("Did tap left");
	}


}
