// Stand-in for the Domob offer-wall plug-in. No ad network is reached: the player's earned points are
// kept in DomobManager.Points (a test sets them); SpendScoreDomob subtracts them. Answers go by
// UnitySendMessage to the object "DomobPlugin" (the game's MonoDomobPlugin) on the next frame. A shown
// wall stays open until a test calls DomobManager.TestDismiss().
public static class DomobManager
{
	public const string CallbackObject = "DomobPlugin";

	public static int Points;
	public static bool Initialized;
	public static bool WallShowing;
	public static int ShowCount;

	public static void InitAdWallDomob()
	{
		Initialized = true;
	}

	public static void ShowAdWallDomob()
	{
		WallShowing = true;
		ShowCount++;
		NativeCallbacks.UnitySendMessage(CallbackObject, "FinishedLoading", string.Empty);
	}

	public static void GetRemainPointDomob()
	{
		NativeCallbacks.UnitySendMessage(CallbackObject, "DidReceiveGetScoreResult", Points.ToString());
	}

	public static void SpendScoreDomob(int score)
	{
		bool ok = score > 0 && score <= Points;
		if (ok)
			Points -= score;
		NativeCallbacks.UnitySendMessage(CallbackObject, "DidReceiveSpendScoreResult", ok ? "1" : "0");
	}

	/// <summary>Test hook: the player closes the wall.</summary>
	public static void TestDismiss()
	{
		WallShowing = false;
		NativeCallbacks.UnitySendMessage(CallbackObject, "DomobOnDismissScreen", string.Empty);
	}

	public static void TestReset()
	{
		Points = 0;
		Initialized = false;
		WallShowing = false;
		ShowCount = 0;
	}
}
