/*
 * Runs the store's bank tab, which shows the in-app purchase scroller and, on App Store builds,
 * prepares it through a chain of callbacks. On App Store builds, activation shows a loading wheel
 * and calls TestConnectionToIAPServer, which starts a keep-alive session.
 * TestConnectionToIAPServerCallBack then calls FetchIAPProductData, whose product request answers
 * in IAPGetDataCallBack. That callback fills the price tables, builds the scroller and may start a
 * receipt check that ends in IAPCheckFakeCallBack. A failed product fetch only raises a flag,
 * which Core handles, while Core also pushes a pending player-data sync. All scene objects are
 * found and destroyed by name or tag.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class BankTab : SingleTabBase {
	/// <summary>
	/// Set by SetNeedSync and cleared only once a sync session has actually started, so a sync
	/// requested while offline is retried on later Core calls.
	/// </summary>
	private bool _needSync;
	
	// A flags to set when fetching iap data, in OnUnActiveHandler set it false if it is set.
	private bool _fetchingIAPData;
	
	// Show error when IAP product info connection failed
	private bool _needHandleAppStoreConnectError;
	
	public BankTab (Transform btnUp, Transform btnDown, int width, int height, int tabID, TabManagerBase tabManager) : base(btnUp, btnDown, width, height, tabID, tabManager) {
		_fetchingIAPData = false;
		_needSync = false;
		_needHandleAppStoreConnectError = false;
	}

	public virtual void SetNeedSync() {
		_needSync = true;
	}

	public override void Core() {
		// A sync needs both the pending flag and a real user ID; if the network cannot be used,
		// the flag stays set for the next call.
		if (_needSync && (PlayerGeneralLogic.GetUserID() != PlayerGeneralLogicData.NULL_USER_ID)) {
			MonoNetworkManager net = MonoNetworkManager.GetInstance();
			if (net.CanUse()) {
				net.StartSession(new SetDataSession(GlobalVars.GetUUID(), GeneralLogicManager.SerializationToData_V2()));
				_needSync = false;
			}
		}
		
		// Raised by IAPGetDataCallBack when no products came back, and handled here so the error
		// UI is built in this Core call.
		if (_needHandleAppStoreConnectError) {
			if (GameObject.FindWithTag ("LoadingWheel")) GameObject.Destroy(GameObject.FindWithTag ("LoadingWheel"));
			if (!GameObject.FindWithTag ("IAPStatusText")) (GameObject.Instantiate (Resources.Load (CommonMenuUIData.IAP_STATUS_TEXT_RESOURCE_PATH) as GameObject)).name = "IAPStatusText";
			CommonMenuUIData.SetupStoreFrameTitleFrontText(GameObject.FindWithTag ("IAPStatusText").transform, CommonMenuUIData.IAP_UNAVAILABLE_TEXT_ID);
			
			// The status text is moved down 50 units; this runs once per error because the flag is
			// cleared at the end of the block.
			GameObject.FindWithTag ("IAPStatusText").transform.position = new Vector3(
			                       GameObject.FindWithTag ("IAPStatusText").transform.position.x,
			                       GameObject.FindWithTag ("IAPStatusText").transform.position.y - 50,
			                       GameObject.FindWithTag ("IAPStatusText").transform.position.z);
			
			// see if we should instantiate a bank scroller
			if (GameObject.FindWithTag ("BankScroller") == null) {
				// Unlike the success path, which calls Init(true), the scroller built after an
				// error is initialised with Init(false).
				GameObject.Instantiate(Resources.Load ("Menus/Store/Scrollers/BankScroller")).name = "BankScroller";
				((MonoBankScroller)GameObject.FindWithTag ("BankScroller").GetComponent (typeof (MonoBankScroller))).Init(false);
			}
			
			_needHandleAppStoreConnectError = false;
		}
		
		// The tab's own sync and error work runs before the base Core.
		base.Core();
	}

	protected override void OnActiveHandler() {
		// Free and 91 builds build the scroller at once; the App Store build waits until product
		// data has arrived before building it.
		if (GlobalVars.BUILD_BRANCH == GlobalVars.BUILD_FREE || GlobalVars.BUILD_BRANCH == GlobalVars.BUILD_91) {
			// handle Iap
			GameObject.Instantiate(Resources.Load ("Menus/Store/Scrollers/BankScroller")).name = "BankScroller";
			((MonoBankScroller)GameObject.Find ("BankScroller").GetComponent (typeof (MonoBankScroller))).Init (true);
		}
		
		if (GlobalVars.BUILD_BRANCH == GlobalVars.BUILD_APPSTORE) {
			if (!GameObject.Find ("LoadingWheel")) (GameObject.Instantiate (Resources.Load (CommonMenuUIData.LOADING_WHEEL_RESOURCE_PATH) as GameObject)).name = "LoadingWheel";
			TestConnectionToIAPServer();
		}
		
		// The 91 build also places its button by screen mode, creates the plugin object only if
		// none exists yet, and then calls CheckMissPay.
		if (GlobalVars.BUILD_BRANCH == GlobalVars.BUILD_91) {
			GameObject.Instantiate(Resources.Load ("Menus/Store/91Button")).name = "91Button";
			if (GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
				GameObject.Find ("91Button").transform.position = new Vector3(393, -325,0);
			else if (GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE)
				GameObject.Find ("91Button").transform.position = new Vector3(452, -278,0);
			else
				GameObject.Find ("91Button").transform.position = new Vector3(364, -278,0);
			
			if (GameObject.Find("The91Plugin") == null)
				(GameObject.Instantiate( Resources.Load ("91Plugins/The91Plugin") as GameObject)).name = "The91Plugin";
			
			The91IAPGeneralLogic.CheckMissPay();
		}
	}

	/// <summary>
	/// Tears down everything the tab or its callbacks may have created; the 91 button is removed
	/// only when a bank scroller exists.
	/// </summary>
	protected override void OnUnActiveHandler() {
		// Destroy BankScroller
		if (GameObject.Find ("BankScroller")) {
			if (GameObject.Find ("91Button")) GameObject.Destroy(GameObject.Find("91Button"));			
			((MonoBankScroller)GameObject.Find ("BankScroller").GetComponent (typeof (MonoBankScroller))).HideDialog();
			GameObject.Destroy (GameObject.Find ("BankScroller"));
		}
		
		// Clearing this makes a late IAPGetDataCallBack that arrives after leaving the tab return
		// without touching the scene.
		if (_fetchingIAPData) _fetchingIAPData = false;
		if (GameObject.Find ("LoadingWheel")) GameObject.Destroy(GameObject.Find ("LoadingWheel"));
		if (GameObject.Find ("IAPStatusText")) GameObject.Destroy(GameObject.Find ("IAPStatusText"));
		
		if (GameObject.Find ("ImmobPlugin") != null) GameObject.Destroy(GameObject.Find ("ImmobPlugin"));
		if (GameObject.Find ("DianruPlugin") != null) GameObject.Destroy(GameObject.Find ("DianruPlugin"));
		if (GameObject.Find ("DomobPlugin") != null) GameObject.Destroy(GameObject.Find ("DomobPlugin"));
	}

	/// <summary>
	/// A tab switch is refused while an App Store purchase is marked in progress, and it is allowed
	/// only after the store tutorial has passed.
	/// </summary>
	protected override void NoticeManagerActive(int tabID) {
		// if iap is in purchasing, then return
		if ((GlobalVars.BUILD_BRANCH == GlobalVars.BUILD_APPSTORE) && BankBuyButton.IsIAPPurchasing()) return;
		
		if (MonoStoreTab.TUTORIAL_STATUS == MonoStoreTab.TUTORIAL_PASS)
			_tabManager.SetActive(_tabID);
	}
	
	// iOS only, test connection to the server before fetching IAP data
	public virtual void TestConnectionToIAPServer() {
		MonoNetworkManager net = MonoNetworkManager.GetInstance();
		
		// When the network can be used, the loading wheel stays up until the callback; when it
		// cannot, the wheel is removed at once and the unavailable text is shown.
		if (net.CanUse()) {
			net.StartSession(new KeepLiveSession());
			
			if (!GameObject.Find ("IAPStatusText")) (GameObject.Instantiate (Resources.Load (CommonMenuUIData.IAP_STATUS_TEXT_RESOURCE_PATH) as GameObject)).name = "IAPStatusText";
			CommonMenuUIData.SetupStoreFrameTitleFrontText(GameObject.Find ("IAPStatusText").transform, CommonMenuUIData.IAP_CONNECT_TEXT_ID);
		} else {
			if (!GameObject.Find ("IAPStatusText")) (GameObject.Instantiate (Resources.Load (CommonMenuUIData.IAP_STATUS_TEXT_RESOURCE_PATH) as GameObject)).name = "IAPStatusText";
			CommonMenuUIData.SetupStoreFrameTitleFrontText(GameObject.Find ("IAPStatusText").transform, CommonMenuUIData.IAP_UNAVAILABLE_TEXT_ID);
			
			if (GameObject.Find ("LoadingWheel")) GameObject.Destroy(GameObject.Find ("LoadingWheel"));
		}
	}
	
	// iOS only, a callback function when finish test connection to IAP iOS server
	public virtual void TestConnectionToIAPServerCallBack(bool isOK) {
		// A successful test moves on to fetching product data; a failure shows the
		// verification-unavailable text and removes the wheel.
		if (isOK) FetchIAPProductData();
		else {
			if (!GameObject.Find ("IAPStatusText")) (GameObject.Instantiate (Resources.Load (CommonMenuUIData.IAP_STATUS_TEXT_RESOURCE_PATH) as GameObject)).name = "IAPStatusText";
			CommonMenuUIData.SetupStoreFrameTitleFrontText(GameObject.Find ("IAPStatusText").transform, CommonMenuUIData.IAP_VERIFICATION_UNAVAILABLE_TEXT_ID);
			
			if (GameObject.Find ("LoadingWheel")) GameObject.Destroy(GameObject.Find ("LoadingWheel"));
		}
	}
	
	// Iap only on iOS, fetch iap production infomatiuon
	public virtual void FetchIAPProductData() {
		// Set before the request so that IAPGetDataCallBack accepts the answer. When payments
		// cannot be made, the callback is called directly with null, which raises the connection
		// error for Core.
		_fetchingIAPData = true;
		
		if ( StoreKitBinding.canMakePayments() ) {
			StoreKitBinding.requestProductData( BankGeneralLogicData.PRODUCT_ID_APPSTORE );
			if (!GameObject.Find ("IAPStatusText")) (GameObject.Instantiate (Resources.Load (CommonMenuUIData.IAP_STATUS_TEXT_RESOURCE_PATH) as GameObject)).name = "IAPStatusText";
			CommonMenuUIData.SetupStoreFrameTitleFrontText(GameObject.Find ("IAPStatusText").transform, CommonMenuUIData.IAP_CONNECT_TEXT_ID);
		}
		else IAPGetDataCallBack( null ); // simulator mode: if we can't purchase, we can't test connection, but let's run the test stuff anyway (it won't work though)
	}
	
	// Callback method after fetch iap information
	public virtual void IAPGetDataCallBack(List<StoreKitProduct> productList)
	{
		// Ignores answers that arrive when no fetch is in progress, for example after
		// OnUnActiveHandler has cleared the flag.
		if (!_fetchingIAPData) return;
		
		if((productList == null) || (productList.Count == 0))
			_needHandleAppStoreConnectError = true;
		else {
			for( int i = 0; i < productList.Count; i++ ) {	
				for (int j = 0; j < BankGeneralLogicData.PRODUCT_ID_APPSTORE.Length; j++)
					if (BankGeneralLogicData.PRODUCT_ID_APPSTORE[j] == productList[i].productIdentifier) {
						// The price and currency tables are offset by one from the ID table: a
						// match at ID index 0 writes price and currency index 1. Products whose
						// identifier is not in the ID table are skipped.
						BankGeneralLogicData.PRODUCT_PRICE_APPSTORE[j + 1] = UnityScript.Lang.UnityBuiltins.parseFloat(productList[i].price);
						BankGeneralLogicData.PRODUCT_CURRENCY_APPSTORE[j + 1] = productList[i].formattedPrice;
						break;
					}
			}

			if (GameObject.Find ("IAPStatusText")) GameObject.Destroy(GameObject.Find ("IAPStatusText"));
			if (GameObject.Find ("LoadingWheel")) GameObject.Destroy(GameObject.Find ("LoadingWheel"));
			
			// see if we should instantiate a bank scroller
			if (GameObject.Find ("BankScroller") == null) {
				GameObject.Instantiate(Resources.Load ("Menus/Store/Scrollers/BankScroller")).name = "BankScroller";
				((MonoBankScroller)GameObject.Find ("BankScroller").GetComponent (typeof (MonoBankScroller))).Init (true);
			}
			
			// Check fake pay
			if (StoreKitGeneralLogic.GetReceipt() != null) {
				// A stored receipt marks a purchase as in progress, which blocks tab switching in
				// NoticeManagerActive. The verify callback is registered before CheckFakePay
				// starts.
				BankBuyButton.SetIAPPurchasing();
				
				StoreKitGeneralLogic.IAP_PURCHASE_VERIFY_CALLBACK = new Callable(IAPCheckFakeCallBack);
				
				if (!GameObject.Find ("LoadingWheel")) (GameObject.Instantiate (Resources.Load (CommonMenuUIData.LOADING_WHEEL_RESOURCE_PATH) as GameObject)).name = "LoadingWheel";
				StoreKitGeneralLogic.CheckFakePay();
			}
		}
			
		// Cleared on both the error path and the success path, so a repeated callback is ignored.
		_fetchingIAPData = false;
	}
	
	// Callback method when finish checking fake pay
	public virtual void IAPCheckFakeCallBack(bool success, bool showAlert) {
		// Ends the receipt check by removing the wheel, unregistering itself and clearing the
		// purchasing mark, which lets tabs switch again.
		if (GameObject.Find ("LoadingWheel")) GameObject.Destroy(GameObject.Find ("LoadingWheel"));
		
		StoreKitGeneralLogic.IAP_PURCHASE_VERIFY_CALLBACK = null;
		BankBuyButton.UnSetIAPPurchasing();
	}
}
