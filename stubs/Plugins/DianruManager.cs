// Stand-in for the Dianru offer-wall plug-in. No ad network is reached: the player's earned points are
// kept in DianruManager.Points (a test sets them); SpendScore subtracts them. Answers go by
// UnitySendMessage to the object "DianruPlugin" (the game's MonoDianruPlugin) on the next frame. A
// shown wall stays open until a test calls DianruManager.TestDismiss().
public static class DianruManager
{
	public const string CallbackObject = "DianruPlugin";

	public static int Points;
	public static bool Initialized;
	public static bool WallShowing;
	public static int ShowCount;

	public static void InitAdWall()
	{
		Initialized = true;
	}

	public static void ShowAdWall()
	{
		WallShowing = true;
		ShowCount++;
	}

	public static void GetRemainPoint()
	{
		NativeCallbacks.UnitySendMessage(CallbackObject, "DidReceiveGetScoreResult", Points.ToString());
	}

	public static void SpendScore(int score)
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
		NativeCallbacks.UnitySendMessage(CallbackObject, "DianruOnDismissScreen", string.Empty);
	}

	public static void TestReset()
	{
		Points = 0;
		Initialized = false;
		WallShowing = false;
		ShowCount = 0;
	}
}
