// Stand-in for the 91 Assistant SDK binding (a Chinese app store's login and payment platform). No
// platform is reached: the user is not logged in unless a test calls Bonjour.TestLogin(); login()
// answers "result=1" only then, else "result=0"; payUni never pays (it answers "result=0" for the
// order); searchPayResult answers unpaid; checkUpdate answers "no new version". Answers go, as the
// native SDK sends them, by UnitySendMessage to the object "The91Plugin" (the game's MonoThe91Plugin),
// on the next frame.
using System.Collections.Generic;

public static class Bonjour
{
	public const string CallbackObject = "The91Plugin";

	private static bool loginAllowed;
	private static bool loggedIn;

	/// <summary>The app id and key the game set, and whether debug mode was asked for.</summary>
	public static int AppId;
	public static string AppKey;
	public static bool DebugMode;

	/// <summary>Every payUni order: serial, product id, name, price, original price, count, description.</summary>
	public static readonly List<object[]> PayRequests = new List<object[]>();

	/// <summary>Test hook: the next login() succeeds (and isLogined() is true from then on).</summary>
	public static void TestLogin()
	{
		loginAllowed = true;
	}

	/// <summary>Test hook: logged out, no login allowed, nothing recorded.</summary>
	public static void TestReset()
	{
		loginAllowed = false;
		loggedIn = false;
		AppId = 0;
		AppKey = null;
		DebugMode = false;
		PayRequests.Clear();
	}

	public static void setAppId(int appId)
	{
		AppId = appId;
	}

	public static void setAppKey(string appKey)
	{
		AppKey = appKey;
	}

	public static void debugMode()
	{
		DebugMode = true;
	}

	public static void U3dNdSetScreenOrientation()
	{
	}

	public static void checkUpdate()
	{
		NativeCallbacks.UnitySendMessage(CallbackObject, "appVersionUpdateDidFinish", "result=0");
	}

	public static bool isLogined()
	{
		return loggedIn;
	}

	public static void login()
	{
		if (loginAllowed)
		{
			loggedIn = true;
			NativeCallbacks.UnitySendMessage(CallbackObject, "kNdCPLoginNotification", "result=1");
		}
		else
		{
			NativeCallbacks.UnitySendMessage(CallbackObject, "kNdCPLoginNotification", "error=-12&result=0");
		}
	}

	public static void enter91()
	{
		// The platform screen opens and, here, is left at once.
		NativeCallbacks.UnitySendMessage(CallbackObject, "kNdCPLeavePlatformNotification", string.Empty);
	}

	public static void payUni(string cooOrderSerial, string productId, string productName, double productPrice, double productOrignalPrice, int productCount, string payDescription)
	{
		PayRequests.Add(new object[] { cooOrderSerial, productId, productName, productPrice, productOrignalPrice, productCount, payDescription });
		string error = loggedIn ? "-18003" : "-11";
		NativeCallbacks.UnitySendMessage(CallbackObject, "kNdCPBuyResultNotification", "error=" + error + "&result=0&CooOrderSerial=" + cooOrderSerial);
	}

	public static void searchPayResult(string cooOrderSerial)
	{
		NativeCallbacks.UnitySendMessage(CallbackObject, "searchPayResultInfoDidFinish", "error=0&success=0&CooOrderSerial=" + cooOrderSerial);
	}
}
