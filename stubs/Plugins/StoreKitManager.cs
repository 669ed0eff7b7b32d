// Stand-in for the StoreKit plug-in's event hub (iOS in-app purchase): the static events the game
// listens to. StoreKitBinding raises them on the next frame, as the native answer would arrive.
using System;
using System.Collections.Generic;

public static class StoreKitManager
{
	public static event Action<List<StoreKitProduct>> productListReceivedEvent;
	public static event Action<string> productListRequestFailedEvent;
	public static event Action<StoreKitTransaction> productPurchaseAwaitingConfirmationEvent;
	public static event Action<StoreKitTransaction> purchaseSuccessfulEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<string> purchaseCancelledEvent;
	public static event Action<string> restoreTransactionsFailedEvent;
	public static event Action restoreTransactionsFinishedEvent;
	public static event Action<List<StoreKitDownload>> paymentQueueUpdatedDownloadsEvent;

	internal static void RaiseProductListReceived(List<StoreKitProduct> products)
	{
		Action<List<StoreKitProduct>> h = productListReceivedEvent;
		if (h != null) h(products);
	}

	internal static void RaisePurchaseSuccessful(StoreKitTransaction t)
	{
		Action<StoreKitTransaction> h = purchaseSuccessfulEvent;
		if (h != null) h(t);
	}

	internal static void RaisePurchaseFailed(string error)
	{
		Action<string> h = purchaseFailedEvent;
		if (h != null) h(error);
	}
}
