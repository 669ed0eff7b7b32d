/*
 * Starts a purchase for one bank entry when the button fires, choosing the path by
 * GlobalVars.BUILD_BRANCH. On the 91 branch it makes sure the plugin object exists and logs in
 * first if needed, with Inovke91IAP as the after-login callback. Inovke91IAP then calls payUni
 * with a fresh order serial, and IAPCallBack_91 grants the entry and drops that serial. On the
 * APPSTORE branch a loading wheel shows and the static _IAPurchasing flag blocks repeat taps; a
 * store purchase goes through local receipt checking into IAPCallBack_IAPServer, which removes the
 * wheel and clears the callbacks and the flag. On the FREE branch a charge dialog opens and later
 * calls IAPCallBack_Free.
 */
using System;
using UnityEngine;

[ System.Serializable]
public class BankBuyButton : SimpleRectButtonBase
{

    /// <summary>
    /// Width and height (with _HEIGHT below) are handed to the base constructor as the button's
    /// size, and every bank button shares them.
    /// </summary>
    [NonSerialized]
    private static int      _WIDTH              =  233  ;
    [NonSerialized]
    private static int      _HEIGHT             =  100  ;

    /// <summary>
    /// Bank entry this button buys. The APPSTORE product table is read at _bankID - 1 and the 91
    /// tables at _bankID, so bank 1 reads index 0 and index 1 respectively.
    /// </summary>
    private int             _bankID                     ;
    /// <summary>
    /// Static, so one flag covers every BankBuyButton. It is set when an APPSTORE purchase starts
    /// and cleared on cancel, on a failed local check or after server verification; OnActiveHandler
    /// reads it to ignore taps in between.
    /// </summary>
    [NonSerialized]
    private static bool      _IAPurchasing              ;

    /// <summary>
    /// Finds the up and down children by name. Building any instance clears the shared purchasing
    /// flag.
    /// </summary>
    public BankBuyButton (Transform buttonView , int bankID) : base( buttonView.Find( "DialogButtonUp" ), buttonView.Find( "DialogButtonDown" ), _WIDTH, _HEIGHT )
    {
        _bankID = bankID;
        _IAPurchasing = false;
    }

    public override void OnActiveHandler()
    {
        if (GlobalVars.BUILD_BRANCH == GlobalVars.BUILD_91)
        {
            // Creates and renames the plugin prefab only when no object of that name exists, so
            // later Find calls by name reach a single instance.
            if (GameObject.Find("The91Plugin") == null)
            {
                ((GameObject)GameObject.Instantiate(Resources.Load("91Plugins/The91Plugin"))).name = "The91Plugin";
            }
            
            // While a login is already running the tap does nothing, so a second tap cannot start
            // a second login.
            if ( MonoThe91Plugin.LOGINING )
            {
            }
            else
            {
                // Not logged in: mark a login as running and register Inovke91IAP as the
                // after-login callback, so payment starts only from that callback.
                if (!Bonjour.isLogined())
                {
                    MonoThe91Plugin.LOGINING = true;
                    MonoThe91Plugin.AFTER_LOGIN_CALLBACK = new Callable(Inovke91IAP);
                    Bonjour.U3dNdSetScreenOrientation();
                    Bonjour.login();
                }
                else
                {
                    Inovke91IAP();
                }
            }
        }
        else if (GlobalVars.BUILD_BRANCH == GlobalVars.BUILD_APPSTORE)
        {
            // A purchase already running from any bank button ends the tap here, before a second
            // wheel or request is made.
            if (IsIAPPurchasing()) return;
            // The wheel is made only when absent; the callbacks find and destroy it by this name.
            if (!GameObject.Find("LoadingWheel"))
            {
                ((GameObject)GameObject.Instantiate(Resources.Load(CommonMenuUIData.LOADING_WHEEL_RESOURCE_PATH))).name = "LoadingWheel";
            }

            InvokeAppStoreIAP();
        }
        else if (GlobalVars.BUILD_BRANCH == GlobalVars.BUILD_FREE)
        {
            // The dialog is looked up again by the name just assigned, then given the bank id and
            // IAPCallBack_Free.
            GameObject.Instantiate(Resources.Load(CommonMenuUIData.CHARGE_IAP_POP_UP_RESOURCES_PATH)).name = "ChargeIAPDialog";
            ((MonoChargeIAPDialog)GameObject.Find("ChargeIAPDialog").GetComponent(typeof(MonoChargeIAPDialog))).Init(_bankID, new Callable(IAPCallBack_Free));
        }
    }
    
