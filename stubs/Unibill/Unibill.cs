// Stand-in for the Unibill billing plug-in: a store offering the game server's jewel packs where no
// purchase is ever paid. Only a test's own call (CompleteNextPurchaseForTest) makes the next
// purchase complete.
using System;
using System.Collections.Generic;

public enum UnibillState
{
	SUCCESS,
	SUCCESS_WITH_ERRORS,
	CRITICAL_ERROR
}

public class PurchasableItem
{
	public string Id { get; set; }
	public string name { get; set; }
	public string localizedTitle { get; set; }
}

public class PurchaseEvent
{
	public PurchasableItem PurchasedItem { get; set; }
	public string Receipt { get; set; }
}

public static class Unibiller
{
	public static event Action<UnibillState> onBillerReady;
	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
	public static event Action<PurchasableItem> onPurchaseCancelled;
	public static event Action<PurchasableItem> onPurchaseFailed;
	public static event Action<bool> onTransactionsRestored;

	// The game's server's jewel packs, in its order (BillingManager buys the item of the pack's id).
	private static PurchasableItem[] items = {
		new PurchasableItem { Id = "jewel_5", name = "jewel_5", localizedTitle = "勾玉5個" },
		new PurchasableItem { Id = "jewel_30", name = "jewel_30", localizedTitle = "勾玉30個" },
		new PurchasableItem { Id = "jewel_65", name = "jewel_65", localizedTitle = "勾玉65個" }
	};
	private static Dictionary<string, int> bought = new Dictionary<string, int>();
	private static string testReceipt;

	public static PurchasableItem[] AllPurchasableItems { get { return items; } }

	/// <summary>The store is ready at once.</summary>
	public static void Initialise()
	{
		if (onBillerReady != null) onBillerReady(UnibillState.SUCCESS);
	}

	/// <summary>
	/// Nothing is paid here, so the purchase fails, unless a test has asked for it to complete.
	/// </summary>
	public static void initiatePurchase(PurchasableItem item)
	{
		if (testReceipt == null)
		{
			if (onPurchaseFailed != null) onPurchaseFailed(item);
			return;
		}
		int count;
		bought.TryGetValue(item.Id, out count);
		bought[item.Id] = count + 1;
		PurchaseEvent e = new PurchaseEvent { PurchasedItem = item, Receipt = testReceipt };
		testReceipt = null;
		if (onPurchaseCompleteEvent != null) onPurchaseCompleteEvent(e);
	}

	public static int GetPurchaseCount(PurchasableItem item)
	{
		int count;
		return bought.TryGetValue(item.Id, out count) ? count : 0;
	}

	/// <summary>
	/// For tests only: the next purchase completes, with this receipt.
	/// </summary>
	public static void CompleteNextPurchaseForTest(string receipt) { testReceipt = receipt; }

	// A fresh store: no listeners, nothing bought.
	internal static void Reset()
	{
		onBillerReady = null;
		onPurchaseCompleteEvent = null;
		onPurchaseCancelled = null;
		onPurchaseFailed = null;
		onTransactionsRestored = null;
		bought.Clear();
		testReceipt = null;
	}
}
