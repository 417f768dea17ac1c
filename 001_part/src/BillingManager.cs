/*
 * Runs in-app purchases through Unibiller and reports each completed purchase to the game. Start
 * subscribes the handlers and then initialises the biller. onBillerReady sets the static activated
 * flag and caches the purchasable item list. Purchase turns the caller's 1-based id into a 0-based
 * index into that list and starts the purchase. purchasingItemId is the state shared between
 * Purchase and onPurchased: for example, Purchase(3) stores 2 and buys items[2], and onPurchased
 * adds 1 back to record 3. onPurchased saves the purchase to PlayerPrefs and queues it on
 * NetManager before starting a PURCHASE_INFORM connection.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class BillingManager : Singleton<BillingManager>
{
    /// <summary>
    /// Platform code that is saved with each purchase and sent along with its receipt.
    /// </summary>
    private int platform = 1;
    [System.NonSerialized]
    public static bool activated = false;

    private PurchasableItem[] items;
    private int purchasingItemId;

    public virtual void Start()
    {
        // The handlers are subscribed before Initialise, so a ready callback raised during
        // initialisation still reaches onBillerReady.
        Unibiller.onBillerReady += this.onBillerReady;
        Unibiller.onTransactionsRestored += this.onTransactionsRestored;
        Unibiller.onPurchaseCancelled += this.onCancelled;
        Unibiller.onPurchaseFailed += this.onFailed;
        Unibiller.onPurchaseCompleteEvent += this.onPurchased;
        Unibiller.Initialise();
    }

    public virtual void Purchase ( int id )
    {
        GC.Collect ();

        // Until the biller reports ready, items is unset, so calls are silently ignored.
        if (activated)
        {
            // The id is 1-based and items is 0-based, so 1 selects items[0].
            purchasingItemId = id - 1;
            Debug.Log ("Starting purchase of : " + items [purchasingItemId].localizedTitle);
            Unibiller.initiatePurchase (items [purchasingItemId]);
        }
    }

    public virtual void onBillerReady (UnibillState state)
    {
        // SUCCESS_WITH_ERRORS is also treated as usable.
        if (state == UnibillState.SUCCESS || state == UnibillState.SUCCESS_WITH_ERRORS)
        {
            activated = true;

            // Enumerate each of the products we have defined:
            items = Unibiller.AllPurchasableItems;
        }
        else
        {
            activated = false;
            Debug.LogError ("Unibill initialization failed.");
        }
    }

    public virtual void onTransactionsRestored (bool success)
    {
        Debug.Log ("Transactions restored.");
    }

    public virtual void onPurchased (PurchaseEvent e)
    {
        Debug.Log ("Purchase OK: " + e.PurchasedItem.Id);
        Debug.Log (String.Format ("{0} has now been purchased {1} times.",
            e.PurchasedItem.name,
            Unibiller.GetPurchaseCount (e.PurchasedItem)));

        // The item id is stored back in its 1-based form, and Save writes the values to disk at
        // once instead of at application quit.
        PlayerPrefs.SetInt ("purchase_save", 1);
        PlayerPrefs.SetInt ("purchase_item", purchasingItemId + 1);
        PlayerPrefs.SetInt ("purchase_platform", platform);
        PlayerPrefs.SetString ("purchase_receipt", e.Receipt);
        PlayerPrefs.Save ();

        Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.RESTART;

        // The three values are queued in the order item id, platform, receipt, before the
        // connection coroutine starts.
        Singleton<NetManager>.Instance.input.Add (purchasingItemId + 1);
        Singleton<NetManager>.Instance.input.Add (platform);
        Singleton<NetManager>.Instance.input.Add (e.Receipt);
        StartCoroutine (
            Singleton<HudManager>.Instance.RequestConnection (
                CONNECTION_TYPE.PURCHASE_INFORM,
                HUD_STATE.NONE,
                LOADING_TYPE.NONE
            )
        );
    }

    public virtual void onCancelled (PurchasableItem item)
    {
        Debug.Log ("Purchase cancelled: " + item.Id);
    }

    public virtual void onFailed (PurchasableItem item)
    {
        Debug.Log ("Purchase failed: " + item.Id);
    }
}
