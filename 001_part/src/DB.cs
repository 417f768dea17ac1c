/*
 * Holds the loaded BinaryLoader data sections and two counters, and derives game values from them.
 * Most getters return the nested arrays or structs as they are. Other methods compute from the
 * data: quest-clear checks and appends, a combo multiplier looked up from a level table, and
 * action-point (AP) recovery. AP values come from TimeManager.serverTime, the status struct's
 * last_ap_used_at and Settings.apRecoveryTime, and can be formatted as countdown strings.
 * GetCurrentAP also writes the static apFull flag as a side effect, so any caller of it, including
 * GetSecondUntilRecoverAP, updates that flag.
 */
using UnityEngine;
using System;
using UnityScript.Lang;
using Boo.Lang;
using Boo.Lang.Runtime;


[System.Serializable]
public class DB
{
    public BinaryLoader.db_quests_data _quests;
    public BinaryLoader.db_matrices_data _matrices;
    public BinaryLoader.db_status_data _status;
    public BinaryLoader.db_units_data _units;
    public BinaryLoader.db_user_data _user;
    public BinaryLoader.db_flow_data _flow;
    public int _present_count;
    public int _request_count;
    public BinaryLoader.shop_list_data _items;
    public BinaryLoader.story_data _story;
    public BinaryLoader.equip_simulate_data _simulation;
    public BinaryLoader.friend_mission_data _mission;
    /// <summary>
    /// Static and not serialized, so it is shared by every DB instance; only GetCurrentAP writes
    /// it.
    /// </summary>
    [System.NonSerialized]
    public static bool apFull = false;
    /** getter to variables **/
    public virtual BinaryLoader.db_user_struct0 user()
    {
        return _user.user;
    }

    public virtual BinaryLoader.db_status_struct0 status()
    {
        return _status.status;
    }

    public virtual BinaryLoader.db_units_struct0[] sets()
    {
        return _units.sets;
    }

    public virtual BinaryLoader.db_units_struct1[] units()
    {
        return _units.units;
    }

    public virtual int present_count()
    {
        return _present_count;
    }

    public virtual int request_count()
    {
        return _request_count;
    }

    public virtual int[] quest_cleared()
    {
        return _quests.quest_cleared;
    }

    public virtual byte[] enemy_hp_growth()
    {
        return _matrices.enemy_hp_growth;
    }

    public virtual byte[] enemy_other_growth()
    {
        return _matrices.enemy_other_growth;
    }

    public virtual BinaryLoader.db_flow_data flow()
    {
        return _flow;
    }

    public virtual BinaryLoader.shop_list_struct0[] items()
    {
        return _items.products;
    }

    public virtual BinaryLoader.story_struct0[] story()
    {
        return _story.episodes;
    }

    public virtual BinaryLoader.equip_simulate_struct0[] simulation()
    {
        return _simulation.simulation;
    }

    public virtual string[] learned()
    {
        return _simulation.learned;
    }

    public virtual BinaryLoader.friend_mission_data mission()
    {
        return _mission;
    }

    /** cleared check **/
    public virtual bool IsQuestCleared(int questId)
    {
        // Quest id 0 always counts as cleared; any other id is found by a linear search of
        // quest_cleared.
        return questId == 0 || System.Array.IndexOf<int>(_quests.quest_cleared, questId) >= 0;
    }

    public virtual void ClearQuest(int questId)
    {
        // The array is copied into a growable UnityScript Array, appended to, and converted back
        // to int[]. Duplicates are not checked, so clearing twice stores the id twice;
        // IsQuestCleared gives the same answer either way.
        UnityScript.Lang.Array cleared =
            new UnityScript.Lang.Array (this._quests.quest_cleared);
        cleared.Add ((int)questId);
        this._quests.quest_cleared = (cleared.ToBuiltin (typeof(int)) as int[]);
    }

    public virtual float GetComboMultiplier (int level)
    {
        int i = 0;
        // The scan stops at the first entry whose level exceeds the given level, and the previous
        // entry supplies the multiplier. This expects combo sorted by ascending level, with level
        // at least the first entry's level. Example: levels [0,5,10] with multipliers
        // [100,120,150] and level 7 stop at i=2 and return 120/100 = 1.2. Level 12 runs to the end
        // and returns 1.5.
        while (i < this._matrices.combo.Length && level >= this._matrices.combo[i].level)
            i++;
        return this._matrices.combo[i-1].multiplier * 1.0f / 100.0f;
    }

    public virtual float GetCurrentAP()
    {
        // Hack : if you don't do to static it changes the db this fixes aswell.
        apFull = true;
        // A negative last-used time returns the stored ap with apFull left true.
        if (this._status.status.last_ap_used_at < 0) {
            return this._status.status.ap;	
        }
        double elapsed_time = TimeManager.serverTime - this._status.status.last_ap_used_at;
        // Whole recovery intervals elapsed are capped at the AP missing. Example: ap 3, ap_max 10,
        // recovery 300 and elapsed 1000 give floor(3.33) = 3. That is below 7, so apFull becomes
        // false and 6 is returned. Elapsed 2200 gives 7 and returns ap_max.
        if (Mathf.Floor ((float)(elapsed_time / Settings.apRecoveryTime)) >= (this._status.status.ap_max - this._status.status.ap)) {
            return this._status.status.ap_max;
        }
        apFull = false;
        return this._status.status.ap + Mathf.Floor ((float)(elapsed_time / Settings.apRecoveryTime));
    }

