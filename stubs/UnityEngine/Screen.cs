// Stand-in for UnityEngine.Screen: the screen size the host sets (EngineHost.SetScreenSize);
// 960x640 by default, the plain iPhone landscape layout the game picks in GlobalVars.GetScreenMode.
namespace UnityEngine
{
	public sealed class Screen
	{
		internal const int DEFAULT_WIDTH = 960;
		internal const int DEFAULT_HEIGHT = 640;

		internal static int s_width = DEFAULT_WIDTH;
		internal static int s_height = DEFAULT_HEIGHT;

		public static int width { get { return s_width; } }
		public static int height { get { return s_height; } }
	}
}
