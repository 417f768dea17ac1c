/*
 * Saves a snapshot of a stage in progress to PlayerPrefs under "rec_" keys and restores it later;
 * "rec_session" set to 1 marks a snapshot as present. Init decides whether snapshots are used at
 * all. Record copies map selection, grid, wave, player parameters, word data, treasure and
 * statistics out of static classes and singletons, ReloadNeeded tells callers whether a snapshot
 * exists, and Reload writes the same keys back. Record and Reload must agree on key names and
 * stored types, so a field added to one needs the other. Some restored values, the summon amounts
 * and a pending treasure, are held in this class's static fields instead of being written back.
 */
using UnityEngine;

[System.Serializable]
public class StateRecorder
{
    /// <summary>
    /// When this is set, Record does nothing.
    /// </summary>
    [System.NonSerialized]
    public static bool debug = false;
    /// <summary>
    /// Init sets this. While it is true, Record and Reload return at once and ReloadNeeded reports
    /// no snapshot.
    /// </summary>
    [System.NonSerialized]
    public static bool disabled = false;
    [System.NonSerialized]
    public static float spiritSummon;
    [System.NonSerialized]
    public static float friendSpiritSummon;
    [System.NonSerialized]
    public static bool lockDuringSummon = false;
    
    [System.NonSerialized]
    public static TreasureContent treasure = null;
    [System.NonSerialized]
    public static Vector2 treasurePos;
    
    /// <summary>
    /// Passing false turns snapshots off, and nothing here resets disabled, so a later call with
    /// true does not turn them back on. Otherwise the flag is created as 0 only when the key is
    /// absent, leaving an existing snapshot flagged.
    /// </summary>
    public static void Init(bool useSavedSessions)
    {
        if (!useSavedSessions) disabled = true;
        if (!disabled && !PlayerPrefs.HasKey("rec_session")) PlayerPrefs.SetInt("rec_session", 0);
    }

