using UnityEngine;

[System.Serializable]
public class Header : MonoBehaviour
{
	/// <summary>
	/// Money spent but not yet committed; Update subtracts it from the money shown and OnDestroy
	/// clears it because it is static.
	/// </summary>
	public static int temporaryCost = 0;			//card action 1Stroke AP the number of consumption to be used for, When managing the AP
	
	public UILabel userName;		//Characters name
	
	public UILabel level;
	public UISprite exp;
	public UILabel expLabel;
	
	public UISprite ap;
	public UILabel apLabel;
	public UILabel apRemain;
	
	public UILabel money;
	public UILabel jewel;
	
	private bool apDrop;
	private float apDropTimer;
	private float apDropDuration = 0.5f;
	private float apDropTarget;
	
	public virtual void Start ()
	{
		UpdateContent();
	}
	
	public virtual void UpdateContent()
	{
		userName.text = Singleton<NetManager>.Instance.userName;
		level.text = "" + Singleton<NetManager>.Instance.db.status().level;
		// exp/target as a 0–1 fill; the label shows it as a whole percent, rounded down.
		exp.fillAmount = Singleton<NetManager>.Instance.db.status().exp * 1f / Singleton<NetManager>.Instance.db.status().target * 1f;
		expLabel.text = "" + Mathf.Floor(Singleton<NetManager>.Instance.db.status().exp * 1f / Singleton<NetManager>.Instance.db.status().target * 1f * 100);
		
		money.text = "" + Singleton<NetManager>.Instance.db.status().money;
		
		jewel.text = "" + Singleton<NetManager>.Instance.db.status().jewel;
	}

	public virtual void Reload ()	//active when you are returning to the main screen from the result screen
	{
		UpdateContent();
	}
	
	public virtual void Update ()	//Each frame change callback
	{
		//calculation for the current AP value
		float currentAP = Singleton<NetManager>.Instance.db.GetCurrentAP();

		//animation if the currently consumed AP
		if (apDrop)
		{
			var v = 0f;
			if (apDropTimer > 0)
			{
				apDropTimer = apDropTimer - TimeManager.deltaTime;
				// Eases from the live AP to the target over apDropDuration; once the timer ends
				// the target is held while apDrop stays true.
				v = Mathf.SmoothStep(currentAP, apDropTarget, 1-apDropTimer/apDropDuration);
			}
			else
			{
				v = apDropTarget;
			}
			
			apLabel.text = "" +  Mathf.Ceil(v) + "/" + Singleton<NetManager>.Instance.db.status().ap_max;
			ap.fillAmount = v/Singleton<NetManager>.Instance.db.status().ap_max;
		}
		else
		{
			//No AP is consumed, the current value is AP is greater refresh
			apLabel.text = "" + currentAP + "/" + Singleton<NetManager>.Instance.db.status().ap_max;
			ap.fillAmount = currentAP*1f/Singleton<NetManager>.Instance.db.status().ap_max;
		}
		
		if (DB.apFull)
			apRemain.text = "";
		else
			apRemain.text = Singleton<NetManager>.Instance.db.GetTimeToAP();
		
		money.text = "" + (Singleton<NetManager>.Instance.db.status().money - temporaryCost);
	}

	public virtual void DropAP(int amount)	//AP consumption at the time of call, the animation of the AP recovery gauge
	{
		apDrop = true;
		
		// The target is taken from AP at the moment of the call, so amount is subtracted from the
		// current regenerated value.
		apDropTarget = Singleton<NetManager>.Instance.db.GetCurrentAP() - amount;
		apDropTimer = apDropDuration;
	}

	public virtual void OnDestroy()		//Reset to destroy
	{
		temporaryCost = 0;
	}
}
