/*
 * Displays a list of news buttons and a paging banner carousel with a row of cursor dots. SetNews
 * adds buttons under a table, and clicking one sends its stored id back through OnHandleButton to
 * fetch that notification. SetBanner reserves a slot, downloads the image, then calls FillSlider,
 * which shows the previous, current and next banners and refreshes the dots. UpdatePosition moves
 * the current banner, and a press released without the slider moving opens that banner's link.
 */
using Boo.Lang.Runtime;
using System;
using System.Collections;
using UnityEngine;
using Array = UnityScript.Lang.Array;

[Serializable]
public class NotificationList : MonoBehaviour
{
	public UITable container;

	public UIGrid slider;

	public GenericButton buttonTemplate;

	public UITexture[] bannerSlots;

	public Transform cursor;

	public UISprite typeSprite;

	public pagingSlider circularSlider;

	private int openId;

	private int itemCounter;

	private Array banners;

	private Array bannerLinks;

	private int bannerPtr;

	private int bannerW;

	private int bannerH;

	private bool pressing;

	public NotificationList()
	{
		openId = -1;
		bannerW = 512;
		bannerH = 128;
	}

	public virtual void Start()
	{
		banners = new Array();
		bannerLinks = new Array();
		circularSlider = (pagingSlider)GetComponent("pagingSlider");
	}

	public virtual void Update()
	{
		// The slider is kept active only while the modal manager's current window is this object,
		// and is hidden otherwise.
		if (Singleton<ModalManager>.Instance.window.Equals(transform) && !slider.gameObject.activeSelf)
		{
			slider.gameObject.SetActive(true);
		}
		else
		{
			if (!Singleton<ModalManager>.Instance.window.Equals(transform) && slider.gameObject.activeSelf)
			{
				slider.gameObject.SetActive(false);
			}
		}
		// Any slider movement during a press cancels it, so a drag does not open a banner link on
		// release.
		if (pressing && !circularSlider.idle)
		{
			pressing = false;
		}
	}

	public virtual string GetID()
	{
		// The counter is incremented before use, so the first name is "01" and the tenth is "10".
		// Names stay two digits up to 99, so text order matches creation order.
		itemCounter++;
		return (itemCounter < 10) ? RuntimeServices.op_Addition("0", itemCounter) : RuntimeServices.op_Addition(string.Empty, itemCounter);
	}

	public virtual void SetNews(int id, string title, DateTime day, int type)
	{
		// Type 0 selects "info-icon1".
		typeSprite.spriteName = RuntimeServices.op_Addition("info-icon", type + 1);
		GenericButton genericButton = (GenericButton)((GenericButton)UnityEngine.Object.Instantiate(buttonTemplate)).GetComponent("GenericButton");
		genericButton.gameObject.name = GetID();
		((UILabel)genericButton.transform.FindChild("Label").GetComponent("UILabel")).text = day.ToString("M/dd") + "  " + title;
		genericButton.transform.parent = container.transform;
		genericButton.transform.localScale = buttonTemplate.transform.localScale;
		int z = 0;
		Vector3 localPosition = genericButton.transform.localPosition;
		Vector3 newLocalPosition = genericButton.transform.localPosition = new Vector3(localPosition.x, localPosition.y, z);
		// The id is stored as text and later parsed back to an int by OnHandleButton.
		genericButton.customMessage = RuntimeServices.op_Addition(string.Empty, id);
		genericButton.gameObject.SetActive(true);
		container.Reposition();
	}

	public virtual IEnumerator SetBanner(string d, string l)
	{
		// The slot and its link are reserved before the download starts. Banners therefore keep
		// call order even if downloads finish out of order, and an entry stays null until its
		// image arrives.
		int idx = banners.length;
		banners.Add(null);
		bannerLinks.Add(l);
		// Dots are enabled from the end of the cursor's children: the first banner uses child 7
		// and the second uses child 6.
		cursor.GetChild(7 - idx).gameObject.SetActive(true);
		WWW www = new WWW(d);
		yield return www;
		if (!RuntimeServices.EqualityOperator(banners, null))
		{
			banners[idx] = www.textureNonReadable;
			((Texture)banners[idx]).wrapMode = TextureWrapMode.Clamp;
			FillSlider();
		}
	}

	public virtual void UpdateCursor()
	{
		// Only the last banners.length children are visited. With 3 banners and bannerPtr 1, i
		// runs from 5 to 7 and child 6 is switched on.
		for (int i = 8 - banners.length; i < 8; i++)
		{
			if (8 - banners.length + bannerPtr == i)
			{
				((UISprite)cursor.GetChild(i).GetComponent("UISprite")).spriteName = "slider-icon-on";
			}
			else
			{
				((UISprite)cursor.GetChild(i).GetComponent("UISprite")).spriteName = "slider-icon-off";
			}
		}
		cursor.SendMessage("Reposition");
	}

	public virtual void UpdatePosition(int dir)
	{
		if (dir != 0)
		{
			bannerPtr += dir;
			// Wraps around both ends. Moving back from 0 goes to the last banner, and moving
			// forward past the last goes to 0.
			if (bannerPtr < 0)
			{
				bannerPtr = banners.length - 1;
			}
			if (bannerPtr >= banners.length)
			{
				bannerPtr = 0;
			}
			FillSlider();
		}
	}

	public virtual void FillSlider()
	{
		// With a single banner, the previous, current and next indices are all 0, so every slot
		// shows the same texture.
		int nextIdx = bannerPtr + 1;
		if (nextIdx >= banners.length)
		{
			nextIdx = 0;
		}
		int prevIdx = bannerPtr - 1;
		if (prevIdx < 0)
		{
			prevIdx = banners.length - 1;
		}
		if (banners.length != 0)
		{
			UITexture prevSlot = bannerSlots[0];
			object prevBanner = banners[prevIdx];
			if (!(prevBanner is Texture))
			{
				prevBanner = RuntimeServices.Coerce(prevBanner, typeof(Texture));
			}
			prevSlot.mainTexture = (Texture)prevBanner;
			UITexture currentSlot = bannerSlots[1];
			object currentBanner = banners[bannerPtr];
			if (!(currentBanner is Texture))
			{
				currentBanner = RuntimeServices.Coerce(currentBanner, typeof(Texture));
			}
			currentSlot.mainTexture = (Texture)currentBanner;
			UITexture nextSlot = bannerSlots[2];
			object nextBanner = banners[nextIdx];
			if (!(nextBanner is Texture))
			{
				nextBanner = RuntimeServices.Coerce(nextBanner, typeof(Texture));
			}
			nextSlot.mainTexture = (Texture)nextBanner;
		}
		// The cursor is refreshed even when there are no banners yet.
		UpdateCursor();
	}

	public virtual void OnPress(bool isPressed)
	{
		if (isPressed)
		{
			pressing = true;
		}
		else
		{
			if (pressing)
			{
				NetManager netManager = Singleton<NetManager>.Instance;
				object link = bannerLinks[bannerPtr];
				if (!(link is string))
				{
					link = RuntimeServices.Coerce(link, typeof(string));
				}
				netManager.ExecuteLink((string)link);
			}
		}
	}

	public virtual void OnHandleButton(string msg)
	{
		if (msg == "history")
		{
			StartCoroutine_Auto(Singleton<NetManager>.Instance.GetNotificationHistory());
		}
		else
		{
			// Any message other than "history" must be a numeric id; Convert.ToInt32 throws on
			// non-numeric text.
			StartCoroutine_Auto(Singleton<NetManager>.Instance.GetScriptedNotification(Convert.ToInt32(msg)));
		}
	}

	public virtual void Main()
	{
	}
}