    public static void Record()
    {
        // No snapshot is taken in debug mode, during a tutorial or while a summon locks recording.
        if (disabled || debug || TutorialManager.activated || lockDuringSummon) return;

        Debug.Log("RECORDING STATE");

        // The session flag is set to 1 before any other write. If any later step throws, the catch
        // calls Clear, so ReloadNeeded does not report a half-written snapshot.
        try
        {
            // save session data
            PlayerPrefs.SetInt("rec_session", 1);

            // Both rec_stage and rec_sel_stage store selectedStage, and Reload assigns both back
            // to it.
            PlayerPrefs.SetString("rec_stage", MapHandler.selectedStage);
            PlayerPrefs.SetInt("rec_set", Singleton<HudManager>.Instance.selectedSet);
            
            PlayerPrefs.SetInt("rec_stage_id", Stage.currentStage);
            PlayerPrefs.SetInt("rec_quest_id", Stage.currentQuest);
            PlayerPrefs.SetInt("rec_sel_area_id", MapHandler.selectedAreaId);
            PlayerPrefs.SetString("rec_sel_area", MapHandler.selectedArea);
            PlayerPrefs.SetString("rec_sel_area_name", MapHandler.selectedAreaName);
            PlayerPrefs.SetInt("rec_sel_stage_id", MapHandler.selectedStageId);
            PlayerPrefs.SetString("rec_sel_stage", MapHandler.selectedStage);
            // The stage name goes through PlayerPrefsSerializer rather than SetString, and Reload
            // reads it back with Load cast to string.
            PlayerPrefsSerializer.Save("rec_sel_stage_name", MapHandler.selectedStageName);
            PlayerPrefs.SetInt("rec_is_event", MapHandler.isEvent ? 1 : 0);

            // Save grid状態
            PlayerPrefsSerializer.Save("rec_grid_content", Singleton<HudManager>.Instance.grid.content);
            // Reload casts these back to int[,] and UnityScript.Lang.Array[], so the stored types
            // must stay those.
            PlayerPrefsSerializer.Save("rec_grid_bonus", Singleton<HudManager>.Instance.grid.bonus);
            
            // Waves
            PlayerPrefs.SetInt("rec_next_enemy", Stage.currentEnemy);
            
            // Wave Controller
            PlayerPrefs.SetFloat("rec_w_comp", Singleton<Manager>.Instance.wave.completion);
            PlayerPrefs.SetInt("rec_e_total", Singleton<Manager>.Instance.wave.enemyTotal);
            PlayerPrefs.SetInt("rec_e_killed", Singleton<Manager>.Instance.wave.enemyKilled);
            PlayerPrefs.SetInt("rec_e_count", Singleton<Manager>.Instance.wave.enemyCount);
            // wave.Dump() is called just before rt_data is serialized; keep that order if these
            // lines move.
            Singleton<Manager>.Instance.wave.Dump();
            PlayerPrefsSerializer.Save("rec_e_data", Singleton<Manager>.Instance.wave.rt_data);
            
            // Params
            PlayerPrefs.SetInt("rec_score", Parameters.scoreAmount);
            PlayerPrefs.SetInt("rec_money", Parameters.moneyAmount);
            // Hp is stored as an absolute amount, and Reload turns it into a display ratio by
            // dividing by Parameters.hp.
            PlayerPrefs.SetFloat("rec_p_hp", Parameters.hpAmount);
            // Experience is written as a float, and Reload casts it back to int, dropping any
            // fraction.
            PlayerPrefs.SetFloat("rec_p_exp", Parameters.expAmount);
            PlayerPrefs.SetFloat("rec_s_summon", Singleton<Manager>.Instance.spirit.summonAmount);
            PlayerPrefs.SetFloat("rec_f_summon", Singleton<Manager>.Instance.friendSpirit.summonAmount);
            PlayerPrefsSerializer.Save("rec_f_data", Singleton<NetManager>.Instance.friendData);

            // Words
            PlayerPrefsSerializer.Save("rec_dico_wordkeys", Dictionary.wordkeys.ToBuiltin(typeof(string)) as string[]);
            PlayerPrefsSerializer.Save("rec_dico_wordlist", Dictionary.Dump());
            PlayerPrefsSerializer.Save("rec_dico_wdata", N_Skill_explain.wData);
            
            // Treasure
            PlayerPrefsSerializer.Save("rec_treasure_drops", Singleton<HudManager>.Instance.drops.ToBuiltin(typeof(TreasureContent)) as TreasureContent[]);
            PlayerPrefsSerializer.Save("rec_treasure_dropCount", Singleton<HudManager>.Instance.dropCount);
            // rec_treasure_count acts as a 0/1 flag. Only the latest treasure, if there is one, is
            // saved, by its content fields and local position.
            if (Treasure.latestTreasure != null)
            {
                PlayerPrefs.SetInt("rec_treasure_count", 1);
                PlayerPrefs.SetInt("rec_treasure_type", Treasure.latestTreasure.content.type);
                PlayerPrefs.SetInt("rec_treasure_param", Treasure.latestTreasure.content.param);
                PlayerPrefs.SetInt("rec_treasure_color", Treasure.latestTreasure.content.color);
                PlayerPrefs.SetFloat("rec_treasure_x", Treasure.latestTreasure.transform.localPosition.x);
                PlayerPrefs.SetFloat("rec_treasure_y", Treasure.latestTreasure.transform.localPosition.y);
            }
            else PlayerPrefs.SetInt("rec_treasure_count", 0);
            
            // statistics
            PlayerPrefs.SetInt("rec_stat_charCount", Singleton<HudManager>.Instance.statCharCount);
            PlayerPrefs.SetInt("rec_stat_summonCount", Singleton<HudManager>.Instance.statSummonCount);
            PlayerPrefs.SetInt("rec_stat_colorCount", Singleton<HudManager>.Instance.statColorCount);
            PlayerPrefs.SetInt("rec_stat_comboCount", Singleton<HudManager>.Instance.statComboCount);
            PlayerPrefs.SetInt("rec_stat_missCount", Singleton<HudManager>.Instance.statMissCount);
            PlayerPrefs.SetInt("rec_stat_successCount", Singleton<HudManager>.Instance.statSuccessCount);
            PlayerPrefs.SetInt("rec_stat_friendSummonCount", Singleton<HudManager>.Instance.statFriendSummonCount);
            PlayerPrefs.SetInt("rec_stat_specialCount", Singleton<HudManager>.Instance.statSpecialCount);
            PlayerPrefsSerializer.Save("rec_stat_wordLength", Singleton<HudManager>.Instance.statWordLength.ToBuiltin(typeof(int)) as int[]);
            PlayerPrefsSerializer.Save("rec_stat_missWords", Singleton<HudManager>.Instance.statMissWords.ToBuiltin(typeof(string)) as string[]);
            PlayerPrefsSerializer.Save("rec_stat_successWords", Singleton<HudManager>.Instance.statSuccessWords.ToBuiltin(typeof(string)) as string[]);
            
            // All writes are flushed together here, and only after every step has succeeded.
            PlayerPrefs.Save();
        }
        catch (System.Exception e)
        {
            Debug.LogWarning(e.Message);
            Clear();
        }
    }
    
