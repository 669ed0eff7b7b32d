// Stand-in for the Immob (Lmmob) offer-wall plug-in. No ad network is reached: a requested wall view
// is ready at once (unless a test sets ImmobManager.AdAvailable false: the request then fails), the
// player's earned points are kept in ImmobManager.Points (a test sets them) and ImmobScoreSubstract
// subtracts them. Answers go by UnitySendMessage to the object named in InitializeImmob (the game's
// MonoImmobPlugin) on the next frame. A displayed wall stays open until ImmobManager.TestDismiss().
using System.Collections.Generic;

public static class ImmobManager
{
	public static int Points;
	public static bool AdAvailable = true;
	public static string AdWallId;
	public static string CallbackObject = "ImmobPlugin";
	/// <summary>Ad units whose view is loaded, and those displayed.</summary>
	public static readonly HashSet<string> ReadyViews = new HashSet<string>();
	public static readonly HashSet<string> DisplayedViews = new HashSet<string>();

	public static void InitializeImmob(string adWallId, string callbackObjectName, string userId, string adUnitId)
	{
		AdWallId = adWallId;
		if (!string.IsNullOrEmpty(callbackObjectName))
			CallbackObject = callbackObjectName;
	}

	public static void RequestImmobView(string adUnitId)
	{
		if (AdAvailable)
		{
			ReadyViews.Add(adUnitId);
			NativeCallbacks.UnitySendMessage(CallbackObject, "ImmobViewDidReceiveAd", adUnitId);
		}
		else
		{
			NativeCallbacks.UnitySendMessage(CallbackObject, "ImmobViewDidFailReceiveError", adUnitId);
		}
	}

	public static int ImmobGetIsAdReady(string adUnitId)
	{
		return ReadyViews.Contains(adUnitId) ? 1 : 0;
	}

	public static void ImmobAddAdViewOntoParentView(string adUnitId, int x, int y)
	{
	}

	public static void DisplayImmobView(string adUnitId)
	{
		if (ReadyViews.Contains(adUnitId))
		{
			DisplayedViews.Add(adUnitId);
			NativeCallbacks.UnitySendMessage(CallbackObject, "ImmobOnPresentScreen", string.Empty);
		}
	}

	public static void DestroyImmobView(string adUnitId)
	{
		ReadyViews.Remove(adUnitId);
		DisplayedViews.Remove(adUnitId);
	}

	public static void ImmobScoreQuery(string adWallId, string userId, string adUnitId)
	{
		NativeCallbacks.UnitySendMessage(CallbackObject, "ImmobViewQueryScore", Points + "," + adUnitId);
	}

	public static void ImmobScoreSubstract(int score, string adWallId, string userId, string adUnitId)
	{
		bool ok = score > 0 && score <= Points;
		if (ok)
			Points -= score;
		NativeCallbacks.UnitySendMessage(CallbackObject, "ImmobViewReduceScore", (ok ? "1" : "0") + "," + adUnitId);
	}

	/// <summary>Test hook: the player closes the displayed wall.</summary>
	public static void TestDismiss()
	{
		DisplayedViews.Clear();
		NativeCallbacks.UnitySendMessage(CallbackObject, "ImmobOnDismissScreen", string.Empty);
	}

	public static void TestReset()
	{
		Points = 0;
		AdAvailable = true;
		AdWallId = null;
		CallbackObject = "ImmobPlugin";
		ReadyViews.Clear();
		DisplayedViews.Clear();
	}
}
