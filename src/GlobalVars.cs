/*
 * Holds the game's mutable static settings: build, market and version ids, feature and debug
 * flags, camera and projection constants, logical screen sizes per mode, and input and CSV tokens.
 * Helpers read these settings. GetScreenMode classifies the real screen by aspect ratio, and
 * GetScreenWidth, GetScreenHeight and BasicCamera build on that mode. The version helpers pack
 * MAJOR_VERSION, MINOR_VERSION and BUILD_VERSION into one short. InitUV probes a prefab's mesh
 * once and, when needed, rewrites UV tables held by other classes in place.
 */
using System;
using System.Net.NetworkInformation;
using UnityEngine;

[System.Serializable]
public class GlobalVars
{
	/// <summary>
	/// Stays at its default of 0, as does every field here without an initialiser.
	/// </summary>
	[System.NonSerialized]
	public static int MARKET_DEV;
	
	[System.NonSerialized]
	public static int BUILD_FREE = 1;
	
	[System.NonSerialized]
	public static int BUILD_91 = 2;
	
	[System.NonSerialized]
	public static int BUILD_APPSTORE = 3;
	
	/// <summary>
	/// BUILD_BRANCH and BUILD_VERSION copy other constants, which are declared above them so they
	/// are initialised first.
	/// </summary>
	[System.NonSerialized]
	public static int BUILD_BRANCH = BUILD_APPSTORE;
	
	[System.NonSerialized]
	public static int MARKET_PUBLISHER = 1;
	
	[System.NonSerialized]
	public static int MARKET_91 = 2;
	
	[System.NonSerialized]
	public static int MARKET_APPSTORE_CN = 3;
	
	[System.NonSerialized]
	public static int MARKET_ANDROID_KR = 4;
	
	[System.NonSerialized]
	public static int MARKET_APPSTORE_US = 5;
	
	[System.NonSerialized]
	public static int MARKET_APPSTORE_1_6_7 = 7;
	
	[System.NonSerialized]
	public static int MAJOR_VERSION = 1;
	
	[System.NonSerialized]
	public static int MINOR_VERSION = 6;
	
	/// <summary>
	/// Fills the low 8 bits of GetGameVersionShort, so it must stay below 256.
	/// </summary>
	[System.NonSerialized]
	public static int BUILD_VERSION = MARKET_APPSTORE_1_6_7;
	
	[System.NonSerialized]
	public static int PLAYER_PREFS_VERSION = 2;
	
	[System.NonSerialized]
	public static int LANGUAGE_CN = 1;
	
	[System.NonSerialized]
	public static int LANGUAGE_EN;
	
	[System.NonSerialized]
	public static int LANGUAGE_JP = 2;
	
	[System.NonSerialized]
	public static int GAME_LANGUAGE = LANGUAGE_CN;
	
	[System.NonSerialized]
	public static bool USE_TUTORIAL = true;
	
	[System.NonSerialized]
	public static bool USE_DATA_COLLECTION = true;
	
	[System.NonSerialized]
	public static bool NOTIFICATION_RELEASE = true;
	
	[System.NonSerialized]
	public static bool USE_ADWALL = true;
	
	[System.NonSerialized]
	public static int DOMOB_ID = 1;
	
	[System.NonSerialized]
	public static int DIANRU_ID = 3;
	
	[System.NonSerialized]
	public static int IMMOB_ID = 2;
	
	[System.NonSerialized]
	public static string IMMOB_ADWALL_ID = "IMMOB_ADWALL_ID_PLACEHOLDER";
	
	[System.NonSerialized]
	public static bool CLEAR_HISTORY;
	
	[System.NonSerialized]
	public static bool FAKE_DATA;
	
	/// <summary>
	/// GetTimeDateInSecs uses this in place of the current UTC time when FAKE_DATA is true.
	/// </summary>
	[System.NonSerialized]
	public static DateTime FAKE_TIME;
	
	[System.NonSerialized]
	public static bool USE_ONLINE_MODE;
	
	[System.NonSerialized]
	public static bool USE_UNITY_UDID = true;
	
	[System.NonSerialized]
	public static bool UNITY_EDIROR_DATA_SYNC_ON = true;
	
	[System.NonSerialized]
	public static bool DEBUG_LEAKS;
	
	[System.NonSerialized]
	public static bool DEBUG_91;
	
