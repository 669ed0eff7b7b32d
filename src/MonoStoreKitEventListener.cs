/*
 * Routes App Store purchase events for the whole app. While enabled, it subscribes to the
 * StoreKitManager events. Product lists go to the bank tab of the "StoreTab" object, and null is
 * sent there when the request fails. Purchase results go to the shared static callback when one is
 * set. When no callback is set, a successful purchase is matched to a product index and its
 * receipt is recorded after local verification. Receipt, restore and download events are only
 * logged.
 */
using UnityEngine; 
using System.Collections.Generic; 
public class MonoStoreKitEventListener : MonoBehaviour
{     
	/// <summary>
	/// This static field is shared by every instance. When it is null, purchaseSuccessful records
	/// the receipt itself, and failures or cancellations are only logged.
	/// </summary>
	public static Boo.Lang.ICallable IAP_PURCHASE_CALLBACK;
	
	public virtual void Awake() 
	{
		// Awake resets the shared callback, so a callback left over from earlier is not called for
		// a new purchase.
		IAP_PURCHASE_CALLBACK = null;
		
		// The listener survives scene loads, so purchase events that arrive after a scene change
		// are still handled.
		DontDestroyOnLoad(this);  
	}     
	
	/// <summary>
	/// Each += here has a matching -= in OnDisable. Without that, a disabled listener would still
	/// be called, and re-enabling it would add every handler twice.
	/// </summary>
	public virtual void OnEnable()
	{     
		// Listen to all impotant events!     
		StoreKitManager.productPurchaseAwaitingConfirmationEvent += productPurchaseAwaitingConfirmationEvent;     
		StoreKitManager.purchaseSuccessfulEvent += purchaseSuccessful;     
		StoreKitManager.purchaseCancelledEvent += purchaseCancelled;     
		StoreKitManager.purchaseFailedEvent += purchaseFailed;     
		StoreKitManager.productListReceivedEvent += productListReceived;     
		StoreKitManager.productListRequestFailedEvent += productListRequestFailed;     
		StoreKitManager.restoreTransactionsFailedEvent += restoreTransactionsFailed;     
		StoreKitManager.restoreTransactionsFinishedEvent += restoreTransactionsFinished;     
		StoreKitManager.paymentQueueUpdatedDownloadsEvent += paymentQueueUpdatedDownloadsEvent; 
	}          
	
	public virtual void OnDisable()
	{         
		// Remove all the event handlers     
		StoreKitManager.productPurchaseAwaitingConfirmationEvent -= productPurchaseAwaitingConfirmationEvent; 
		StoreKitManager.purchaseSuccessfulEvent -= purchaseSuccessful;     
		StoreKitManager.purchaseCancelledEvent -= purchaseCancelled;     
		StoreKitManager.purchaseFailedEvent -= purchaseFailed;     
		StoreKitManager.productListReceivedEvent -= productListReceived;     
		StoreKitManager.productListRequestFailedEvent -= productListRequestFailed;     
		StoreKitManager.restoreTransactionsFailedEvent -= restoreTransactionsFailed;     
		StoreKitManager.restoreTransactionsFinishedEvent -= restoreTransactionsFinished;     
		StoreKitManager.paymentQueueUpdatedDownloadsEvent -= paymentQueueUpdatedDownloadsEvent; 
	}          
	
	
	
	public virtual void productListReceived( List<StoreKitProduct> productList )
	{         
		Debug.Log( "total productsReceived: " + productList.Count );
						
		// The list is passed on only if a StoreTab object exists at that moment. Otherwise it is
		// logged and dropped.
		if (GameObject.Find("StoreTab") != null)
			((MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab))).GetBankTab().IAPGetDataCallBack(productList);
		
	}          
	
	public virtual void productListRequestFailed( string error )
	{     
		Debug.Log( "productListRequestFailed: " + error ); 
		
		// In case that iTunes Connect is down or don't response
		if (GameObject.Find("StoreTab") != null)
			((MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab))).GetBankTab().IAPGetDataCallBack(null);
	}          
	
	public virtual void receiptValidationSuccessful()
	{     
		Debug.Log( "receipt validation successful" ); 
	}          
	
	public virtual void receiptValidationFailed( string error )
	{     
		Debug.Log( "receipt validation failed with error: " + error ); 
	}          
	
	public virtual void receiptValidationRawResponseReceived( string response )
	{     
		Debug.Log( "receipt validation raw response: " + response ); 
	}          
	
	public virtual void purchaseFailed( string error )
	{     
		Debug.Log( "purchase failed with error: " + error );     
		// new object[1] holds one null element, so the callback gets a null transaction to mean
		// failure.
		if (IAP_PURCHASE_CALLBACK != null) IAP_PURCHASE_CALLBACK.Call(new object[1]);
	}          
	
	public virtual void purchaseCancelled( string error )
	{     
		Debug.Log( "purchase cancelled with error: " + error );     
		// A cancellation reaches the callback the same way as a failure, as a single null
		// argument.
		if (IAP_PURCHASE_CALLBACK != null) IAP_PURCHASE_CALLBACK.Call(new object[1]);
	}          
	
	public virtual void productPurchaseAwaitingConfirmationEvent( StoreKitTransaction transaction )
	{ 
	}          
	
	
	
	public virtual void purchaseSuccessful( StoreKitTransaction transaction )
	{     
		Debug.Log( "purchased product: " + transaction );     
		
		// On success, the callback gets the transaction itself instead of null.
		if (IAP_PURCHASE_CALLBACK != null) IAP_PURCHASE_CALLBACK.Call(new object[] { transaction });
		else 
		{
			// buyNumber becomes the 1-based index of the matching product id, and 0 means no
			// match. For example, an id equal to PRODUCT_ID_APPSTORE[2] gives 3. The loop does not
			// break, so if an id appears twice, the last match wins.
			int buyNumber = 0;
			for (int i = 0; i < BankGeneralLogicData.PRODUCT_ID_APPSTORE.Length; i++)
				if (BankGeneralLogicData.PRODUCT_ID_APPSTORE[i] == transaction.productIdentifier) buyNumber = i + 1;
			
			// A product id that is not in the App Store list is ignored, and no receipt is stored.
			if (buyNumber == 0) return;

			// The receipt is stored with its product number only if local verification passes.
			if (StoreKitGeneralLogic.VerifyReceiptLocal(transaction.base64EncodedTransactionReceipt))
				StoreKitGeneralLogic.AddReceipt(transaction.base64EncodedTransactionReceipt, buyNumber); 
			
		}
	}          
	
	public virtual void restoreTransactionsFailed( string error )
	{     
		Debug.Log( "restoreTransactionsFailed: " + error ); 
	}          
	
	public virtual void restoreTransactionsFinished()
	{     
		Debug.Log( "restoreTransactionsFinished" ); 
	} 
	public virtual void paymentQueueUpdatedDownloadsEvent( List<StoreKitDownload> downloads )
	{
		Debug.Log( "paymentQueueUpdatedDownloadsEvent: " );         
		// Each download entry is logged on its own line.
		for( var i = 0; i < downloads.Count; i++ )
			Debug.Log( downloads[i] );     
	} 
}
