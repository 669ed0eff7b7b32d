/*
 * Handles string notifications from a platform SDK and turns them into game actions: update-check
 * completion, login, purchase results, leaving the platform, an invalid session and pay-result
 * queries. Each payload is a list of key=value entries joined by '&'. The handlers split it on the
 * first characters of THE_91_WORD_TOKEN and THE_91_KEY_VALUE_TOKEN. Shared state lives in static
 * fields: the LOGINING flag and two one-shot callbacks, which this class only calls and clears. A
 * purchase result either hands the order serial to AFTER_IAP_CALLBACK, credits a bank item through
 * BankGeneralLogic, or drops the serial through The91IAPGeneralLogic.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class MonoThe91Plugin : MonoBehaviour
{
	// other response code definition 
	[NonSerialized]
	static public int ND_APP_UPDATE_FORCE_UPDATE_CANCEL_BY_USER		= 2;
	/// <summary>
	/// These are update-check outcomes numbered 2, 3, 4 and 7, plus one left at 0 below.
	/// appVersionUpdateDidFinish enters the game without comparing against any of them.
	/// </summary>
	[NonSerialized]
	static public int ND_APP_UPDATE_NORMAL_UPDATE_CANCEL_BY_USER	= 3;
	[NonSerialized]
	static public int ND_APP_UPDATE_NEW_VERSION_DOWNLOAD_FAIL		= 4;
	/// <summary>
	/// This field has no initializer, so it holds the int default of 0, the same value as
	/// ND_COM_PLATFORM_NO_ERROR.
	/// </summary>
	[NonSerialized]
	static public int ND_APP_UPDATE_NO_NEW_VERSION;
	[NonSerialized]
	static public int ND_APP_UPDATE_CHECK_NEW_VERSION_FAIL			= 7;

	/// <summary>
	/// Zero is the platform's success code, and every failure code that follows is negative; this
	/// first block runs from -1 to -15.
	/// </summary>
	[NonSerialized]
	static public int ND_COM_PLATFORM_NO_ERROR						= 0;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_UNKNOWN					= -1;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_NETWORK_FAIL			= -2;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_PACKAGE_INVALID			= -3;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_SESSIONID_INVALID		= -4;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_PARAM					= -5;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_CLIENT_APP_ID_INVALID	= -6;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_NETWORK_ERROR			= -7;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_APP_KEY_INVALID			= -8;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_NO_SIM					= -9;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_SERVER_RETURN_ERROR		= -10;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_NOT_LOGINED				= -11;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_USER_CANCEL				= -12;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_BUSINESS_SYSTEM_UNCHECKED	= -13;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_SDK_VERSION_INVALID		= -14;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_NOT_PERMITTED			= -15;

	/// <summary>
	/// Further failure codes come in bands: the -100s through the -800s, then -1001 to -28002. No
	/// handler in this class compares a value against any of them.
	/// </summary>
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_ACCOUNT_INVALID			= -100;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_PASSWORD_INVALID		= -101;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_LOGIN_FAIL				= -102;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_ACCOUNT_NOT_EXIST		= -103;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_ACCOUNT_PASSWORD_ERROR	= -104;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_TOO_MUCH_ACCOUNT_REGISTED	= -105;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_REGIST_FAIL				= -106;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_ACCOUNT_HAS_EXIST		= -107;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_VERIFY_ACCOUNT_FAIL		= -108;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_PARAM_INVALID			= -109;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_IGNORE_CONTACT_LIST		= -110;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_DEVICE_NEVER_LOGINED	= -111;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_DEVICE_CANNOT_AUTO_LOGIN	= -112;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_ACCOUNT_PRESERVED		= -113;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_AUTO_LOGIN_SIGN_INVALID = -114;

	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_NICKNAME_INVALID		= -201;

	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_NEW_PASSWORD_INVALID	= -301;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_OLD_PASSWORD_INVALID	= -302;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_OLD_PASSWORD_ERROR		= -303;
	
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_HAS_SET_PHONE_NUM		= -401;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_PHONE_NUM_BE_REGISTERED	= -402;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_PHONE_NUM_REPEAT_CHECK	= -403;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_PHONE_CHECK_CODE_INVALID= -404;

	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_TRUE_NAME_INVALID		= -501;

	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_EMOTION_LENGTH_TOO_LONG	= -601;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_CONTENT_INVALID			= -602;

	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_PERMISSION_NOT_ENOUGH	= -701;

	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_IMAGE_SIZE_TOO_LARGE	= -801;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_IMAGE_DATA_INVALID		= -802;

	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_PHOTO_NOT_CHANGED		= -1001;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_NO_CUSTOM_PHOTO		    = -1002;

	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_APP_NOT_EXIST			= -2001;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_ICON_NOT_CHANGED		= -2002;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_NO_CUSTOM_ICON			= -2003;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_ICON_NOT_EXIST			= -2004;

	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_PAY_PASSWORD_ERROR		= -3001;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_PAY_ACCOUNT_NOT_ACTIVED	= -3002;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_PAY_PASSWORD_NOT_SET	= -3003;

	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_PAY_PASSWORD_NOT_VERIFY	= -4001;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_BALANCE_NOT_ENOUGH		= -4002;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_ORDER_SERIAL_DUPLICATE	= -4003;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_ORDER_SERIAL_SUBMITTED	= -4004;

	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_PAGE_REQUIRED_NOT_VALID	= -5001;

	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_RECHARGE_MONEY_INVALID	= -6001;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_SMS_RECHARGE_ACCOUNT_INVALID = -6002;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_NO_PHONE_NUM			= -6003;

	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_RECHARGE_CARD_NUMBER_ERROR	= -7001;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_RECHARGE_CARD_PASSWORD_ERROR = -7002;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_RECHARGE_CARD_TYPE_NOT_SUPPORT	= -7003;

	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_USER_NOT_EXIST			= -10011;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_FRIEND_NOT_EXIST		= -10012;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_ALREADY_BE_YOUR_FRIEND	= -11002;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_NOTE_LENGTH_INVALID		= -11003;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_ARRIVE_MAX_FRIEND_NUM	= -11004;

	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_APP_ID_INVALID			= -13001;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_ACTIVITY_TYPE_INVALID	= -13002;

	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_MSG_NOT_EXIST			= -14001;

	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_CONTENT_LENGTH_INVALID	= -15001;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_NOT_ALLOWED_TO_SEND_MSG	= -15002;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_CAN_NOT_SEND_MSG_TO_SELF= -15003;

	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_CLIENT_TAG				= -16001;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_INVALID_COMMAND_TAG		= -16002;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_INVALID_CONTENT_TAG		= -16003;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_CUSTOM_TAG_ARG_NOT_ENOUGH	= -16004;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_CUSTOM_TAG_INVALID		= -16005;

	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_FEEDBACK_ID_INVALID		= -17001;

	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_TEMPLATEID_INVALID		= -18001;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_TEMPLATE_PARAMLIST_ERROR= -18002;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_PAY_FAILED				= -18003;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_PAY_CANCELED			= -18004;

	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_LEADERBOARD_NOT_EXIST	= -19001;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_LEADERBOARD_USERLIST_NOT_EXIST = -19002;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_FRIENDS_NOBODY_PLAYING	= -19003;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_ACHIEVEMENT_NOT_EXIST	= -19004;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_91_HAS_NOT_BIND_3RD		= -19030;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_3RD_SHARED_CONTENT_REPEAT = -19031;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_PAY_ORDER_NOT_EXIST		= -19032;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_NOT_MY_REQUEST_FOR_PAY	= -19033;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_NOT_MY_FRIEND_ANYMORE	= -19034;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_3RD_ACCOUNT_HAS_NO_FRIENDS = -19040;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_91_HAS_BIND_3RD		= -19041;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_3RD_HAS_BIND_OTHER_91	= -19042;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_3RD_HAS_BIND_91		= -19043;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_3RD_ACCOUNT_INFO_LOST	= -19044;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_CAN_NOT_VERIFY_3RD_ACCOUNT = -19045;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_91_ACCOUNT_EXCEPTION	= -19046;
	
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_3RD_SESSION_ID_INVALID	= -20001;

	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_VG_CATEGORY_INVALID		= -21001;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_VG_FEE_TYPE_INVALID		= -21002;

	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_3RD_INFO_INVALID		= -22001;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_CANNOT_UNBIND_LOGINED_3RD_ACCOUNT = -22002;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_VERFIER_INVALID			= -22003;

	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_REPEAT_SENDING			= -23001;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_PAY_REQUEST_TIMEOUT		= -23002;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_VG_PRODUCT_USE_SIGN_INVALID = -23003;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_VG_PRODUCT_ID_INVALID	= -23004;

	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_VG_MONEY_TYPE_FAILED	= -24001;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_VG_ORDER_FAILED			= -24002;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_VG_BACK_FROM_RECHARGE	= -24003;

	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_BD_INVALID_PHONE_NUM	= -25001;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_BD_ACCOUNT_HAS_BIND_PHONE_NUM = -25002;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_BD_PHONE_NUM_HAS_BIND_ACCOUNT	= -25003;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_BD_PHONE_NUM_DIDNOT_BIND = -25004;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_BD_WRONG_BIND_PHONE_NUM	= -25005;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_BD_WRONG_SMS_VERIFY_CODE= -25006;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_BD_SMS_VERIFY_CODE_OUT_EXPIRE = -25007;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_BD_PHONE_VERIFY_FAIL	= -25008;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_BD_UNFIT_LOTTERY_CONDITION	= -25009;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_BD_HAS_LOTTERY			= -25010;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_BD_OUT_NUM_SMS_SENDED	= -25011;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_BD_VIP_CANNOT_RESTE_ON_PHONE	= -25012;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_BD_DIFFERENT_PHONE_NUM = -25013;

	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_HAS_ASSOCIATE_91		= -26001;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_NO_NEED_BECOME_REGULAR	= -26002;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_UIN_INVALID				= -26003;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_GUEST_NOT_PERMITTED		= -26004;

	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_HIGH_FREQUENT_OPERATION	= -27001;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_PROMOTED_APP_NOT_TOUCHED = -27002;
	
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_3RD_AUTH_FAILED			= -28001;
	[NonSerialized]
	static public int ND_COM_PLATFORM_ERROR_3RD_REAUTH_FAILDED		= -28002;

	/// <summary>
	/// The login, buy, leave-platform and session-invalid handlers clear this flag; nothing in this
	/// class sets it to true.
	/// </summary>
	[NonSerialized]
	static public bool LOGINING = false;
	/// <summary>
	/// Only the first character of each token string is used as a separator. For example,
	/// result=1&amp;CooOrderSerial=A7 splits into result=1 and CooOrderSerial=A7, and each of those
	/// then splits into a key and a value.
	/// </summary>
	[NonSerialized]
	static public string THE_91_WORD_TOKEN			= "&";
	[NonSerialized]
	static public string THE_91_KEY_VALUE_TOKEN		= "=";

	/// <summary>
	/// These are one-shot Boo.Lang callbacks. The login one is called with no arguments on a
	/// successful login result, and the purchase one is called with the order serial. Each is reset
	/// to null once its notification has been handled.
	/// </summary>
	[NonSerialized]
	static public ICallable AFTER_LOGIN_CALLBACK;
	[NonSerialized]
	static public ICallable AFTER_IAP_CALLBACK;

	[NonSerialized]
	static public int APP_ID_91 = 0;
	[NonSerialized]
	static public string APP_KEY_91 = "YOUR_APP_KEY";
  
	/// <summary>
	/// The game is entered whatever the update outcome in param. This needs a GameObject named
	/// GameEntry that carries MonoGameEntry, since GameObject.Find returns null otherwise and the
	/// call on the cast result would throw.
	/// </summary>
	public virtual void appVersionUpdateDidFinish(string param)
	{
		Debug.Log(param);

		((MonoGameEntry)(GameObject.Find("GameEntry").GetComponent (typeof(MonoGameEntry)))).EnterGame();
	}

	public virtual void kNdCPLoginNotification(string param)
	{
		// For example, result=1&error=0 runs AFTER_LOGIN_CALLBACK once, while result=0 runs
		// nothing.
		string[] @params = param.Split(THE_91_WORD_TOKEN[0]);
		
		for(int i = 0; i < @params.Length; ++i)
		{
			string[] keyValue = @params[i].Split(THE_91_KEY_VALUE_TOKEN[0]);
			string key = keyValue[0];
			
			// The error entry's value is never read; continue moves straight to the next entry, so
			// the outcome rests on the result entry alone.
			if(key == "error")
			{
				continue;
			}
			else if(key == "result")
			{
				// Any result other than the exact text 1 counts as failure, and a null callback is
				// skipped rather than called.
				if(keyValue[1] == "1")
				{
					if(AFTER_LOGIN_CALLBACK != null)
						AFTER_LOGIN_CALLBACK.Call(new object[0]);
				}
			}
			else
			{
				
			}
		}
		
		// Both are reset after every login notification, success or not, so a callback fires for
		// at most one login result.
		LOGINING = false;
		AFTER_LOGIN_CALLBACK = null;
	}
  
	public virtual void kNdCPBuyResultNotification(string param)
	{
		// success needs result=1 and a callback that is present at parse time. The serial comes
		// from the CooOrderSerial entry and stays empty if that entry is missing.
		bool success = false;
		string cpOrderSerial = string.Empty;
		string[] @params = param.Split(THE_91_WORD_TOKEN[0]);
		
		// Keys other than result and CooOrderSerial are ignored, and a later CooOrderSerial entry
		// overwrites an earlier one.
		for(int i = 0; i < @params.Length; ++i)
		{
			string[] keyValue = @params[i].Split(THE_91_KEY_VALUE_TOKEN[0]);
			string key = keyValue[0];
			
			if(key == "error")
			{
				continue;
			}
			else if(key == "result")
			{
				if(keyValue[1] == "1" && AFTER_IAP_CALLBACK != null)
					success = true;
			}
			else if(key == "CooOrderSerial")
			{
				cpOrderSerial = keyValue[1];
			}
			else
			{
				
			}
		}

		// With success and a serial, the callback gets the serial: result=1&CooOrderSerial=A7
		// calls it with A7 and leaves removal of A7 to other code. A failed result with a serial,
		// such as result=0&CooOrderSerial=A7, removes A7 instead. With no serial, only the resets
		// below happen.
		if (success == true && cpOrderSerial.Length > 0)
		{
			AFTER_IAP_CALLBACK.Call(new object[]{cpOrderSerial});
		}
		else if (cpOrderSerial.Length > 0)
		{
			The91IAPGeneralLogic.RemoveCooOrderSerial(cpOrderSerial);
		}

		// The purchase callback is cleared whatever the result, so each purchase needs it set
		// again.
		LOGINING = false;
		AFTER_IAP_CALLBACK = null;
	}
	
	/// <summary>
	/// Only the progress flag is cleared here; any pending login or purchase callback stays set for
	/// a later notification.
	/// </summary>
	public virtual void kNdCPLeavePlatformNotification(string param)
	{
		LOGINING = false;
	}
	
	/// <summary>
	/// Both pending callbacks are dropped so that neither can fire after the session has ended.
	/// </summary>
	public virtual void kNdCPSessionInvalidNotification(string param)
	{
		LOGINING = false;
		AFTER_LOGIN_CALLBACK = null;
		AFTER_IAP_CALLBACK = null;
	}
	
	public virtual void searchPayResultInfoDidFinish(string param)
	{
		Debug.Log(param);

		// Unlike the buy handler, this one reads a success key rather than result, and it also
		// needs a ProductId entry; no callback is involved.
		bool success = false;
		string cpOrderSerial = string.Empty;
		string productId = string.Empty;

		string[] @params = param.Split(THE_91_WORD_TOKEN[0]);
		
		// Keys other than success, CooOrderSerial and ProductId are ignored, and a repeated key
		// keeps its last value.
		for(int i = 0; i < @params.Length; ++i)
		{
			string[] keyValue = @params[i].Split(THE_91_KEY_VALUE_TOKEN[0]);
			string key = keyValue[0];
			
			if(key == "error")
			{
				continue;
			}
			else if(key == "success")
			{
				if(keyValue[1] == "1")
					success = true;
			}
			else if(key == "CooOrderSerial")
			{
				cpOrderSerial = keyValue[1];
			}
			else if(key == "ProductId")
			{
				productId = keyValue[1];
			}
			else
			{
				
			}
		}
		
		// All three must be present: success=1, a serial and a product id. Otherwise a non-empty
		// serial is removed without crediting anything.
		if(success && cpOrderSerial.Length > 0 && productId.Length > 0)
		{
			// Bank items are numbered 1 to BANK_NUM inclusive, so PRODUCT_ID_91 is indexed from 1.
			// Only the first item whose product id matches is handled, and the break then stops
			// the loop.
			for (int item=1; item<=BankGeneralLogicData.BANK_NUM; item++)
			if (BankGeneralLogicData.PRODUCT_ID_91[item] == productId)
			{
				// Hard coin items go through TryToBuyHardCoin and convert items go through
				// TryToConvertSoftCoin. The two sounds play only when that call returns true, and
				// they need a GameObject named StoreTab with MonoStoreTab in the scene.
				if (BankGeneralLogicData.GetBankType(item) == BankGeneralLogicData.HARD_COIN_TYPE)
				{
					if(BankGeneralLogic.TryToBuyHardCoin(item))
					{
						((MonoStoreTab)(GameObject.Find("StoreTab").GetComponent (typeof(MonoStoreTab)))).GetUIAudioManager().PlaySoundByID(AudioData.UI_GENERAL_BUY_SOUND_ID);
						((MonoStoreTab)(GameObject.Find("StoreTab").GetComponent (typeof(MonoStoreTab)))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CHARGE_FINISHED_SOUND_ID);
					}
				}
				else if (BankGeneralLogicData.GetBankType(item) == BankGeneralLogicData.CONVERT_TYPE)
				{
					if(BankGeneralLogic.TryToConvertSoftCoin(item))
					{
						((MonoStoreTab)(GameObject.Find("StoreTab").GetComponent (typeof(MonoStoreTab)))).GetUIAudioManager().PlaySoundByID(AudioData.UI_GENERAL_BUY_SOUND_ID);
						((MonoStoreTab)(GameObject.Find("StoreTab").GetComponent (typeof(MonoStoreTab)))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CHARGE_FINISHED_SOUND_ID);
					}
				}

				// The serial is removed once a matching product is found, whether or not the item
				// was credited and whatever its bank type. If no item matches, the loop ends and
				// the serial is kept.
				The91IAPGeneralLogic.RemoveCooOrderSerial(cpOrderSerial);

				break;
			}

		}
		else if (cpOrderSerial.Length > 0)
		{
			// This branch is reached when success is not 1 or the product id is missing; for
			// success=0&CooOrderSerial=A7, the serial A7 is removed.
			The91IAPGeneralLogic.RemoveCooOrderSerial(cpOrderSerial);
		}
	}

}