	[System.NonSerialized]
	public static bool DEBUG_BUILD;
	
	[System.NonSerialized]
	public static bool SHOW_DAMAGE_TEXT;
	
	[System.NonSerialized]
	public static bool HIDE_IN_LEVEL_UI;
	
	// Camera
	[System.NonSerialized]
	public static int CAMERA_NEAR_Z_3_2 = -1300;
	
	/// <summary>
	/// Camera start z per screen mode, picked in BasicCamera's constructor.
	/// </summary>
	[System.NonSerialized]
	public static int CAMERA_NEAR_Z_4_3 = -1400;
	
	[System.NonSerialized]
	public static int CAMERA_NEAR_Z_16_9 = -1300;
	
	[System.NonSerialized]
	public static int CAMERA_FAR_Z = 5000;
	
	[System.NonSerialized]
	public static int CAMERA_INVISIBLE_Z = -10000;
	
	[System.NonSerialized]
	public static float CAMERA_FOLLOW_Y_RATIO = 0.9f;
	
	[System.NonSerialized]
	public static int CAMERA_FOCUS_POINT_OFFSET_ON_Y = 100;
	
	/// <summary>
	/// At its default of 0, the player's z has no effect on the camera's target z.
	/// </summary>
	[System.NonSerialized]
	public static float CAMERA_FOLLOW_Z_RATIO;
	
	[System.NonSerialized]
	public static float CAMERA_X_ORIGINAL_ROTATION;
	
	[System.NonSerialized]
	public static float CAMERA_FIELD_OF_VIEW = 20f;
	
	[System.NonSerialized]
	public static float CAMERA_PERSPECTIVE_MATRIX_00_3_2 = 3.78085f;
	
	[System.NonSerialized]
	public static float CAMERA_PERSPECTIVE_MATRIX_00_4_3 = 4.25346f;
	
	[System.NonSerialized]
	public static float CAMERA_PERSPECTIVE_MATRIX_00_16_9 = 3.1901f;
	
	[System.NonSerialized]
	public static float CAMERA_PERSPECTIVE_MATRIX_11 = 5.67128f;
	
	[System.NonSerialized]
	public static float CAMERA_PERSPECTIVE_MATRIX_22 = (-1f);
	
	[System.NonSerialized]
	public static float CAMERA_PERSPECTIVE_MATRIX_23 = (-0.02f);
	
	[System.NonSerialized]
	public static float CAMERA_PERSPECTIVE_MATRIX_32 = (-1f);
	
	[System.NonSerialized]
	public static float CAMERA_PERSPECTIVE_MATRIX_33;
	
	[System.NonSerialized]
	public static bool KEYBOARD_FUNCTION_BUTTON_CONTROL;
	
	/// <summary>
	/// The values 0, 1 and 2 match Unity's mouse button indices for left, right and middle.
	/// </summary>
	[System.NonSerialized]
	public static int MOUSE_LEFT_BUTTON;
	
	[System.NonSerialized]
	public static int MOUSE_RIGHT_BUTTON = 1;
	
	[System.NonSerialized]
	public static int MOUSE_MIDDLE_BUTTON = 2;
	
	[System.NonSerialized]
	public static int IPHONE_SCREEN_MODE = 1;
	
	/// <summary>
	/// Private logical sizes, reached only through GetScreenWidth and GetScreenHeight, which choose
	/// by screen mode.
	/// </summary>
	[System.NonSerialized]
	private static int IPHONE_SCREEN_WIDTH = 960;
	
	[System.NonSerialized]
	private static int IPHONE_SCREEN_HEIGHT = 640;
	
	[System.NonSerialized]
	public static int IPAD_SCREEN_MODE = 2;
	
	[System.NonSerialized]
	private static int IPAD_SCREEN_WIDTH = 1024;
	
	[System.NonSerialized]
	private static int IPAD_SCREEN_HEIGHT = 768;
	
	[System.NonSerialized]
	public static int IPHONE_5_SCREEN_MODE = 3;
	
	[System.NonSerialized]
	private static int IPHONE_5_SCREEN_WIDTH = 1136;
	
	[System.NonSerialized]
	private static int IPHONE_5_SCREEN_HEIGHT = 640;
	
	[System.NonSerialized]
	public static int FRAME_RATE = 60;
	
	[System.NonSerialized]
	public static int BUTTON_INACTIVE = 10;
	