    /// <summary>
    /// Gets the time for ap recovery.
    /// </summary>
    /// <returns>The time For ap recovery in sec.</returns>
    public virtual string GetTimeToAP()
    {
        double sec = TimeManager.serverTime - this._status.status.last_ap_used_at;
        // This gives the seconds left in the current recovery interval, plus one. Example:
        // recovery 300 and elapsed 1000 give 300 - 100 + 1 = 201, shown as "03:21". Minutes above
        // 99 simply print more digits.
        sec = Settings.apRecoveryTime - (sec % Settings.apRecoveryTime) + 1;
        float min = Mathf.Floor ((float)(sec / 60));
        float mSec = Mathf.Floor ((float)(sec % 60));
        string minString = string.Empty;
        string mSecString = string.Empty;
        if (min < 10) {
            minString = "0" + min;
        } else {
            minString = string.Empty + min;
        }
		
        if (mSec < 10) {
            mSecString = "0" + mSec; 
        } else {
            mSecString = string.Empty + mSec;
        }

        return minString + ":" + mSecString;                        
    }

    public virtual int GetSecondUntilRecoverAP()
    {
        int sec = 0;
        if (GetCurrentAP() < this._status.status.ap_max) {
            double interval;
            // This multiplies whole intervals by the AP still missing and does not subtract the
            // part of the current interval already elapsed. Example: current 6, max 10, recovery
            // 300 gives 1200.
            interval = Settings.apRecoveryTime * (this._status.status.ap_max - GetCurrentAP());
            // Convert.ToInt32 rounds a double to the nearest integer, with halves going to even,
            // rather than truncating.
            sec = Convert.ToInt32(interval);

            Debug.Log ("??? TimeManager.serverTime :" + TimeManager.serverTime);
            Debug.Log ("??? _status.status.last_ap_used_at : " + this._status.status.last_ap_used_at);
            Debug.Log ("??? Settings.apRecoveryTime :" + Settings.apRecoveryTime);
            Debug.Log ("??? interval :" + interval);
            Debug.Log ("??? _status.status.ap_max : " + this._status.status.ap_max );
            Debug.Log ("??? GetCurrentAP : " + this.GetCurrentAP () );
            Debug.Log ("??? sec : " + sec);
        } else {
            Debug.Log(" ??? max no need  calc. ");
        }
        return sec;
    }

    public virtual string GetTimeMissionEnd ()
    {
        // Remaining time is clamped at 0 once the limit has passed.
        double sec = this._mission.limit - TimeManager.serverTime;
        if (sec < 0) {
            sec = 0;
        }
        // Seconds are split into hh:mm:ss. Example: 3725 gives min 62 and msec 5, then hour 1 and
        // min 2, returning "01:02:05". Hours are not wrapped, so 100 or more print three digits.
        float min = Mathf.Floor ((float)(sec / 60));
        float msec = Mathf.Floor ((float)(sec % 60));
        float hour = Mathf.Floor (min / 60);
        min = Mathf.Floor (min % 60);
        string hourString = string.Empty;
        string minString = string.Empty;
        string mSecString = string.Empty;
        if (hour < 10) {
            hourString = "0" + hour;	
        } else {
            hourString = string.Empty + hour;	
        }
        if (min < 10) {
            minString = "0" + min;
        } else {
            minString = string.Empty + min;	
        }
        if (msec < 10) {
            mSecString = "0" + msec;
        } else {
            mSecString = string.Empty + msec;	
        }
        return hourString + ":" + minString + ":" + mSecString;
    }

    /** locating **/
    /// <summary>
    /// Gets all valid sets.
    /// </summary>
    /// <returns>The all valid sets.</returns>
    public virtual UnityScript.Lang.Array GetValidSets()
    {
        UnityScript.Lang.Array validSets = new UnityScript.Lang.Array ();
		
        // Returns indices into sets, not the sets themselves. A set is skipped if any of its three
        // unit ids is negative.
        for (int i = 0; i < this._units.sets.Length; i++) {
            if (this._units.sets [i].chara_unit_id >= 0
				       && this._units.sets [i].weapon_unit_id >= 0
				       && this._units.sets [i].spirit_unit_id >= 0) {
                validSets.Add (i);
            }
        }
        return validSets;
    }

    public virtual System.Object FindUnitById(int id)
    {
        object retVal = null;
        for (int i = 0; i < this._units.units.Length; i++) {
            if (this._units.units [i].unit_id == id) {
                // Assigning to object boxes the unit value, so callers cast the result back and
                // get null when nothing matches.
                retVal = this._units.units [i];
                break;
            }
        }	
        return retVal;
    }

    public virtual int FindIdByUnitId(int id)
    {
        int retVal = -1;
        // Returns the id field of the first unit whose unit_id matches, or -1 if none does.
        for (int i = 0; i < this._units.units.Length; i++) {
            if (this._units.units [i].unit_id == id) {
                retVal = this._units.units [i].id;
                break;
            }
        }	
        return retVal;
    }
}
