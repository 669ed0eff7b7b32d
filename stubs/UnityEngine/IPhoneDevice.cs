// Stand-in for the device facts of Unity's iOS player: iPhone.generation (iPhoneGeneration),
// iPhoneSettings.systemVersion and SystemInfo.deviceUniqueIdentifier. They are fixed plain values; the
// device id can be set by the environment variable DEVICE_UNIQUE_ID (a second player on this machine).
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
		public const string ID_VARIABLE = "DEVICE_UNIQUE_ID";

		public static string deviceUniqueIdentifier
		{
			get
			{
				string id = System.Environment.GetEnvironmentVariable(ID_VARIABLE);
				return string.IsNullOrEmpty(id) ? "0000000000000000000000000000000000000001" : id;
			}
		}
	}
}