	[System.NonSerialized]
	public static int BUTTON_UP = 1;
	
	[System.NonSerialized]
	public static int BUTTON_DOWN = 2;
	
	[System.NonSerialized]
	public static int BUTTON_LEAVE = 3;
	
	[System.NonSerialized]
	public static string CSV_LINE_TOKEN = "\n";
	
	[System.NonSerialized]
	public static string CSV_MAC_LINE_TOKEN = "\r";
	
	[System.NonSerialized]
	public static string CSV_WORD_TOKEN = ",";
	
	[System.NonSerialized]
	public static string CSV_WORD_TAB_TOKEN = "\t";
	
	/// <summary>
	/// 0 means not yet detected. InitUV sets UV_MOD_1 or UV_MOD_2 and returns early once the value
	/// is non-zero.
	/// </summary>
	[System.NonSerialized]
	public static int UV_MOD;
	
	[System.NonSerialized]
	public static int UV_MOD_1 = 1;
	
	[System.NonSerialized]
	public static int UV_MOD_2 = 2;
	
	[System.NonSerialized]
	public static int SOFT_COIN;
	
	[System.NonSerialized]
	public static int HARD_COIN = 1;
	
	[System.NonSerialized]
	public static string SINAAPPKEY = "SINA_APP_KEY_PLACEHOLDER";
	
	[System.NonSerialized]
	public static string SINAAPPSECRET = "SINA_APP_SECRET_PLACEHOLDER";

	[System.NonSerialized]
	public static string SINACALLBACKURL = "http://callback.example";

	/// <summary>
	/// Minimum digit count produced by NormalizeNumberName.
	/// </summary>
	[System.NonSerialized]
	public static int NORMALIZED_NUMBER_NAME_LENGTH = 3;

	[System.NonSerialized]
	public static float PI = Mathf.PI;

	// Degrees to radians (PI / 180), for angles kept in degrees.
	[System.NonSerialized]
	public static float DEGREE_TO_RANDIAN = Mathf.PI / 180;

	[System.NonSerialized]
	public static float INVERSE_OF_RADIUS = Mathf.PI / 180;

	/// <summary>
	/// Classifies the real screen by aspect ratio, testing 4:3 first, then 1.775:1, then 3:2, each
	/// within less than 4 pixels. Every other ratio falls back to IPHONE_SCREEN_MODE. Example:
	/// 1024x768 gives 768 * 4 - 1024 * 3 = 0, so IPAD_SCREEN_MODE; 1136x640 gives 640 * 1.775 =
	/// 1136, so IPHONE_5_SCREEN_MODE.
	/// </summary>
	public static int GetScreenMode() {
		int result;
		if (Mathf.Abs(Screen.height * 4 - Screen.width * 3) < 4)
		{
			result = GlobalVars.IPAD_SCREEN_MODE;
		}
		else
		{
			if (Mathf.Abs(Screen.height * 1.775f - Screen.width) < 4)
			{
				result = GlobalVars.IPHONE_5_SCREEN_MODE;
			}
			else
			{
				if (Mathf.Abs(Screen.height * 1.5f - Screen.width) < 4)
				{
					result = GlobalVars.IPHONE_SCREEN_MODE;
				}
				else
				{
					if (Mathf.Abs(Screen.height * 5 - Screen.width * 3) < 4)
					{
						result = GlobalVars.IPHONE_SCREEN_MODE;
					}
					else
					{
						result = GlobalVars.IPHONE_SCREEN_MODE;
					}
				}
			}
		}
		return result;
	}
	
	public static int GetScreenWidth() {
		// Returns the fixed logical width for the mode, not the real pixel width. A 2048x1536
		// screen is 4:3 and yields 1024.
		return (GetScreenMode() != GlobalVars.IPAD_SCREEN_MODE) ? (GetScreenMode() != GlobalVars.IPHONE_5_SCREEN_MODE) ? GlobalVars.IPHONE_SCREEN_WIDTH : GlobalVars.IPHONE_5_SCREEN_WIDTH : GlobalVars.IPAD_SCREEN_WIDTH;
	}

	public static int GetScreenHeight() {
		return (GetScreenMode() != GlobalVars.IPAD_SCREEN_MODE) ? (GetScreenMode() != GlobalVars.IPHONE_5_SCREEN_MODE) ? GlobalVars.IPHONE_SCREEN_HEIGHT : GlobalVars.IPHONE_5_SCREEN_HEIGHT : GlobalVars.IPAD_SCREEN_HEIGHT;
	}

