/*
 * Plays background music, one-shot effects, a looping effect and voice clips through four
 * AudioSources on the same object, fetching every clip by name from PrefabPool. Start binds the
 * sources and restores saved volumes. After that, Update drives the timed fades that FadeIn,
 * FadeOut, StopBGM and StopSoundLoop only arm by setting timers. PlayBGM tracks the current and
 * previous track so either can be replayed, and Load preloads the name list of one pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class SoundManager : Singleton<SoundManager>
{
	/// <summary>
	/// These are master levels: music plays at bgmVolume times bgmLimiter, and effects play at
	/// sfxVolume times a per-sound or per-kind factor.
	/// </summary>
	public float bgmVolume = 1.0f;
	public float sfxVolume = 1.0f;
	
	public string[] globalSounds;
	public string[] splashSounds;
	public string[] menuSounds;
	public string[] gameSounds;
	public string[] storySounds;
	public string[] gachaSounds;
	public string[] prologueSounds;
	
	/// <summary>
	/// Entries are looked up by 1-based id, so id n reads entry n-1, and ids of 0 or less play
	/// nothing.
	/// </summary>
	public SoundInfo[] btnList;
	public SoundInfo[] soundList;
	
	private AudioSource bgm;
	private AudioSource sfx;
	private AudioSource loopsfx;
	private AudioSource voice;
	
	private string current_bgm;
	private string last_bgm;
	
	private float timer;
	private float duration;
	
	private float looptimer;
	private float loopduration;
	
	
	private string playNext = string.Empty;
	
	public float bgmLimiter = 0.5f;
	public float panelLimiter = 0.8f;
	public float weaponLimiter = 0.8f;
	public float voiceLimiter = 1.0f;

	public virtual void Start()
	{
		// At least four AudioSources must be on this object, and their component order decides
		// which one becomes music, effects, loop and voice.
		var comps = GetComponents(typeof(AudioSource));
		bgm = (AudioSource)((Component[])comps)[0];
		sfx = (AudioSource)((Component[])comps)[1];
		loopsfx = (AudioSource)((Component[])comps)[2];
		voice = (AudioSource)((Component[])comps)[3];
		
		if (PlayerPrefs.HasKey("bgm_volume")) bgmVolume = PlayerPrefs.GetFloat("bgm_volume");
		if (PlayerPrefs.HasKey("sfx_volume")) sfxVolume = PlayerPrefs.GetFloat("sfx_volume");
	}
	
	/// <summary>
	/// This is true while fading in and false while fading out; Update reads it on every tick while
	/// timer is above 0.
	/// </summary>
	bool dir = false;
	
	public virtual void Update()
	{
		if (timer > 0)
		{
			timer -= TimeManager.deltaTime;
			// Mathf.Lerp clamps its factor, so a fade-in delay keeps the volume at 0. For example,
			// FadeIn(2, 1) sets timer 3 and duration 2, giving 1 - 3/2 = -0.5, clamped to 0, until
			// timer drops below 2.
			if (dir) bgm.volume = Mathf.Lerp(0, bgmVolume * bgmLimiter, 1.0f - timer / duration);
			else bgm.volume = Mathf.Lerp(0, bgmVolume * bgmLimiter, timer / duration);
			if (timer <= 0) 
			{
				timer = 0;
				// Only a fade-out stops the clip; a finished fade-in leaves the music playing at
				// its full level.
				if (!dir) bgm.Stop();
			}
		}
		if (looptimer > 0)
		{
			looptimer -= TimeManager.deltaTime;
	        // The loop fades from the music level toward 0 over loopduration and is stopped when
	        // the timer runs out.
	        loopsfx.volume = Mathf.Lerp(0, bgmVolume * bgmLimiter, looptimer / loopduration);
			if (looptimer <= 0) 
			{
				looptimer = 0;
				loopsfx.Stop();
			}
		}
	}
	
	public virtual void PlayBGM(string bgmName)
	{
		PlayBGM(bgmName, true);	
	}
	
	public virtual void PlayBGM(string bgmName, bool save)
	{
		// Clearing timer cancels any fade still running, so Update no longer overrides the volume
		// set below.
		timer = 0;
		if (save) 
		{
		    // With save, the old current track becomes last. PlayLastBGM saves too, so if current
		    // is A and last is B, it plays B and leaves current B and last A.
		    last_bgm = current_bgm;
		    current_bgm = bgmName;
		}
	    bgm.clip = Singleton<PrefabPool>.Instance.GetSound(bgmName);
	    bgm.Play();
		bgm.volume = bgmVolume * bgmLimiter;
	}
	
	public virtual void StopBGM()
	{
		// This fades over one second, and Update stops the music when the timer ends.
		FadeOut(1, "");
	}
	
	public virtual void PlayLastBGM()
	{
		PlayBGM(last_bgm);
	}
	
	public virtual void PlayCurrentBGM()
	{
		PlayBGM(current_bgm);
	}

    public virtual void PlaySound(int sndId)
    {
		// The entry's volume scales the sfx level; for example, sfxVolume 0.5 and entry volume 0.8
		// give 0.4.
		if (sndId > 0) sfx.PlayOneShot(Singleton<PrefabPool>.Instance.GetSound(soundList[sndId - 1].name), 
			sfxVolume * soundList[sndId - 1].volume);
    }
	
	public virtual void PlayVoice(AudioClip clip)
	{
		if (clip != null) voice.PlayOneShot(clip,sfxVolume * voiceLimiter);
	}
    
    public virtual void PlaySoundLoop(int sndId)
    {
		if (sndId > 0)
		{
	        loopsfx.clip = Singleton<PrefabPool>.Instance.GetSound(soundList[sndId - 1].name);
	        loopsfx.Play();
	        loopsfx.volume = sfxVolume * soundList[sndId - 1].volume;
		}
    }
    
    public virtual void StopSoundLoop()
    {
        // This only arms a one-second fade, which Update then runs.
        looptimer = 1f;
        loopduration = 1f;
    }
	
	public virtual void PlaySoundThenBGM(int sndId, string bgmName)
	{
		// Unlike PlaySound there is no id check here, so sndId must be at least 1.
		AudioClip c = Singleton<PrefabPool>.Instance.GetSound(soundList[sndId - 1].name);
		sfx.PlayOneShot(c, sfxVolume * soundList[sndId - 1].volume);
		timer = 0;
		last_bgm = current_bgm;
		current_bgm = bgmName;
	    bgm.clip = Singleton<PrefabPool>.Instance.GetSound(current_bgm);
	    // Delaying the music by the clip's length makes it begin when the effect ends.
	    bgm.PlayDelayed(c.length);
		bgm.volume = bgmVolume * bgmLimiter;
	}

    public virtual void PlayButton(int btnId)
    {
		if (btnId > 0) sfx.PlayOneShot(Singleton<PrefabPool>.Instance.GetSound(btnList[btnId - 1].name),
            sfxVolume * btnList[btnId - 1].volume);
    }
    
    public virtual void PlayPanel(int pnlId)
    {
        // Panel ids are 0-based, so pnlId 0 loads "panel_1".
        sfx.PlayOneShot(Singleton<PrefabPool>.Instance.GetSound("panel_" + (pnlId + 1)), sfxVolume * panelLimiter);
    }

	public virtual void PlayClip(AudioClip clip)
	{
		if (clip != null) sfx.PlayOneShot(clip,sfxVolume * weaponLimiter);
	}

	public virtual void FadeOut(float time, string toPlayNext)
	{
		// This only sets the fade state; Update applies it each frame.
		dir = false;
		timer = time;
		duration = time;
		playNext = toPlayNext;
	}

	public virtual void FadeIn(float time, float delay=0.0f)
	{
		// Whatever clip bgm already holds is replayed from volume 0. The delay lengthens timer but
		// not duration, so it only postpones the rise.
		bgm.volume = 0;
		bgm.Play();
		dir = true;
		timer = time + delay;
		duration = time;
		
		playNext = string.Empty;
	}

	/// <summary>
	/// Every non-empty name in the chosen pool's list is loaded before the single yield, so all
	/// loads are issued on the first step. GLOBAL names pass true to LoadSound and all other pools
	/// pass false.
	/// </summary>
	public virtual IEnumerator Load(POOLS pool)
	{
        switch (pool)
        {
        case POOLS.GLOBAL:
			foreach (string name in globalSounds)
            {
                if (name == string.Empty) continue;
                Singleton<PrefabPool>.Instance.LoadSound(name, true);
            }
            break;
        case POOLS.SPLASH:
			foreach (string name in splashSounds)
            {
                if (name == string.Empty) continue;
                Singleton<PrefabPool>.Instance.LoadSound(name, false);
            }
            break;
        case POOLS.MENU:
			foreach (string name in menuSounds)
            {
                if (name == string.Empty) continue;
                Singleton<PrefabPool>.Instance.LoadSound(name, false);
            }
            break;
        case POOLS.GAME:
			foreach (string name in gameSounds)
            {
                if (name == string.Empty) continue;
                Singleton<PrefabPool>.Instance.LoadSound(name, false);
            }
            break;
        case POOLS.STORY:
			foreach (string name in storySounds)
            {
                if (name == string.Empty) continue;
                Singleton<PrefabPool>.Instance.LoadSound(name, false);
            }
            break;
        case POOLS.GACHA:
			foreach (string name in gachaSounds)
            {
                if (name == string.Empty) continue;
                Singleton<PrefabPool>.Instance.LoadSound(name, false);
            }
            break;
        case POOLS.PROLOGUE:
			foreach (string name in prologueSounds)
            {
                if (name == string.Empty) continue;
                Singleton<PrefabPool>.Instance.LoadSound(name, false);
            }
            break;
        }

        yield return null;
	}

	public virtual void SetBgmVolume(float vol)
	{
		bgmVolume = vol;
		// The new level applies to the playing music at once, with the limiter.
		bgm.volume = vol * bgmLimiter;
	}

	public virtual void SetSfxVolume(float vol)
	{
		sfxVolume = vol;
		// Only the sfx source's own volume changes here. The voice and loop sources keep theirs,
		// though their plays still scale by sfxVolume.
		sfx.volume = vol;
	}

	public virtual void SaveVolume()
	{
		// Start reads these keys back on the next launch.
		PlayerPrefs.SetFloat("bgm_volume", bgmVolume);
		PlayerPrefs.SetFloat("sfx_volume", sfxVolume);
		PlayerPrefs.Save();
	}
}
