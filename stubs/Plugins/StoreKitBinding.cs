// Stand-in for the StoreKit plug-in's calls into iOS in-app purchase. No store is reached: a product
// request answers the products of StoreKitBinding.Products (or, when that list is empty, one product
// per id asked); a purchase fails ("unpaid") unless a test has called StoreKitBinding.TestPayNext,
// which makes the next purchase succeed with a made-up test receipt. Answers arrive on the next frame.
using System;
using System.Collections.Generic;
using System.Text;

public static class StoreKitBinding
{
	/// <summary>Products the store knows (tests/host may fill it). Empty: every id asked is a product titled by its id, price 0.99.</summary>
	public static readonly List<StoreKitProduct> Products = new List<StoreKitProduct>();

	/// <summary>Every purchase asked for: product id and quantity.</summary>
	public static readonly List<KeyValuePair<string, int>> PurchaseRequests = new List<KeyValuePair<string, int>>();

	private static bool payNext;
	private static string payNextReceipt;
	private static int transactionCounter;

	public static bool canMakePayments()
	{
		return true;
	}

	public static void requestProductData(string[] productIdentifiers)
	{
		List<StoreKitProduct> answer = new List<StoreKitProduct>();
		if (productIdentifiers != null)
		{
			foreach (string id in productIdentifiers)
			{
				if (id == null)
					continue;
				if (Products.Count == 0)
				{
					answer.Add(new StoreKitProduct { productIdentifier = id, title = id, description = id, price = "0.99", formattedPrice = "$0.99" });
					continue;
				}
				StoreKitProduct known = Products.Find(p => p.productIdentifier == id);
				if (known != null)
					answer.Add(known);
			}
		}
		NativeCallbacks.Enqueue(delegate { StoreKitManager.RaiseProductListReceived(answer); });
	}

	public static void purchaseProduct(string productIdentifier, int quantity)
	{
		PurchaseRequests.Add(new KeyValuePair<string, int>(productIdentifier, quantity));
		if (!payNext)
		{
			NativeCallbacks.Enqueue(delegate { StoreKitManager.RaisePurchaseFailed("unpaid"); });
			return;
		}
		payNext = false;
		transactionCounter++;
		StoreKitTransaction t = new StoreKitTransaction
		{
			productIdentifier = productIdentifier,
			quantity = quantity,
			transactionIdentifier = "TEST-TRANSACTION-" + transactionCounter,
			base64EncodedTransactionReceipt = payNextReceipt
				?? Convert.ToBase64String(Encoding.UTF8.GetBytes("test receipt " + transactionCounter + " for " + productIdentifier))
		};
		payNextReceipt = null;
		NativeCallbacks.Enqueue(delegate { StoreKitManager.RaisePurchaseSuccessful(t); });
	}

	/// <summary>
	/// Test hook: the next purchaseProduct succeeds, with a transaction whose receipt is receipt (or a
	/// made-up base64 test string). Such a receipt is not a real store receipt.
	/// </summary>
	public static void TestPayNext(string receipt = null)
	{
		payNext = true;
		payNextReceipt = receipt;
	}

	/// <summary>Test hook: back to the defaults (no products configured, no payment armed, no requests recorded).</summary>
	public static void TestReset()
	{
		Products.Clear();
		PurchaseRequests.Clear();
		payNext = false;
		payNextReceipt = null;
	}
}