    /// <summary>
    /// Every key is read without checking the session flag, so ReloadNeeded should be consulted
    /// first. Missing keys read as 0 or an empty string.
    /// </summary>
    public static void Reload()
    {
        if (disabled) return;
        
        MapHandler.selectedStage = PlayerPrefs.GetString("rec_stage");
        Singleton<HudManager>.Instance.selectedSet = PlayerPrefs.GetInt("rec_set");
        
        Stage.currentStage = PlayerPrefs.GetInt("rec_stage_id");
        Stage.currentQuest = PlayerPrefs.GetInt("rec_quest_id");
        MapHandler.selectedAreaId = PlayerPrefs.GetInt("rec_sel_area_id");
        MapHandler.selectedArea = PlayerPrefs.GetString("rec_sel_area");
        MapHandler.selectedAreaName = PlayerPrefs.GetString("rec_sel_area_name");
        MapHandler.selectedStageId = PlayerPrefs.GetInt("rec_sel_stage_id");
        // This read overrides the value taken from rec_stage just above.
        MapHandler.selectedStage = PlayerPrefs.GetString("rec_sel_stage");
        MapHandler.selectedStageName = PlayerPrefsSerializer.Load("rec_sel_stage_name") as string;
        MapHandler.isEvent = PlayerPrefs.GetInt("rec_is_event") == 1;

        Singleton<HudManager>.Instance.grid.content = PlayerPrefsSerializer.Load("rec_grid_content") as int[,];
        Singleton<HudManager>.Instance.grid.bonus = PlayerPrefsSerializer.Load("rec_grid_bonus") as UnityScript.Lang.Array[];

        Stage.currentEnemy = PlayerPrefs.GetInt("rec_next_enemy");

        Singleton<Manager>.Instance.wave.completion = PlayerPrefs.GetFloat("rec_w_comp");
        Singleton<Manager>.Instance.wave.enemyTotal = PlayerPrefs.GetInt("rec_e_total");
        Singleton<Manager>.Instance.wave.enemyKilled = PlayerPrefs.GetInt("rec_e_killed");
        Singleton<Manager>.Instance.wave.enemyCount = PlayerPrefs.GetInt("rec_e_count");
        Singleton<Manager>.Instance.wave.rt_data = (RuntimeDataEnemy[])PlayerPrefsSerializer.Load("rec_e_data");

        Parameters.scoreAmount = PlayerPrefs.GetInt("rec_score");
        // The display values are set equal to the restored totals, so the HUD counters start
        // there.
        Parameters.scoreDisplay = Parameters.scoreAmount;
        Parameters.moneyAmount = PlayerPrefs.GetInt("rec_money");
        Parameters.moneyDisplay = Parameters.moneyAmount;
        Parameters.hpAmount = PlayerPrefs.GetFloat("rec_p_hp");
        // hpDisplay is a ratio: 30 saved hp with Parameters.hp at 120 gives 0.25.
        Parameters.hpDisplay = Parameters.hpAmount / Parameters.hp;
        // The cast truncates, so a saved 12.9 becomes 12.
        Parameters.expAmount = (int)PlayerPrefs.GetFloat("rec_p_exp");
        // The summon amounts are kept in static fields here instead of being set on the spirit
        // objects.
        spiritSummon = PlayerPrefs.GetFloat("rec_s_summon");
        friendSpiritSummon = PlayerPrefs.GetFloat("rec_f_summon");
        Singleton<NetManager>.Instance.friendData = (UnitDescriptor)PlayerPrefsSerializer.Load("rec_f_data");

        // A UnityScript array made from the loaded array takes its elements, one each.
        Dictionary.wordkeys = new UnityScript.Lang.Array(new object[] { PlayerPrefsSerializer.Load("rec_dico_wordkeys") });
        // Dictionary.Restore rebuilds the word list from the struct array that Dictionary.Dump
        // produced in Record.
        Dictionary.Restore((BinaryLoader.equip_wordlist_struct0[])PlayerPrefsSerializer.Load("rec_dico_wordlist"));
        N_Skill_explain.wData = (BinaryLoader.equip_wordlist_data)PlayerPrefsSerializer.Load("rec_dico_wdata");

        Singleton<HudManager>.Instance.drops = new UnityScript.Lang.Array(new object[] { PlayerPrefsSerializer.Load("rec_treasure_drops") });
        Singleton<HudManager>.Instance.dropCount = (int[])PlayerPrefsSerializer.Load("rec_treasure_dropCount");
        
        int treasureCount = PlayerPrefs.GetInt("rec_treasure_count");
        // A treasure object is rebuilt only when Record flagged one; otherwise treasure is reset
        // to null.
        if (treasureCount != 0)
        {
            treasure = new TreasureContent();
            treasure.type = PlayerPrefs.GetInt("rec_treasure_type");
            treasure.param = PlayerPrefs.GetInt("rec_treasure_param");
            treasure.color = PlayerPrefs.GetInt("rec_treasure_color");
            
            treasurePos.x = PlayerPrefs.GetFloat("rec_treasure_x");
            treasurePos.y = PlayerPrefs.GetFloat("rec_treasure_y");
        }
        else treasure = null;
        
        // get statistics
        Singleton<HudManager>.Instance.statCharCount = PlayerPrefs.GetInt("rec_stat_charCount");
        Singleton<HudManager>.Instance.statSummonCount = PlayerPrefs.GetInt("rec_stat_summonCount");
        Singleton<HudManager>.Instance.statColorCount = PlayerPrefs.GetInt("rec_stat_colorCount");
        Singleton<HudManager>.Instance.statComboCount = PlayerPrefs.GetInt("rec_stat_comboCount");
        Singleton<HudManager>.Instance.statMissCount = PlayerPrefs.GetInt("rec_stat_missCount");
        Singleton<HudManager>.Instance.statSuccessCount = PlayerPrefs.GetInt("rec_stat_successCount");
        Singleton<HudManager>.Instance.statFriendSummonCount = PlayerPrefs.GetInt("rec_stat_friendSummonCount");
        Singleton<HudManager>.Instance.statSpecialCount = PlayerPrefs.GetInt("rec_stat_specialCount");
        Singleton<HudManager>.Instance.statWordLength = new UnityScript.Lang.Array(new object[] { PlayerPrefsSerializer.Load("rec_stat_wordLength") });
        Singleton<HudManager>.Instance.statMissWords = new UnityScript.Lang.Array(new object[] { PlayerPrefsSerializer.Load("rec_stat_missWords") });
        Singleton<HudManager>.Instance.statSuccessWords = new UnityScript.Lang.Array(new object[] { PlayerPrefsSerializer.Load("rec_stat_successWords") });

        // An empty stage name counts as corrupted data, and a missing key also reads as empty.
        // Clear resets only the flag, so the values already assigned above remain.
        if (MapHandler.selectedStage == string.Empty)
        {
            Debug.LogWarning("Data seems corrupted");
            Clear();
        }
    }
    
    /// <summary>
    /// This only sets the flag to 0. The other rec_ keys stay stored, and PlayerPrefs.Save is not
    /// called here.
    /// </summary>
    public static void Clear()
    {
        Debug.Log("CLEARING STATE");

        PlayerPrefs.SetInt("rec_session", 0);
    }
    
    public static bool ReloadNeeded()
    {
        // A missing key reads as 0, so no snapshot is reported until Record has set the flag.
        return disabled ? false : PlayerPrefs.GetInt("rec_session") == 1;
    }
}
