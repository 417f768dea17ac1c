/*
 * Option screen that ties UI widgets to the sound volumes and to three on/off push settings. Start
 * copies the SoundManager volumes into the two sliders, and the saved switches into static flags
 * and on/off sprites. After that, Update polls both sliders every frame and pushes their values
 * back to SoundManager. Buttons route through OnPressBtn to the Switch methods. Each Switch method
 * updates its static flag, toggles a sprite pair through yu and writes 1 or 0 to PlayerPrefs.
 * OnDestroy flushes PlayerPrefs to disk, and OnMenuClose asks SoundManager to save its volumes.
 */
using UnityEngine;
using System;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class OptionMenu : MonoBehaviour
{
	public UISlider bar_se;

	public UISlider bar_bgm;

	public GenericButton btn_ap_on;

	public GenericButton btn_ap_off;

	public UISprite img_ap_on;

	public UISprite img_ap_off;

	public GenericButton btn_notice_on;

	public GenericButton btn_notice_off;

	public UISprite img_notice_on;

	public UISprite img_notice_off;

	public GenericButton btn_voice_on;

	public GenericButton btn_voice_off;

	public UISprite img_voice_on;

	public UISprite img_voice_off;

	public UILabel lbl_notice;

	public UILabel lbl_amount_se;

	public UILabel lbl_amount_bgm;

	public UILabel lbl_amount_voice;

	public bool isUpd_L_AP;

	public bool isUpd_S_PN;

	public bool isUpd_S_FN;

	/// <summary>
	/// These are the PlayerPrefs key names read by the tellMe methods. SwitchAP and SwitchNortice
	/// write the same strings as literals, so renaming a key means changing both places.
	/// </summary>
	[NonSerialized]
	public static string key_pushAP;

	[NonSerialized]
	public static string key_pushNotice;

	private YuGUI yu;

	[NonSerialized]
	public static float volume_bgm;

	[NonSerialized]
	public static float volume_se;

	[NonSerialized]
	public static bool switch_push_ap;

	[NonSerialized]
	public static bool switch_push_notice;

	[NonSerialized]
	public static bool switch_push_friend;

	static OptionMenu()
	{
		key_pushAP = "switch_push_ap";
		key_pushNotice = "switch_push_notice";
	}

	/// <summary>
	/// A missing key counts as on, so a fresh install defaults to enabled. A stored value above 0
	/// is on, and 0 or any negative value is off.
	/// </summary>
	public static bool tellMeSettingPushAP()
	{
		bool flag = false;
		if (!PlayerPrefs.HasKey(key_pushAP))
		{
			flag = true;
		}
		else if (0 < PlayerPrefs.GetInt(key_pushAP))
		{
			flag = true;
		}
		return flag;
	}

	public static bool tellMeSettingPushNotice()
	{
		bool flag = false;
		if (!PlayerPrefs.HasKey(key_pushNotice))
		{
			flag = true;
		}
		else if (0 < PlayerPrefs.GetInt(key_pushNotice))
		{
			flag = true;
		}
		return flag;
	}

	public virtual void OnEnable()
	{
	}

	public virtual void Awake()
	{
		yu = (YuGUI)transform.GetComponent("YuGUI");
	}

	public virtual void Start()
	{
		// bar_se is loaded from the BGM volume and bar_bgm from the SFX volume. This matches the
		// pairing that OnSliderChangeBGM and OnSliderChangeSE read back each frame.
		volume_bgm = Singleton<SoundManager>.Instance.bgmVolume;
		bar_se.sliderValue = volume_bgm;
		volume_se = Singleton<SoundManager>.Instance.sfxVolume;
		bar_bgm.sliderValue = volume_se;
		switch_push_ap = tellMeSettingPushAP();
		SwitchAP(switch_push_ap);
		switch_push_notice = tellMeSettingPushNotice();
		SwitchNortice(switch_push_notice);
		if (PlayerPrefs.HasKey("switch_push_friend"))
		{
			if (0 < PlayerPrefs.GetInt("switch_push_friend"))
			{
				switch_push_friend = true;
			}
			else
			{
				switch_push_friend = false;
			}
		}
	}

	public virtual void Update()
	{
		OnSliderChangeBGM();
		OnSliderChangeSE();
	}

	public virtual void OnDestroy()
	{
		PlayerPrefs.Save();
	}

	public virtual void OnPressBtn(string act_type)
	{
		// Even codes turn a setting off and odd codes turn it on: 0/1 for AP, 2/3 for notice, 4/5
		// for friend. Any other number does nothing.
		int act = UnityBuiltins.parseInt(act_type);
		if (act == 0)
		{
			SwitchAP(false);
		}
		else if (act == 1)
		{
			SwitchAP(true);
		}
		else if (act == 2)
		{
			SwitchNortice(false);
		}
		else if (act == 3)
		{
			SwitchNortice(true);
		}
		else if (act == 4)
		{
			SwitchFriend(false);
		}
		else if (act == 5)
		{
			SwitchFriend(true);
		}
	}

	public virtual void SwitchAP(bool sw)
	{
		switch_push_ap = sw;
		yu.switchDisp(img_ap_on, sw);
		yu.switchDisp(img_ap_off, !sw);
		if (sw)
		{
			PlayerPrefs.SetInt("switch_push_ap", 1);
		}
		else
		{
			PlayerPrefs.SetInt("switch_push_ap", 0);
		}
	}

	public virtual void SwitchNortice(bool sw)
	{
		switch_push_notice = sw;
		yu.switchDisp(img_notice_on, sw);
		yu.switchDisp(img_notice_off, !sw);
		if (sw)
		{
			PlayerPrefs.SetInt("switch_push_notice", 1);
		}
		else
		{
			PlayerPrefs.SetInt("switch_push_notice", 0);
		}
	}

	public virtual void SwitchFriend(bool sw)
	{
		Debug.Log(RuntimeServices.op_Addition("SwitchFriend", (object)sw));
		switch_push_friend = sw;
		yu.switchDisp(img_voice_on, sw);
		yu.switchDisp(img_voice_off, !sw);
		if (sw)
		{
			PlayerPrefs.SetInt("switch_push_friend", 1);
		}
		else
		{
			PlayerPrefs.SetInt("switch_push_friend", 0);
		}
	}

	public virtual void HidePushNotification()
	{
		btn_notice_on.gameObject.SetActive(false);
		btn_notice_off.gameObject.SetActive(false);
		lbl_notice.gameObject.SetActive(false);
	}

	public virtual void OnSliderChangeBGM()
	{
		volume_bgm = bar_se.sliderValue;
		// The label shows the 0–1 value as 0–10. Convert.ToInt32 rounds halves to even, so 0.25
		// gives 2 and 0.75 gives 8.
		lbl_amount_se.text = RuntimeServices.op_Addition(string.Empty, (object)Convert.ToInt32(volume_bgm * 10f));
		Singleton<SoundManager>.Instance.SetBgmVolume(volume_bgm);
	}

	public virtual void OnSliderChangeSE()
	{
		volume_se = bar_bgm.sliderValue;
		lbl_amount_bgm.text = RuntimeServices.op_Addition(string.Empty, (object)Convert.ToInt32(volume_se * 10f));
		Singleton<SoundManager>.Instance.SetSfxVolume(volume_se);
	}

	public virtual void OnMenuClose()
	{
		Singleton<SoundManager>.Instance.SaveVolume();
	}

	public virtual void Main()
	{
	}
}
