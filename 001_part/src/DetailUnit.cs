/*
 * Shows one unit's details and runs a three-stage level-up flow on the same screen. The unit
 * record is set beforehand through the static setDetail overloads, and static flags raised
 * elsewhere are picked up in Update to spawn effect prefabs. FillData is the central renderer: it
 * fills the common labels and then builds the selection, effect or result layout according to the
 * static level-up mode flags. Reload, ReFillData, OnReLevelup and the end of LevelupSequence all
 * call back into FillData. The unit visual held by HudManager is placed from its Positioner's
 * first entry, scaled by pinch in Update, and destroyed in OnDestroy.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DetailUnit : MonoBehaviour
{
    public UISprite bck_skill;
    public UISprite bck_profile;
    public Transform top;
    public GenericButton btn_detail;
    public UISprite img_attribute;
    public UISprite img_weapon_type;
    public UILabel lbl_hp;
    public UILabel lbl_at;
    public UILabel lbl_hl;
    public UILabel lbl_skill;
    public UILabel lbl_cost;
    public UISprite lbl_cost_bg;
    public UILabel lbl_profile;
    public UISprite img_expand_tile;
    public UILabel lbl_lv_now;
    public UISprite img_new;
    public UISprite img_skillUp;
    public Transform tra_info_skill;
    public GenericButton btn_equip_now;
    public UILabel lbl_learn_info;
    public Transform normalFooter;
    public Transform levelupRoot;
	public Transform levelupFooter;
    public UILabel levelupConsume;
    public GenericButton levelupButton;
    public UISprite img_select_ok;
    public UILabel lbl_select_ok;
    public bool isHide;
    public Transform ropeDispSWTranGrp;
    public Transform hotSpot;
    public Transform footSpot;

    /// <summary>
    /// Fetched in Awake from the same GameObject; every display toggle in FillData goes through it,
    /// so FillData must not run before Awake.
    /// </summary>
    YuGUI yu;
    
    /// <summary>
    /// Static flags can be raised before any DetailUnit exists; the next Update of an instance
    /// consumes them.
    /// </summary>
    public static string info_skill = string.Empty;
    public static bool dispSkillLvUpFlg = false;
    public static bool dispNewUnitGetFlg = false;
    public static bool dispUnitGetFlg = false;

	/// <summary>
	/// These static flags choose FillData's layout. Entering a mode clears the other two flags, and
	/// OnDestroy resets all three so the next screen opens in plain detail mode.
	/// </summary>
	public static bool levelupMode = false;
	public static bool levelupEffectMode = false;
	public static bool levelupResultMode = false;
    
	// ユニットバトル画面には適切なレベルとオーバーリミットのユニットを表示したいのでこれらの変数とそれをセットする関数を追加。
	public static int fakeLevel = -1;
	/// <summary>
	/// A value of -1 means the record's own level_max or overlimit is used.
	/// </summary>
	public static int fakeOverlimit = -1;

	/// <summary>
	/// A shared static record; Start fills nothing while it is null.
	/// </summary>
	public static BinaryLoader.db_units_struct1 data;
    /// <summary>
    /// This overload resets both overrides to -1, so values passed for the unit battle screen do
    /// not carry over to the next unit. Reload also goes through this overload.
    /// </summary>
    public static void setDetail(BinaryLoader.db_units_struct1 uniData) { data = uniData; fakeLevel = -1; fakeOverlimit = -1; }
	// ユニットバトル画面に渡したいレベル情報が上書きされるように関数を追加
    public static void setDetail(BinaryLoader.db_units_struct1 uniData, int lvl, int over) { data = uniData; fakeLevel = lvl; fakeOverlimit = over; }
    public static void displayUnitGet() { dispUnitGetFlg = true; }
    public static void displayNewUnitGet() { dispNewUnitGetFlg = true; }
    /// <summary>
    /// Both this and displaySlillLvUp clear info_skill and raise the same flag, so both end in
    /// callDisplaySkillLvUpInfo spawning OverlimitFX.
    /// </summary>
    public static void displayOverlimit() { DetailUnit.info_skill = string.Empty; dispSkillLvUpFlg = true; }
	public static void displaySlillLvUp(){ DetailUnit.info_skill = string.Empty; dispSkillLvUpFlg = true; }
	public static void displaySlillLvUpInfo(string info){ DetailUnit.info_skill = info; dispSkillLvUpFlg = true; }
    /// <summary>
    /// Only a strict increase triggers the effect: 2 to 3 does, while 3 to 3 does nothing.
    /// </summary>
    public static void checkOverlimit(int before, int after) { if(before < after) displayOverlimit(); }
    
    /// <summary>
    /// Number of levels to add in the selection screen, starting at 1. FillLevelUp reads
    /// simulation() at index currentLevel-1, and the plus and minus handlers keep the value between
    /// 1 and that array's length.
    /// </summary>
    private int currentLevel = 1;
	/// <summary>
	/// Deltas from the step last shown by FillLevelUp: the result layout prints them as "(+n)", and
	/// saveDecCrystal sets the particle count in LevelupSequence.
	/// </summary>
	private int saveIncHp;		
	private int saveIncAttack;	
	private int saveIncHeal;	
	private int saveDecCrystal;

    /// <summary>
    /// Holds the latest effect spawned by callDisplayNewUnitGet or callDisplaySkillLvUpInfo;
    /// OnPressBack destroys it.
    /// </summary>
    public Transform special;
    
    public virtual void Awake()
    {
        yu = (YuGUI)transform.GetComponent("YuGUI");
        // OnSwitchDispMenus flips this: true places the visual at its size value, false at its
        // zoom value.
        isHide = true;
    }
    
    public virtual void Start()
    {
        if ((object)data != null)
        {
            // The background window is created only when no "detail" handle exists yet; OnDestroy
            // clears the handle, so the next screen creates a fresh one.
            if (!Singleton<PrefabPool>.Instance.CheckHandles("detail"))
            {
                Singleton<PrefabPool>.Instance.KeepHandle(Singleton<PrefabPool>.Instance.AddTo("Window1", GameObject.Find("TextBgPanel").transform, Vector3.one, Vector3.zero), "detail");
                Singleton<PrefabPool>.Instance.SendMessageToHandles("detail", "resize", "l");
                Singleton<PrefabPool>.Instance.SendMessageToHandles("detail", "switchDispBGSheet", true);
            }

            FillData();
        }
        // Runs after FillData so that FillData's own SetActive(true) on btn_detail cannot undo the
        // tutorial hiding.
        if (TutorialManager.activated)
        {
            btn_detail.gameObject.SetActive(false);
        }
    }

    public virtual void Reload()
    {
		// Reads the unit again from the database by unit_id, so stats reflect a finished level-up.
		// The one-argument overload also clears any level or overlimit override.
		setDetail(
        	(BinaryLoader.db_units_struct1)Singleton<NetManager>.Instance.db.FindUnitById(data.unit_id)
        );

        FillData();
    }


    public virtual void Update()
    {
        // Pinch steps the scale each frame: shrinking only while x is above 1 and growing only
        // while below 2. The bound is checked before the step, so 1.95 with a pinch of 0.1 becomes
        // 2.05, and growth stops there.
        if (Singleton<HudManager>.Instance.unitVisual != null)
        {
            if (Singleton<Manager>.Instance.pinch < 0 && Singleton<HudManager>.Instance.unitVisual.localScale.x > 1)
            {
                Singleton<HudManager>.Instance.unitVisual.localScale = Vector3.one * (Singleton<HudManager>.Instance.unitVisual.localScale.x + Singleton<Manager>.Instance.pinch);
            }
            else if (Singleton<Manager>.Instance.pinch > 0 && Singleton<HudManager>.Instance.unitVisual.localScale.x < 2)
            {
                Singleton<HudManager>.Instance.unitVisual.localScale = Vector3.one * (Singleton<HudManager>.Instance.unitVisual.localScale.x + Singleton<Manager>.Instance.pinch);
            }
        }

        // Each handler clears its flag first, so an effect is spawned once and not every frame.
        if (dispSkillLvUpFlg) { callDisplaySkillLvUpInfo(); }
        if (dispNewUnitGetFlg) { callDisplayNewUnitGet(); }
        if (dispUnitGetFlg) { callDisplayUnitGet(); }
    }
    
    public virtual void OnDestroy()
    {
		// The modes are static, so without this reset the next detail screen would reopen in a
		// level-up layout.
		levelupMode = false;
		levelupEffectMode = false;
		levelupResultMode = false;
		
		if(Singleton<PrefabPool>.Instance != null) Singleton<PrefabPool>.Instance.ClearHandles("detail");
        if (Singleton<HudManager>.Instance != null && Singleton<HudManager>.Instance.unitVisual != null)
        {
            Destroy(Singleton<HudManager>.Instance.unitVisual.gameObject);
        }
        
        AutoFilter.activate = true;
    }

	/// <summary>
	/// Fills the shared labels, then builds the layout for the active level-up mode, and finally
	/// starts unit loading unless in effect or result mode.
	/// </summary>
	public virtual void FillData ()
	{
		// 表示されるユニットのレベルを確定する（ユニットバトル画面に渡されてきた特殊なものかもしれないし、セーブデータにあるものかもしれない）
		int level, overlimit;
		// Here level is only the cap printed after the slash. For example, fakeLevel 40 gives
		// "current/40"; otherwise level_max is used.
		if(fakeLevel > -1) level = fakeLevel;
		else level = data.level_max;
		if(fakeOverlimit > -1) overlimit = fakeOverlimit;
		else overlimit = data.overlimit;

        lbl_hp.text = string.Empty + data.hp;
        lbl_at.text = string.Empty + data.attack;
        lbl_hl.text = string.Empty + data.heal;
        // In result mode, the deltas saved by the last FillLevelUp are appended in the NGUI colour
        // [66ccff].
        if(levelupResultMode){
			lbl_hp.text += "[66ccff](+" + saveIncHp + ")";
			lbl_at.text += "[66ccff](+" + saveIncAttack + ")";
			lbl_hl.text += "[66ccff](+" + saveIncHeal + ")";
		}
		
        // skill_id counts from 1, so entry skill_id-1 is read. The displayed value is the base
        // parameter plus skill_level times levelModifier: base 10, level 3 and modifier 2 give 16,
        // which replaces "$" in the description.
        if (data.type == 2 && data.skill_id > 0)
        {
            var skillEffectParameter = Singleton<Manager>.Instance.skillData.skillList[data.skill_id - 1].effects[0].param;
            float skEfV = skillEffectParameter.GetValue();
            skEfV += (data.skill_level * Singleton<Manager>.Instance.skillData.skillList[data.skill_id - 1].levelModifier);
            lbl_skill.text = data.description.Replace("$", SkillParameterDescriptor.GetDisplay(skEfV, skillEffectParameter.type));
        }
        else
        {
            lbl_skill.text = data.description;
        }
		// '力'skill
		if (data.type == 3)
		{
			// Only type 3 shows a cost with its background; every other type gets an empty label
			// and a hidden background.
			lbl_cost.text = string.Empty + Singleton<Manager>.Instance.skillData.GetCost((int)data.skill_id, (int)data.skill_level);
			lbl_cost_bg.enabled = true;
		}
		else 
		{
			lbl_cost.text = string.Empty;
			lbl_cost_bg.enabled = false; 
		}

        lbl_profile.text = yu.setProfileText(data.unit_id);
		// The overlimit bar is 20 units wide per overlimit, so 3 gives 60 and 0 collapses it.
		img_expand_tile.gameObject.transform.localScale = new Vector3(20 * overlimit, 20, 1);
		
		// The result layout prints the current level in [ff0066] with the cap left uncoloured.
		if(!levelupResultMode) lbl_lv_now.text = string.Empty + data.level + "/" + level;
		else lbl_lv_now.text = "[ff0066]" + data.level + "[-]/" + level;

        bck_skill.spriteName = yu.getSkillExplainBG(data.type);
        
        // 装備ボタンの表示切替
        bool equip_or_not = false;
        // Only type 1 passes true to switchDisp for btn_detail.
        if (data.type == 1)
        {
            equip_or_not = true;
        }
        yu.switchDisp(btn_detail, equip_or_not);

        // 各種帯グラフィック表示切り替え
        bool whether_to_display_weapon_type = false;
        bool whether_the_transparency_or_not = false;
        // Type 1 shows the weapon-type image, and types 2 and 3 show the attribute icon. Any other
        // type shows neither, and a sprite name is set only for an image being shown.
        switch (data.type)
        {
            case 1:
                whether_to_display_weapon_type = true;
                whether_the_transparency_or_not = false;
                break;
            case 2:
                whether_to_display_weapon_type = false;
                whether_the_transparency_or_not = true;
                break;
            case 3:
                whether_to_display_weapon_type = false;
                whether_the_transparency_or_not = true;
                break;
        }
        if (whether_to_display_weapon_type) { img_weapon_type.spriteName = yu.getWeaponTypeImageNamge_l(data.weapon_type); }
        if (whether_the_transparency_or_not) { img_attribute.spriteName = yu.getPrtAttributeIconImage(data.attribute); }
        yu.switchDisp(img_weapon_type, whether_to_display_weapon_type);
        yu.switchDisp(img_attribute, whether_the_transparency_or_not);
        
        // タイトル表示切り替え
        MenuPage.instance.setTitleTxt(data.name);
		
		// Re-enabled on every fill so a hide from an earlier layout does not persist; the mode
		// branches below may hide it again.
		btn_detail.gameObject.SetActive(true);
        
        // レベルアップ
        if (levelupMode)
        {
			levelupResultMode = false;
			levelupEffectMode = false;
			
			top.gameObject.SetActive(false);
            normalFooter.gameObject.SetActive(false);
            lbl_profile.text = string.Empty;
            lbl_cost.text = string.Empty;
            lbl_cost_bg.enabled = false; 
            lbl_skill.text = string.Empty;
            levelupFooter.gameObject.SetActive(true);
            
            bck_skill.spriteName = "detail_area_skill" + data.type + "_small";
            bck_skill.MakePixelPerfect();

            // The x and y moves are split across separate assignments. The result layout later
            // sets x to 353 and y to -109.
            btn_detail.transform.localPosition = new Vector3(100, btn_detail.transform.localPosition.y, btn_detail.transform.localPosition.z);
            lbl_skill.transform.localPosition = new Vector3(lbl_skill.transform.localPosition.x, -14, lbl_skill.transform.localPosition.z);
            btn_detail.transform.localPosition = new Vector3(btn_detail.transform.localPosition.x, -9, btn_detail.transform.localPosition.z);
            bck_skill.transform.localPosition = new Vector3(bck_skill.transform.localPosition.x, -9, bck_skill.transform.localPosition.z);

            switch_btnLevelup(true);
            
			// Selection names OnLevelup here; the result layout names OnReLevelup instead.
			levelupButton.callback = "OnLevelup";
            (levelupButton.transform.FindChild("Label").GetComponent("UILabel") as UILabel).text = "強化する";
            levelupButton.transform.FindChild("Label").localScale = Vector3.one * 20;
                 
            // An empty simulation means no step can be bought. The text then tells a unit already
            // at level_max apart from one that lacks resources.
            if (Singleton<NetManager>.Instance.db.simulation().Length == 0) // 上限か不足
            {
                switch_btnLevelup(false);
                levelupRoot.gameObject.SetActive(false);        
                lbl_skill.text = string.Empty;
                bck_profile.gameObject.SetActive(true);            
                bck_skill.gameObject.SetActive(false);
                btn_detail.gameObject.SetActive(false);
				if(data.level >= data.level_max) {
	        		lbl_profile.text = StaticText.Parse(TEXT.CANT_LEVELUP_TITLE, MODAL_TYPE.NONE);
				} else {
	        		lbl_profile.text = StaticText.Parse(TEXT.CANT_LEVELUP_REASON, MODAL_TYPE.NONE);
				}
            }
            else
            {
                switch_btnLevelup(true);
                levelupRoot.gameObject.SetActive(true);
                bck_skill.gameObject.SetActive(true);
                bck_profile.gameObject.SetActive(false);
                btn_detail.gameObject.SetActive(true);
                // Keeps whatever currentLevel was chosen before this fill.
                FillLevelUp();
            }
        // レベルアップエフェクト
        }else if(levelupEffectMode){
            lbl_cost.text = string.Empty;
        	lbl_cost_bg.enabled = false;
			levelupMode = false;
			levelupResultMode = false;

			top.gameObject.SetActive(false);
            normalFooter.gameObject.SetActive(false);
            lbl_profile.text = string.Empty;
            lbl_cost.text = string.Empty;
            lbl_skill.text = string.Empty;
            switch_btnLevelup(false);
            levelupRoot.gameObject.SetActive(false);
            lbl_skill.text = string.Empty;
            bck_skill.gameObject.SetActive(false);
            btn_detail.gameObject.SetActive(false);

            StartCoroutine(LevelupSequence());
        // レベルアップリザルト
        }else if(levelupResultMode){
			// Result layout: restores the header, spawns LevelUpFX, and reuses the level-up button
			// for another round.
			Singleton<HudManager>.Instance.transition = false;
			levelupMode = false;
			levelupEffectMode = false;

			top.gameObject.SetActive(true);
            levelupRoot.gameObject.SetActive(false);
            bck_profile.gameObject.SetActive(false);
            lbl_profile.text = string.Empty;
            
            Singleton<PrefabPool>.Instance.AddTo("LevelUpFX", transform.parent);

            btn_detail.transform.localPosition = new Vector3(353, btn_detail.transform.localPosition.y, btn_detail.transform.localPosition.z);
			bck_skill.MakePixelPerfect();

			
            switch_btnLevelup(true);

			levelupButton.callback = "OnReLevelup";
            (levelupButton.transform.FindChild("Label").GetComponent("UILabel") as UILabel).text = "続けて\n強化する";
		    levelupButton.transform.FindChild("Label").localScale = Vector3.one * 18;

			// For type 1, up to three learned words are joined with "、" inside the quoted message.
			// Four or more are reported as a count instead, for example "奥義ことばを5個覚えました".
			if(Singleton<NetManager>.Instance.db.learned().Length > 0) {

                if (data.type == 1)
                {
                    if (Singleton<NetManager>.Instance.db.learned().Length < 4)
                    {
                        lbl_skill.text = "奥義ことば「";
                        // Puts the separator only between names, never before the first.
                        bool isfirst = true;
                        for (int i = 0, m = Singleton<NetManager>.Instance.db.learned().Length; i < m; i++)
                        {
                            if(isfirst) isfirst = false;
                            else lbl_skill.text += "、";
                            lbl_skill.text += Singleton<NetManager>.Instance.db.learned()[i];
                        }
                        lbl_skill.text += "」を覚えた！";
                    }else
                        lbl_skill.text = "奥義ことばを" + Singleton<NetManager>.Instance.db.learned().Length + "個覚えました";
                }
                else if (data.type == 2)
                {
                    lbl_skill.text = "武器効果が上がりました！";
                }
                else
                {
                    lbl_skill.text = "変化コストが下がりました！";
                }
                bck_skill.gameObject.SetActive(true);
                btn_detail.gameObject.SetActive(true);
                // Moves the skill panel 100 units below its selection-layout position (-14/-9 to
                // -114/-109).
                lbl_skill.transform.localPosition = new Vector3(lbl_skill.transform.localPosition.x, -114, lbl_skill.transform.localPosition.z);
                btn_detail.transform.localPosition = new Vector3(btn_detail.transform.localPosition.x, -109, btn_detail.transform.localPosition.z);
                bck_skill.transform.localPosition = new Vector3(bck_skill.transform.localPosition.x, -109, bck_skill.transform.localPosition.z);
            }
            else
            {
                lbl_cost.text = string.Empty;
			    lbl_cost_bg.enabled = false;
                lbl_skill.text = string.Empty;
                bck_skill.gameObject.SetActive(false);
                btn_detail.gameObject.SetActive(false);
            }
		}
		
		
		// The model is not reloaded during the effect or the result, so the visual that
		// LevelupSequence tweened stays in place.
		if(!levelupEffectMode && !levelupResultMode) StartCoroutine(
            Singleton<LoadingManager>.Instance.UnitLoading(data.unit_id, data.prefab, this)
        );
    }
    
    /// <summary>
    /// Replaces the record without touching fakeLevel or fakeOverlimit.
    /// </summary>
    public virtual void ReFillData(BinaryLoader.db_units_struct1 uniData)
    {
        data = uniData;
        FillData();
    }

    /// <summary>
    /// Sequence: fade to black at 0.85 alpha for 0.5 s, crystal particles, a 1.9 s wait, a bounce
    /// from 1.3 times the scale, and a 0.5 s fade out. It then switches the flags to result mode
    /// and refills. HudManager.transition stays true throughout.
    /// </summary>
    public virtual IEnumerator LevelupSequence ()
	{        
		Singleton<HudManager>.Instance.transition = true;
		Singleton<HudManager>.Instance.foregroundFilter.renderer.material.color = Color.black;		
		Singleton<HudManager>.Instance.foregroundFilter.FadeIn(.5f, -1);
		Singleton<HudManager>.Instance.foregroundFilter.defaultAlpha = 0.85f;

		yield return new WaitForSeconds(0.5f);
		
		Transform effect = Singleton<PrefabPool>.Instance.AddTo("CrystalParticle", Singleton<Manager>.Instance.gameRoot);
        effect.position = new Vector3(effect.position.x, 3.5f, effect.position.z);
        (effect.Find("Flare01").Find("Rock01").GetComponent("ParticleSystem") as ParticleSystem).Emit(saveDecCrystal <= 6 ? 5 * saveDecCrystal : 30);

        yield return new WaitForSeconds(1.9f);
		
		// The tween runs from 1.3 times the current scale back to the current scale over 0.8 s.
		TweenScale tween = Singleton<HudManager>.Instance.unitVisual.gameObject.AddComponent("TweenScale") as TweenScale;
		tween.from = Singleton<HudManager>.Instance.unitVisual.localScale * 1.3f;
		tween.to = Singleton<HudManager>.Instance.unitVisual.localScale;
		tween.duration = 0.8f;
		tween.method = UITweener.Method.BounceIn;
		
		
		Singleton<HudManager>.Instance.foregroundFilter.FadeOut(.5f, -1);
        yield return new WaitForSeconds(0.5f);
        Singleton<HudManager>.Instance.foregroundFilter.renderer.material.color = Color.white;
        Singleton<HudManager>.Instance.foregroundFilter.defaultAlpha = 1f;

		// The flags must change before FillData so that its result branch runs and loading is not
		// restarted.
		levelupEffectMode = false;
		levelupResultMode = true;
		Singleton<HudManager>.Instance.transition = false;
		
		FillData();
    }
 
	/// <summary>
	/// Toggles the level-up button together with its OK marker and label.
	/// </summary>
	void switch_btnLevelup(bool b)
	{
        yu.switchBtn(levelupButton, b);
        yu.switchDisp(img_select_ok, b);
        yu.switchDisp(lbl_select_ok, b);
	}
    
	public virtual void FillLevelUp ()
    {
		// Entry e holds the stats after currentLevel steps. With data.level 10 and currentLevel 3,
		// the labels read 10, 13 and "13 (+3)".
		BinaryLoader.equip_simulate_struct0 e = Singleton<NetManager>.Instance.db.simulation()[currentLevel - 1];
		
		(levelupRoot.Find("LV1Label").GetComponent("UILabel") as UILabel).text = "Lv";
		(levelupRoot.Find("LV2Label").GetComponent("UILabel") as UILabel).text = "Lv";
		(levelupRoot.Find("LV3Label").GetComponent("UILabel") as UILabel).text = "Lv";					
		(levelupRoot.Find("LV1").GetComponent("UILabel") as UILabel).text = string.Empty + data.level;
		(levelupRoot.Find("LV3").GetComponent("UILabel") as UILabel).text = string.Empty + (data.level + currentLevel);
		(levelupRoot.Find("LV2").GetComponent("UILabel") as UILabel).text = string.Empty + (data.level + currentLevel) + "[66ccff] (+" + currentLevel + ")";;
		
		levelupRoot.Find("ArrowMinus").SendMessage("SetAvailable", true);
		(levelupRoot.Find("ValueHp").GetComponent("UILabel") as UILabel).text = "[ff0066]" + e.hp + "[66ccff](+" + (e.hp - data.hp) + ")";
		(levelupRoot.Find("ValueAttack").GetComponent("UILabel") as UILabel).text = "[ff0066]" + e.attack + "[66ccff](+" + (e.attack - data.attack) + ")";
		(levelupRoot.Find("ValueHeal").GetComponent("UILabel") as UILabel).text = "[ff0066]" + e.heal + "[66ccff](+" + (e.heal - data.heal) + ")";
		
		// Shows the crystals now, the crystals after paying e.cost (in red), and e.next in
		// parentheses.
		levelupConsume.text = Singleton<NetManager>.Instance.db.status().crystal + " ⇒ [ff0066]" + (Singleton<NetManager>.Instance.db.status().crystal - e.cost) + "[-] (次:" + e.next + ")";
		
		// Saved here because the result layout and the particle count need the values of the step
		// that was confirmed.
		saveIncHp = e.hp - data.hp;
		saveIncAttack = e.attack - data.attack;
		saveIncHeal = e.heal - data.heal;
		saveDecCrystal = e.cost;
		
		// The minus arrow is disabled at 1 step and the plus arrow at the last simulation entry.
		if(currentLevel <= 1) levelupRoot.Find("ArrowMinus").SendMessage("SetAvailable", false);
		else levelupRoot.Find("ArrowMinus").SendMessage("SetAvailable", true);
		if(currentLevel >= Singleton<NetManager>.Instance.db.simulation().Length) levelupRoot.Find("ArrowPlus").SendMessage("SetAvailable", false);
		else levelupRoot.Find("ArrowPlus").SendMessage("SetAvailable", true);
    }

    public virtual void OnLevelupPlus()
    {
        currentLevel++;
        // Kept at or below the number of simulation entries, so index currentLevel-1 stays valid.
        if(currentLevel >= Singleton<NetManager>.Instance.db.simulation().Length) currentLevel = Singleton<NetManager>.Instance.db.simulation().Length;
        FillLevelUp();
    }

    public virtual void OnLevelupMinus()
    {
        currentLevel--;
        // Never below 1, so the index never goes negative.
        if(currentLevel < 1) currentLevel = 1;
        FillLevelUp();
    }

    public virtual void OnLevelup(string msg)
    {
        // The request input is rebuilt as the unit id followed by the step count. The confirmation
        // popup quotes the cost from the same simulation entry FillLevelUp showed.
        Singleton<NetManager>.Instance.input.Clear();
		Singleton<NetManager>.Instance.input.Add(data.id);
		Singleton<NetManager>.Instance.input.Add(currentLevel);
		Singleton<ModalManager>.Instance.GenericPopupTwoButtons("", "言魂の結晶を[ff0066]" + Singleton<NetManager>.Instance.db.simulation()[currentLevel - 1].cost + "個[-]消費して\nユニットのレベルを" + currentLevel + "上昇します。\nよろしいですか？", TEXT.BOOTOMPUP_COMMON_C, BUTTON_ACTION.EX_DETAIL_LEVELUP);
    }

    public virtual void OnReLevelup(string msg)
    {
        // Returns to selection with a single step and reloads the record so that the new level is
        // the starting point.
        currentLevel = 1;
        levelupMode = true;
        levelupResultMode = false;
        Reload();
    }

    public virtual void OnPressDetailSkill()
    {
		N_Skill_explain.Call_SkillExplain_window(data);
    }

    public virtual void OnPressBack()
    {
        // Only the latest spawned effect is tracked, so only that one is destroyed here.
        if(special != null) Destroy(special.gameObject);
        Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.EX_LINK_BACK);
    }

	public virtual void LoadingOver ()
	{
        if (Singleton<HudManager>.Instance.unitVisual != null)
        {
            Positioner p = Singleton<HudManager>.Instance.unitVisual.GetComponent("Positioner") as Positioner;
            // A FOOT anchor uses footSpot and any other anchor uses hotSpot, converted through the
            // "Summon Camera" with the entry's offset.
            Vector2 v = Utils.HUDToWorld(p.positionList[0].anchor != ANCHOR_TYPE.FOOT ? hotSpot : footSpot, GameObject.Find("Summon Camera").camera, p.positionList[0].offset);
            float zm = p.positionList[0].size;
            // Any level-up mode uses the entry's zoom value instead of its size value.
            if(levelupMode || levelupEffectMode || levelupResultMode) {
	            zm = p.positionList[0].zoom;
	        }
            // Shifts by the scaled centre-of-interest offset so that point lands on the anchor.
            Singleton<HudManager>.Instance.unitVisual.localPosition = v - (Vector2)p.positionList[0].centerOfInterest.localPosition * zm;
            Singleton<HudManager>.Instance.unitVisual.localScale = Vector3.one * zm * Utils.DESIGN_RATIO();
            
            Quaternion q = Singleton<HudManager>.Instance.unitVisual.localRotation;
            Vector3 av = q.eulerAngles;
            // Resetting z before RotateAround keeps repeated calls from adding their rotations
            // together.
            av.z = 0;
            q.eulerAngles = av;
            Singleton<HudManager>.Instance.unitVisual.localRotation = q;
            Singleton<HudManager>.Instance.unitVisual.RotateAround(p.positionList[0].centerOfInterest.position, Vector3.forward, p.positionList[0].rotation);
        }
    }
    
    public virtual void OnSwitchDispMenus()
    {
        isHide = !isHide;
        // Also drives the placement below: isHide true uses size and false uses zoom, each scaled
        // by DESIGN_RATIO.
        yu.switchDisp(ropeDispSWTranGrp, isHide);
        
        if (Singleton<HudManager>.Instance.unitVisual != null)
        {
            Positioner p = Singleton<HudManager>.Instance.unitVisual.GetComponent("Positioner") as Positioner;
            Vector2 v = Utils.HUDToWorld(p.positionList[0].anchor != ANCHOR_TYPE.FOOT ? hotSpot : footSpot, GameObject.Find("Summon Camera").camera, p.positionList[0].offset);

			if (isHide)
			{
                Singleton<HudManager>.Instance.unitVisual.localPosition = v - (Vector2)p.positionList[0].centerOfInterest.localPosition * p.positionList[0].size;
                Singleton<HudManager>.Instance.unitVisual.localScale = Vector3.one * p.positionList[0].size * Utils.DESIGN_RATIO();
			}
			else
			{
                Singleton<HudManager>.Instance.unitVisual.localPosition = v - (Vector2)p.positionList[0].centerOfInterest.localPosition * p.positionList[0].zoom;
                Singleton<HudManager>.Instance.unitVisual.localScale = Vector3.one * p.positionList[0].zoom * Utils.DESIGN_RATIO();
			}
            
            Quaternion q = Singleton<HudManager>.Instance.unitVisual.localRotation;
            Vector3 av = q.eulerAngles;
            av.z = 0;
            q.eulerAngles = av;
            Singleton<HudManager>.Instance.unitVisual.localRotation = q;
            Singleton<HudManager>.Instance.unitVisual.RotateAround(p.positionList[0].centerOfInterest.position, Vector3.forward, p.positionList[0].rotation);
        }
    }

    public virtual void callDisplayUnitGet()
    {
        dispUnitGetFlg = false;
        if (!TutorialManager.activated)
        {
            // The equip-now button stays hidden during the tutorial.
            btn_equip_now.gameObject.SetActive(true);
        }
    }

    public virtual void callDisplayNewUnitGet()
    {
        dispNewUnitGetFlg = false;
        // Overwrites any earlier reference, so OnPressBack can only destroy the latest effect.
        special = Singleton<PrefabPool>.Instance.AddTo("NewUnitFX", transform);
    }

    public virtual void callDisplaySkillLvUpInfo()
    {
        dispSkillLvUpFlg = false;
        special = Singleton<PrefabPool>.Instance.AddTo("OverlimitFX", transform);
    }

    public virtual void equipNow()
    {
        // Hands the action to ModalManager; nothing else changes here.
        Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.EX_DETAIL_EQUIP_NOW);
    }
}
