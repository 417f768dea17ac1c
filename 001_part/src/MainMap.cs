/*
 * Runs the main map screen. Start scales the banner area to screen width, registers with
 * NetManager input and starts the login-bonus check. It also fills the present and request badges,
 * capped at 99, and hides the two gacha buttons when their flags are 0. SetBanner downloads
 * banners into a growing list, and FillSlider shows the left, centre and right ones with
 * wraparound. Update reveals the badges once after 1.5 seconds, hides the slider while a modal
 * window is open and offers a quit dialog on Escape.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using Boo.Lang;
using System.Collections;

[System.Serializable]
public class MainMap : MonoBehaviour {
	public UIGrid slider;
	public UITexture bannerTemplate;

	public UILabel number;
    public UILabel numberCrystal;
	public Transform eventButton;
	public Transform dailyButton;
	
	/// <summary>
	/// One entry per SetBanner call, in call order; an entry stays null until its download
	/// finishes.
	/// </summary>
	private UnityScript.Lang.Array banners;
	/// <summary>
	/// Index of the banner shown in the centre slot.
	/// </summary>
	private int bannerPtr = 0;
	private float duration = 1.5f;
	/// <summary>
	/// The timer counts up to duration once; after that, the badge block in Update no longer runs.
	/// </summary>
	private float timer = 0.0f;
	public UITexture[] bannerSlots;
	
	public virtual void Start () {
		banners = new UnityScript.Lang.Array();
		
		// The width is scaled relative to 640; for example, a 1080-pixel-wide screen gives 1.6875.
		slider.transform.parent.localScale = Vector3.one * (Screen.width/640.0f);
		
		NetManager.Instance.input.Add(this);
		StartCoroutine_Auto(NetManager.Instance.CheckLoginBonus(false));
		
		if(TutorialManager.activated) {
			slider.transform.parent.gameObject.SetActive(false);
			transform.FindChild("Arrows").gameObject.SetActive(false);
		}
		
		// The count is capped in the text; 150 presents display as "99".
		if(NetManager.Instance.db.present_count() > 0)
			number.text = 	""+(NetManager.Instance.db.present_count()<=99?NetManager.Instance.db.present_count():99);
		
		if(NetManager.Instance.db.request_count() > 0) 
			numberCrystal.text = ""+(NetManager.Instance.db.request_count()<=99?NetManager.Instance.db.request_count():99);

		if(NetManager.Instance.CheckGenericFlag( (int)GENERIC_FLAG.DAILY_GACHA) == 0) 
			eventButton.gameObject.SetActive(false);
		
		if(NetManager.Instance.CheckGenericFlag( (int)GENERIC_FLAG.FREE_GACHA) == 0) 
			dailyButton.gameObject.SetActive(false);
		
	}
	
	public virtual void Update () {
		if(timer < duration) {
			timer += TimeManager.deltaTime;
			
			if(timer >= duration) {
				if(NetManager.Instance.db.present_count() > 0)
					number.transform.parent.gameObject.SetActive( true );
				
				if(NetManager.Instance.db.request_count() > 0) 
					numberCrystal.transform.parent.gameObject.SetActive( true);
			}
		}

		// The slider is hidden whenever a modal window is open and shown again once it closes.
		if(ModalManager.Instance.window != null && slider.gameObject.activeSelf) {
			slider.gameObject.SetActive( false );
		} else if(ModalManager.Instance.window == null && !slider.gameObject.activeSelf ) {
			slider.gameObject.SetActive( true );
		}
		
		// Escape opens the quit prompt only with no modal, no transition and no active tutorial.
		if(ModalManager.Instance.window == null && !HudManager.Instance.transition && !TutorialManager.activated) {
			if(Input.GetKeyDown(KeyCode.Escape))
				ModalManager.Instance.GenericPopupTwoButtons("", StaticText.Parse(TEXT.COMMON_94, MODAL_TYPE.NONE), TEXT.YES, BUTTON_ACTION.QUIT);
		}
		
	}
	
	/// <summary>
	/// The index is reserved before the download, so banners keep the order of the calls even if
	/// downloads finish out of order.
	/// </summary>
	public virtual IEnumerator SetBanner(string c) {
		int idx = banners.length;
		banners.Add(null);
		WWW www = new WWW( c );
		yield return www;
		if(!RuntimeServices.EqualityOperator(banners, null)){
			banners[ idx ] = www.textureNonReadable;
			(banners[ idx ] as Texture).wrapMode = TextureWrapMode.Clamp;
			FillSlider();
		}
	}
	
	/// <summary>
	/// The pointer wraps around; with 4 banners, moving -1 from 0 gives 3.
	/// </summary>
	public virtual void UpdatePosition(int dir)  {
		if(dir != 0) {
			bannerPtr += dir;
			if(bannerPtr < 0)
				bannerPtr = banners.length-1;
			
			if(bannerPtr >= banners.length)
				bannerPtr = 0;
			
			FillSlider();
		}
	}
	
	/// <summary>
	/// Neighbours wrap around, so with one banner all three slots show it. With none, it returns
	/// before any indexing.
	/// </summary>
	public virtual void FillSlider() {
		int right = bannerPtr + 1; 
		if(right >= banners.length)
			right = 0;
		
		int left = bannerPtr - 1;
		if(left < 0)
			left = banners.length-1;
		if(banners.length == 0) return;
			
		bannerSlots[0].mainTexture = banners[ left ] as Texture;
		bannerSlots[1].mainTexture = banners[ bannerPtr ] as Texture;
		bannerSlots[2].mainTexture = banners[ right ] as Texture;
	}
	
	public virtual void OnButtonPressed(BUTTON_ACTION action) {
		slider.gameObject.SetActive( false );
		ModalManager.Instance.Execute(action);
	}
	
	/// <summary>
	/// Unlike Start, this also hides a badge whose count has dropped to zero.
	/// </summary>
	public virtual void Reload() {
		if(NetManager.Instance.db.present_count() > 0) {
			number.text = ""+(NetManager.Instance.db.present_count()<=99?NetManager.Instance.db.present_count():99);
			number.transform.parent.gameObject.SetActive( true );
		} else number.transform.parent.gameObject.SetActive( false );
			
		
		if(NetManager.Instance.db.request_count() > 0) {
			numberCrystal.text = ""+(NetManager.Instance.db.request_count()<=99?NetManager.Instance.db.request_count():99);
			numberCrystal.transform.parent.gameObject.SetActive( true );
		} else numberCrystal.transform.parent.gameObject.SetActive( false );
	}
}
