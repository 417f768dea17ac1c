/*
 * Keeps global static values for hit points, score and money, each as a target amount plus a
 * displayed value that Update eases toward it over half a second. Setter methods record the old
 * amount as the start point and arm a timer. Update, driven by real time so that timeScale does
 * not slow it, counts the timer down and interpolates. High scores and cleared stages are stored
 * in PlayerPrefs under per-area, per-stage keys.
 */
using UnityEngine;

public class Parameters : MonoBehaviour {

	/// <summary>
	/// While true, the score and money animations hold still; HP keeps easing.
	/// </summary>
	static public bool pending = false;
	
    static public float hp = 0;
    static public float hpAmount = 0;
    static public float hpDisplay = 1f;
    static float hpLast = 0;
    static float hpTimerMax = 0.5f;
    static float hpTimer = 0;

    static public int scoreAmount = 0;
    static public int scoreDisplay = 0;
    static int scoreLast = 0;
    static float scoreTimer = 0;
    static float scoreTimerMax = 0.5f;
    static public int highScore = 0;

    static public int moneyAmount = 0;
    static public int moneyDisplay = 0;
    static int moneyLast = 0;
    static float moneyTimer = 0;
    static float moneyTimerMax = 0.5f;
    
	static public int enemyCount = 0;

	private double previousTime;
	private double nextTime;
	
	static public int expAmount = 0;

	static public void InitHp (float val, bool reloading) {
		hp = val;
		if (!reloading) {
			hpAmount = hp;
		} else {
			// On reload, the remaining hpAmount is kept and only the displayed fraction is
			// recomputed against the new maximum.
			hpDisplay = hpAmount / hp;
		}
	}
	
	static public void ResetHp () {
		hpAmount = hp;
		hpDisplay = 1;
	}

	static public void SetHp () {
		hpLast = hpAmount;
		hpDisplay = hpAmount / hp;
		hpAmount = hp;
		hpTimer = hpTimerMax;
	}
	
    /// <summary>
    /// val is subtracted, so positive values are damage and negative values heal, clamped to 0..hp.
    /// For example, with hp 100 and hpAmount 80, SetHp(30) gives hpAmount 50 and an animation from
    /// 0.8 down to 0.5.
    /// </summary>
    static public void SetHp (float val) {
        hpLast = hpAmount;
        hpDisplay = hpAmount / hp;
        hpAmount -= val;
        hpTimer = hpTimerMax;
        if (hpAmount > hp) hpAmount = hp;
        if (hpAmount < (int) (0)) hpAmount = 0;
    }
    
    static public void SetDelayedHp (float val, float delay) {
    	SetHp(val);
    	// The extra time keeps hpTimer/hpTimerMax above 1 for a while; SmoothStep clamps that, so
    	// the bar waits at the old value before easing.
    	hpTimer += delay;
    }
    
    static public void ResetScore () {
    	scoreAmount = (int) (0);
    	scoreDisplay = (int) (0);
    }

    static public void SetScore (int val) {
        scoreLast = scoreAmount;
        scoreDisplay = (int) (scoreAmount);
        scoreAmount += val;
        scoreTimer = scoreTimerMax;
        // Only the in-memory high score rises here; nothing is written to PlayerPrefs.
        if (scoreAmount > highScore) highScore = scoreAmount;
    }
    
    static public void ResetHighscore () {
    	highScore = (int) (0);
    	// Deletes every PlayerPrefs key, including the cleared_ records that IsCleared reads.
    	PlayerPrefs.DeleteAll();
    }
    
    static public void SetDelayedScore (float val, float delay) {
    	SetScore((int) val);
    	scoreTimer += delay;
    }
    
	static public int GetHighscore (int area, int stage) {
		string key = "highscore_" + area + "_" + stage;
		if (PlayerPrefs.HasKey(key)) {
			highScore = PlayerPrefs.GetInt(key);
		} else {
			highScore = 0;
		}
		return highScore;
	}
	
	/// <summary>
	/// Stores how many times the stage was cleared, though IsCleared only checks that the key
	/// exists.
	/// </summary>
	static public void Clear (int area, int stage) {
		string key = "cleared_" + area + "_" + stage;
		if (PlayerPrefs.HasKey(key)) {
			PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + 1);
		} else {
			PlayerPrefs.SetInt(key, 1);
		}
	}
	
	static public bool IsCleared (int area, int stage) {
		string key = "cleared_" + area + "_" + stage;
		return PlayerPrefs.HasKey(key);
	}
	
	static public bool IsAreaCleared (int area) {
		// Stages are numbered from 0; with a quest count of 0, the area counts as cleared.
		for (int i = 0 ; i < Stage.GetQuestCount() ; i++) {
			if (!IsCleared(area, i)) return false;
		}
		return true;
	}
	
    static public void ResetMoney () {
    	moneyAmount = (int) (0);
    	moneyDisplay = (int) (0);
    }
    
    static public void SetMoney (int val) {
        moneyLast = moneyAmount;
        moneyDisplay = (int) (moneyAmount);
        moneyAmount += val;
        moneyTimer = moneyTimerMax;
    }
    
    public virtual void Update() {
    	nextTime = Time.realtimeSinceStartup;
		var deltaTime = nextTime - previousTime;

		previousTime = nextTime;
		
		if (hpTimer > (int) (0)) {
			hpTimer -= (float)deltaTime;
			// The t value falls from 1 to 0, so the value moves from hpLast to hpAmount before
			// being turned into a fraction of hp.
			hpDisplay = Mathf.SmoothStep(hpAmount, hpLast, hpTimer / hpTimerMax);
			hpDisplay /= hp;
			if (hpTimer <= 0) { 
				hpDisplay = hpAmount / hp;
			}
		}
		
		if (scoreTimer > (int) (0) && !pending) {
			scoreTimer -= (float)deltaTime;
			scoreDisplay = (int) (Mathf.Floor(Mathf.SmoothStep(scoreAmount * 1, scoreLast * 1, scoreTimer / scoreTimerMax)));
			if (scoreTimer <= 0) {
				scoreDisplay = scoreAmount;
			}
		}

		if (moneyTimer > 0 && !pending) {
			moneyTimer -= (float)deltaTime;
			moneyDisplay = (int) (Mathf.Floor(Mathf.SmoothStep(moneyAmount * 1, moneyLast * 1, moneyTimer / moneyTimerMax)));
			if (moneyTimer <= 0) {
				moneyDisplay = moneyAmount;
			}
		}
    }
}
