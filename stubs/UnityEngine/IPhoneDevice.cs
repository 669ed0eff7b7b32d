// Stand-in for the device facts of Unity's iOS player: iPhone.generation (iPhoneGeneration),
// iPhoneSettings.systemVersion and SystemInfo.deviceUniqueIdentifier. They are fixed plain values.
namespace UnityEngine
{
	public enum iPhoneGeneration
	{
		Unknown = 0,
		iPhone = 1,
		iPhone3G = 2,
		iPhone3GS = 3,
		iPodTouch1Gen = 4,
		iPodTouch2Gen = 5,
		iPodTouch3Gen = 6,
		iPad1Gen = 7,
		iPhone4 = 8,
		iPodTouch4Gen = 9,
		iPad2Gen = 10,
		iPhone4S = 11,
		iPad3Gen = 12,
		iPhone5 = 13,
		iPodTouch5Gen = 14,
		iPadMini1Gen = 15,
		iPad4Gen = 16
	}

	public static class iPhone
	{
		public static iPhoneGeneration generation { get { return iPhoneGeneration.iPhone5; } }
	}

	public static class iPhoneSettings
	{
		public static string systemVersion { get { return "6.0"; } }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return "0000000000000000000000000000000000000001"; } }
	}
}
