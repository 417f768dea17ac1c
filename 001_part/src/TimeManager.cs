/*
 * Keeps game time running from the real-time clock, so it still advances while Time.timeScale is
 * zero. Each Update measures the unscaled frame delta and advances the server clock. It then
 * either waits out a timed freeze or, when not frozen, eases the time scale through slowdown, slow
 * motion and recovery, counts down delayed freezes and slow motion, and runs the stage timer.
 * Unfreeze and unpausing restore the current timeSpeed rather than 1.
 */
using UnityEngine;

[System.Serializable] 
public class TimeManager : Singleton<TimeManager> {

	double timeBeforeFreeze;
	private float freezeDelay;
	[System.NonSerialized] public static float deltaTime;
	double lastTime;
	double nextTime;
	
	float waitTime;
	float waitDelay;
	
	float timeSpeed=1;
	float slowDownDuration=0.3f;
	float slowDownTimer;
	bool slowMotion;
	float slowMotionDelay;
	float slowRatio = 0.1f;
	float slowLimit = 0.25f;
	
	[System.NonSerialized] public static bool started;
	[System.NonSerialized] public static bool paused = false;
	
	[System.NonSerialized] public static float syncTime;
	[System.NonSerialized] public static double serverTime;
	[System.NonSerialized] public static double packageDownloadTime;
	
	public virtual void Start () {
		// Seeds lastTime so that the first Update's delta covers only the time since Start, not
		// the time since launch.
		lastTime = Time.realtimeSinceStartup;
	}
	// Update is called once per frame
	public virtual void Update () {
		nextTime = Time.realtimeSinceStartup;
		deltaTime = (float)(nextTime - lastTime);
		lastTime = nextTime;
		
		serverTime += deltaTime;
		
		// A freeze with a positive delay ends by itself after that many real seconds. Freeze(0)
		// leaves freezeDelay at 0, so the game stays frozen until Unfreeze is called, while the
		// branch below keeps running.
		if (freezeDelay > 0) {
			if (Time.realtimeSinceStartup - timeBeforeFreeze > freezeDelay) {
				Unfreeze();
			}
		}
		else {	
			if (slowDownTimer != 0) {
				slowDownTimer -= (float)deltaTime;
				// Eases from 1 down to slowRatio as the timer runs out; with 0.15 of 0.3 s left,
				// Lerp(0.1, 1, 0.5) gives 0.55.
				timeSpeed = Mathf.Lerp(slowRatio, 1, slowDownTimer/slowDownDuration);
				if (slowDownTimer <= 0) {
					slowDownTimer =0;
				}
			}
			else if (!slowMotion && timeSpeed < 1) {
				// Recovers at one unit per real second, so going from 0.1 back to 1 takes 0.9 s.
				timeSpeed += 0.5f * (float)deltaTime * 2;
				if (timeSpeed >= 1) {
					timeSpeed = 1;
				}
				Time.timeScale = timeSpeed;
			}
			else if (slowMotion && timeSpeed < slowLimit) {
				// Climbs at 0.2 per real second, so going from slowRatio 0.1 to slowLimit 0.25
				// takes 0.75 s.
				timeSpeed += 0.1f * (float)deltaTime * 2;
				if (timeSpeed >= slowLimit) {
					timeSpeed = slowLimit;
				}
				Time.timeScale = timeSpeed;
			}
			if (slowMotionDelay > 0) {
				slowMotionDelay -= (float)deltaTime;
				if (slowMotionDelay <= 0) {
					slowMotionDelay = 0;
					SlowMotion(true);
				}
			}
			
			if (waitTime > 0) {
				waitTime -= (float)deltaTime;
				if (waitTime <= 0) {
					waitTime = 0;
					Freeze(waitDelay);
					waitDelay = 0;
				}
			}
			
			if (started) {
				syncTime = (float)deltaTime;
				if (Stage.timer > 0) {
					Stage.timer -= (float)deltaTime;
					if (Stage.timer <= 0) Stage.timer = 0;
				}
			}
			else {
				syncTime = 0;
			}
		}
	}
	public virtual void Freeze() {
		Freeze(0);
	}
	public virtual void Unfreeze() {
		freezeDelay = 0;
		Time.timeScale = timeSpeed;
		Manager.Instance.SendMessage("Freeze", false);
	}
	public virtual void Freeze(float delay) {
		Time.timeScale = 0;
		Manager.Instance.SendMessage("Freeze", true);
		timeBeforeFreeze = Time.realtimeSinceStartup;
		freezeDelay = delay;
	}
	public virtual void DelayedFreeze(float delay, float wait) {
		// After wait real seconds, Update freezes the game for delay seconds.
		waitTime = wait;
		waitDelay = delay;
	}
	public virtual void StartTimer() {
		started = true;
	}
	public virtual void StopTimer() {
		started = false;
	}
	public virtual double GetFramerate() {
		// Before the first Update, deltaTime is 0, so the float division yields infinity.
		return 1 / deltaTime;
	}
	public virtual void DelayedSlowMotion(float delay) {
		slowMotionDelay = delay;
	}
	public virtual void SlowMotion(bool on) {
		slowMotion = on;
		if (slowMotion) {
			timeSpeed = slowRatio;
			Time.timeScale = timeSpeed;
		}		
	}
	public virtual void SlowDown() {
		slowDownTimer = slowDownDuration;
	}
	public virtual void ResetSlow () {
		slowDownTimer =0;
		slowMotion = false;
		timeSpeed = 1;
		slowMotionDelay = 0;
		Time.timeScale = timeSpeed;
	}
	public virtual void Pause(bool on) {
		paused = on;
		if (on) {
			Time.timeScale = 0;
		}
		else {
			// Restores timeSpeed rather than 1, so any slow motion that was in effect resumes.
			Time.timeScale = timeSpeed;
		}
	}
	public virtual void SetServerTime(int ts) {
		// Takes whole seconds from the server and keeps the fraction accumulated locally;
		// serverTime 100.4 with ts 205 gives 205.4.
		serverTime = (double)ts + (serverTime % 1);
	}
	
	public virtual void PackageListDownloaded() {
		if (NetManager.initialized) packageDownloadTime = serverTime;
	}
}