    /// <summary>
    /// Sets the shared flag before anything else. A stored receipt is sent to server verification
    /// instead of buying again; otherwise a purchase of quantity 1 starts and its result arrives at
    /// IAPCallBack_AppStore.
    /// </summary>
    public virtual void InvokeAppStoreIAP()
    {
        _IAPurchasing = true;
        if (GlobalVars.BUILD_BRANCH == GlobalVars.BUILD_APPSTORE)
        {
            if (StoreKitGeneralLogic.GetReceipt() != null)
            {
                StoreKitGeneralLogic.IAP_PURCHASE_VERIFY_CALLBACK = new Callable(IAPCallBack_IAPServer);
                StoreKitGeneralLogic.CheckFakePay();
            }
            else
            {
                MonoStoreKitEventListener.IAP_PURCHASE_CALLBACK = new Callable(IAPCallBack_AppStore);
                StoreKitBinding.purchaseProduct(BankGeneralLogicData.PRODUCT_ID_APPSTORE[_bankID - 1], 1);
            }
        }
    }

 
    /// <summary>
    /// A null transaction ends the attempt quietly. A receipt that passes the local check is stored
    /// with the bank id and sent on to server verification. Any other receipt shows an alert. The
    /// first and last cases remove the wheel, drop the callback and clear the flag here, because
    /// IAPCallBack_IAPServer is not reached from them.
    /// </summary>
    public virtual void IAPCallBack_AppStore( StoreKitTransaction transaction )
    {
        if ( GlobalVars.BUILD_BRANCH == GlobalVars.BUILD_APPSTORE )
        {
            if ( transaction == null ) 
            {
                if( GameObject.Find("LoadingWheel")) GameObject.Destroy(GameObject.Find("LoadingWheel"));
                MonoStoreKitEventListener.IAP_PURCHASE_CALLBACK = null;
                _IAPurchasing = false;
            }
            else if (StoreKitGeneralLogic.VerifyReceiptLocal( transaction.base64EncodedTransactionReceipt ))
            {
                StoreKitGeneralLogic.AddReceipt(transaction.base64EncodedTransactionReceipt, _bankID);
                StoreKitGeneralLogic.IAP_PURCHASE_VERIFY_CALLBACK = new Callable(IAPCallBack_IAPServer);
                StoreKitGeneralLogic.CheckFakePay();
            }
            else 
            {
                AlertDialogManager.ShowNotificationAlertDialog(LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.IAP_ALERT_TITLE_TEXT), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.IAP_LOCAL_VERIFY_FAILED_MESSAGE_TEXT), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.IAP_ALERT_OK_TEXT), null);
                if( GameObject.Find("LoadingWheel")) GameObject.Destroy(GameObject.Find("LoadingWheel"));
                MonoStoreKitEventListener.IAP_PURCHASE_CALLBACK = null;
                _IAPurchasing = false;
            }
        }
    }
    
    /// <summary>
    /// Only a failure with showAlert set shows an alert, and success adds nothing here. Every call
    /// removes the wheel, clears both purchase callbacks and clears the shared flag, which ends the
    /// APPSTORE flow.
    /// </summary>
    public virtual void IAPCallBack_IAPServer( bool success, bool showAlert )
    {
        if ( success )
        {
        }
        else if (showAlert) AlertDialogManager.ShowNotificationAlertDialog(LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.IAP_ALERT_TITLE_TEXT), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.IAP_SERVER_VERIFY_FAILED_MESSAGE_TEXT), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.IAP_ALERT_OK_TEXT), null);
        if( GameObject.Find("LoadingWheel")) GameObject.Destroy(GameObject.Find("LoadingWheel"));
        MonoStoreKitEventListener.IAP_PURCHASE_CALLBACK = null;
        StoreKitGeneralLogic.IAP_PURCHASE_VERIFY_CALLBACK = null;
        _IAPurchasing = false;
    }
    
    public virtual void Inovke91IAP()
    {
        if (GlobalVars.BUILD_BRANCH == GlobalVars.BUILD_91)
        {
            if (GameObject.Find("The91Plugin") == null)
            {
                ((GameObject)GameObject.Instantiate(Resources.Load("91Plugins/The91Plugin"))).name = "The91Plugin";
            }

            MonoThe91Plugin.AFTER_IAP_CALLBACK = new Callable(IAPCallBack_91);
            Bonjour.U3dNdSetScreenOrientation();
            // A new GUID in "N" format (32 hex digits, no hyphens) is the order serial. It is
            // recorded after payUni so that IAPCallBack_91 can remove it when the payment reports
            // back.
            string cooOrderSerial = Guid.NewGuid().ToString("N");
            Bonjour.payUni(cooOrderSerial, BankGeneralLogicData.PRODUCT_ID_91[_bankID], BankGeneralLogicData.PRODUCT_NAME_91[_bankID], BankGeneralLogicData.PRODUCT_PRICE_91[_bankID], BankGeneralLogicData.PRODUCT_PRICE_91[_bankID], 1, string.Empty + PlayerGeneralLogic.GetUserID());
            The91IAPGeneralLogic.AddCooOrderSerial(cooOrderSerial);
        }
    }
    

    /// <summary>
    /// Acts by bank type: HARD_COIN_TYPE tries to buy hard coin and CONVERT_TYPE tries to convert
    /// soft coin. Both sounds play only when that call returns true, and any other type does
    /// nothing.
    /// </summary>
    public virtual void IAPCallBack_Free()
    {
        if( BankGeneralLogicData.GetBankType( _bankID ) == BankGeneralLogicData.HARD_COIN_TYPE )
        {
            if( BankGeneralLogic.TryToBuyHardCoin( _bankID ) )
            {
                ((MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab))).GetUIAudioManager().PlaySoundByID( AudioData.UI_GENERAL_BUY_SOUND_ID );
                ((MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab))).GetUIAudioManager().PlaySoundByID( AudioData.UI_CHARGE_FINISHED_SOUND_ID );
            }
        }
        else if( BankGeneralLogicData.GetBankType( _bankID ) == BankGeneralLogicData.CONVERT_TYPE )
        {
            if ( BankGeneralLogic.TryToConvertSoftCoin( _bankID ) )
            {
                ((MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab))).GetUIAudioManager().PlaySoundByID( AudioData.UI_GENERAL_BUY_SOUND_ID );
                ((MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab))).GetUIAudioManager().PlaySoundByID( AudioData.UI_CHARGE_FINISHED_SOUND_ID );
            }
        }
    }
    
    /// <summary>
    /// Grants the entry the same way as IAPCallBack_Free.
    /// </summary>
    public virtual void IAPCallBack_91( string cooOrderSerial )
    {
        if( BankGeneralLogicData.GetBankType( _bankID ) == BankGeneralLogicData.HARD_COIN_TYPE )
        {
            if( BankGeneralLogic.TryToBuyHardCoin( _bankID ) )
            {
                ((MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab))).GetUIAudioManager().PlaySoundByID( AudioData.UI_GENERAL_BUY_SOUND_ID );
                ((MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab))).GetUIAudioManager().PlaySoundByID( AudioData.UI_CHARGE_FINISHED_SOUND_ID );
            }
        }
        else if( BankGeneralLogicData.GetBankType( _bankID ) == BankGeneralLogicData.CONVERT_TYPE )
        {
            if ( BankGeneralLogic.TryToConvertSoftCoin( _bankID ) )
            {
                ((MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab))).GetUIAudioManager().PlaySoundByID( AudioData.UI_GENERAL_BUY_SOUND_ID );
                ((MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab))).GetUIAudioManager().PlaySoundByID( AudioData.UI_CHARGE_FINISHED_SOUND_ID );
            }
        }
        // Runs whether or not the grant succeeded: the serial is removed and the bank tab is
        // marked for sync.
        The91IAPGeneralLogic.RemoveCooOrderSerial(cooOrderSerial);
        ((MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab))).GetBankTab().SetNeedSync();
    }

    public override void OnDownHandler()
    {
        ((MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
    }

    public static bool IsIAPPurchasing()
	{
		return _IAPurchasing;
	}
	
	/// <summary>
	/// Lets code outside this class set or clear the same flag that blocks APPSTORE taps.
	/// </summary>
	public static void SetIAPPurchasing() 
	{
		_IAPurchasing = true;
	}
    
    public static void UnSetIAPPurchasing() 
	{
		_IAPurchasing = false;
	}
}
