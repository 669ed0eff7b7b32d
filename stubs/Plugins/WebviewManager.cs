// Stand-in for the in-app web-view plug-in. No page is opened: each ShowWebview request is kept in
// WebviewManager.Shown (type, user id, game version, build branch, extra parameter).
using System.Collections.Generic;

public static class WebviewManager
{
	public sealed class Request
	{
		public int webviewType;
		public string uid;
		public string gameVersion;
		public int buildBranch;
		public string extra;

		public override string ToString()
		{
			return "webview " + webviewType + " uid=" + uid + " version=" + gameVersion + " branch=" + buildBranch + " extra=" + extra;
		}
	}

	public static readonly List<Request> Shown = new List<Request>();

	public static void ShowWebview(int webviewType, string uid, string gameVersion, int buildBranch, string extra)
	{
		Shown.Add(new Request { webviewType = webviewType, uid = uid, gameVersion = gameVersion, buildBranch = buildBranch, extra = extra });
	}
}
