// Stand-in for the Unibill billing plug-in: declarations of what BillingManager calls.
using System;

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

	public static PurchasableItem[] AllPurchasableItems { get { return new PurchasableItem[0]; } }

	public static void Initialise() { }
	public static void initiatePurchase(PurchasableItem item) { }
	public static int GetPurchaseCount(PurchasableItem item) { return 0; }
}