	public static string NormalizeNumberName(int num) {
		// Left-pads with zeros up to NORMALIZED_NUMBER_NAME_LENGTH. For example, 7 becomes "007",
		// while 1234 is returned unchanged.
		string numName = string.Empty + num;
		while (numName.Length < GlobalVars.NORMALIZED_NUMBER_NAME_LENGTH)
		{
			numName = "0" + numName;
		}
		return numName;
	}

	public static string GetUUID() {
		// With USE_UNITY_UDID off, the id is GetMacAddress's result passed through
		// EncryptedPlayerPrefs.Md5.
		if (GlobalVars.USE_UNITY_UDID) return SystemInfo.deviceUniqueIdentifier;
		else return EncryptedPlayerPrefs.Md5(GetMacAddress());
	}
	
	public static string GetMacAddress() {
		NetworkInterface[] netCardArr = NetworkInterface.GetAllNetworkInterfaces();
		for (int i = 0 ; i < netCardArr.Length ; i ++)
		{
			PhysicalAddress pa = netCardArr[i].GetPhysicalAddress();
			// Only the interface named en0 counts. If no interface has that name, a fixed fallback
			// text is returned, and GetUUID hashes it like a real address.
			if (netCardArr[i].Name != "en0")
			{
				continue;
			}
			return pa.ToString();
		}
		
		return "mac-is-not-available!";
	}

	public static int GetTimeDateInSecs() {
		DateTime date = new DateTime();
		if (GlobalVars.FAKE_DATA) date = GlobalVars.FAKE_TIME;
		else date = DateTime.UtcNow;
		// Counts seconds from the Unix epoch; the int cast drops any fraction.
		DateTime depoch = new DateTime(1970, 1, 1, 0, 0, 0);
		return (int)(date - depoch).TotalSeconds;
	}

	public static int GetDeviceType() {
		// iPhone.generation is Unity's iOS device-generation enum; this returns its numeric value.
		return (int)iPhone.generation;
	}

	public static short GetGameVersionShort() {
		// Major goes into bits 13 and up, minor into bits 8 to 12, and build into bits 0 to 7. For
		// example, 1 << 13 | 6 << 8 | 7 = 8192 + 1536 + 7 = 9735. Minor must stay below 32.
		return (short)(MAJOR_VERSION << 13 | MINOR_VERSION << 8 | BUILD_VERSION);
	}
	
	public static string GetGameVersionString() {
		// With the current values this yields "V_1.6.7_9735".
		return "V_" + MAJOR_VERSION + "." + MINOR_VERSION + "." + BUILD_VERSION + "_" + GetGameVersionShort();
	}

	public static void InitUV() {
		// A non-zero UV_MOD means detection already ran. Returning here keeps the tables below
		// from being rotated a second time.
		if (GlobalVars.UV_MOD != 0) return;
		// The prefab is instantiated only to read its inner mesh's UVs. It must have a child named
		// RemotePlayerHPBarInner with a MeshFilter.
		GameObject uvDetect = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Player/RemotePlayerHPBar", typeof(GameObject)))) as GameObject;
		Vector2[] uv1 = ((MeshFilter)uvDetect.transform.Find("RemotePlayerHPBarInner").GetComponent(typeof(MeshFilter))).mesh.uv;
		
		// A third UV with x above 0.3 selects UV_MOD_2. Anything else selects UV_MOD_1, which
		// leaves every table as it is.
		if (uv1[2].x > 0.3f)
			GlobalVars.UV_MOD = GlobalVars.UV_MOD_2;
		else
			GlobalVars.UV_MOD = GlobalVars.UV_MOD_1;
		
		// Unity's Object.Destroy removes the probe at the end of the frame, after the UVs have
		// been read.
		UnityEngine.Object.Destroy(uvDetect);
		if (GlobalVars.UV_MOD == GlobalVars.UV_MOD_1) return;
		
		// Each call rotates another class's static UV table in place, so every later reader of
		// these tables sees the adjusted order.
		UpdateUVFromtMod1to2(InLevelUIData.BUTTON_WEAPON_TEXTURE_UV);
		UpdateUVFromtMod1to2(NPC_01_Data.NPC_NORMAL_FACE_UV_LIST);
		UpdateUVFromtMod1to2(NPC_01_Data.NPC_FLAP_FACE_UV_LIST);
		UpdateUVFromtMod1to2(NPC_01_Data.NPC_HIT_FACE_UV_LIST);
		UpdateUVFromtMod1to2(NPC_01_Data.NPC_DIE_FACE_UV_LIST);
		UpdateUVFromtMod1to2(NPC_10_Data.NPC_NORMAL_FACE_UV_LIST);
		UpdateUVFromtMod1to2(NPC_10_Data.NPC_FLAP_FACE_UV_LIST);
		UpdateUVFromtMod1to2(NPC_10_Data.NPC_HIT_FACE_UV_LIST);
		UpdateUVFromtMod1to2(NPC_10_Data.NPC_DIE_FACE_UV_LIST);
		UpdateUVFromtMod1to2(NPC_20_Data.NPC_NORMAL_FACE_UV_LIST);
		UpdateUVFromtMod1to2(NPC_20_Data.NPC_FLAP_FACE_UV_LIST);
		UpdateUVFromtMod1to2(NPC_20_Data.NPC_HIT_FACE_UV_LIST);
		UpdateUVFromtMod1to2(NPC_20_Data.NPC_DIE_FACE_UV_LIST);
		UpdateUVFromtMod1to2(NPC_30_Data.NPC_NORMAL_FACE_UV_LIST);
		UpdateUVFromtMod1to2(NPC_30_Data.NPC_FLAP_FACE_UV_LIST);
		UpdateUVFromtMod1to2(NPC_30_Data.NPC_HIT_FACE_UV_LIST);
		UpdateUVFromtMod1to2(NPC_30_Data.NPC_DIE_FACE_UV_LIST);
		UpdateUVFromtMod1to2(NPC_40_Data.NPC_NORMAL_FACE_UV_LIST);
		UpdateUVFromtMod1to2(NPC_40_Data.NPC_FLAP_FACE_UV_LIST);
		UpdateUVFromtMod1to2(NPC_40_Data.NPC_HIT_FACE_UV_LIST);
		UpdateUVFromtMod1to2(NPC_40_Data.NPC_DIE_FACE_UV_LIST);
		UpdateUVFromtMod1to2(NPC_50_Data.NPC_NORMAL_FACE_UV_LIST);
		UpdateUVFromtMod1to2(NPC_50_Data.NPC_FLAP_FACE_UV_LIST);
		UpdateUVFromtMod1to2(NPC_50_Data.NPC_HIT_FACE_UV_LIST);
		UpdateUVFromtMod1to2(NPC_50_Data.NPC_DIE_FACE_UV_LIST);
		UpdateUVFromtMod1to2(NPC_60_Data.NPC_NORMAL_FACE_UV_LIST);
		UpdateUVFromtMod1to2(NPC_60_Data.NPC_FLAP_FACE_UV_LIST);
		UpdateUVFromtMod1to2(NPC_60_Data.NPC_HIT_FACE_UV_LIST);
		UpdateUVFromtMod1to2(NPC_60_Data.NPC_DIE_FACE_UV_LIST);
		UpdateUVFromtMod1to2(NPC_70_Data.NPC_NORMAL_FACE_UV_LIST);
		UpdateUVFromtMod1to2(NPC_70_Data.NPC_FLAP_FACE_UV_LIST);
		UpdateUVFromtMod1to2(NPC_70_Data.NPC_HIT_FACE_UV_LIST);
		UpdateUVFromtMod1to2(NPC_70_Data.NPC_DIE_FACE_UV_LIST);
	}

	private static void UpdateUVFromtMod1to2(Vector2[] uvList) {
		// Works on groups of four UVs and leaves any trailing group of fewer than four as is.
		// Within a group, element 0 stays and the other three rotate, so [a, b, c, d] becomes [a,
		// d, b, c].
		int uvArrayLen = uvList.Length / 4;
		Vector2 lastUV = default(Vector2);
		for (int i = 0; i < uvArrayLen; i++)
		{
			lastUV = uvList[i * 4 + 3];
			uvList[i * 4 + 3] = uvList[i * 4 + 2];
			uvList[i * 4 + 2] = uvList[i * 4 + 1];
			uvList[i * 4 + 1] = lastUV;
		}
	}
}
