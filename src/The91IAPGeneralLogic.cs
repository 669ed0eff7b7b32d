/*
 * Keeps a saved list of pending purchase order serials under one game-data key, as one string with
 * entries separated by THE_91_WORD_TOKEN. Adding and removing rewrite that string and save it each
 * time. CheckMissPay looks at the first pending serial.
 */
using System;
using System.Text;

[Serializable]
public class The91IAPGeneralLogic
{
	[NonSerialized]
	static int _keyNum = 1;
	[NonSerialized]
	static string[] _keyList = new string[] { "cooOrderSerialList" };

	public static void Init()
	{
		// Seeds an empty list only when the key is missing, so pending orders survive a repeated
		// Init.
		if (!LanraRaGameData.GetInstance().HasKey("cooOrderSerialList"))
			LanraRaGameData.GetInstance().SetString("cooOrderSerialList", string.Empty);

		Save();
	}

	public static void Save()
	{
		LanraRaGameData.GetInstance().Serialize();
	}

	public static void DeleteAll()
	{
		for (int i = 0; i < _keyNum; i++)
			LanraRaGameData.GetInstance().RemoveKey(_keyList[i]);
		Save();
	}

	public static void AddCooOrderSerial(string cooOrderSerial)
	{
		string orderList = LanraRaGameData.GetInstance().GetString("cooOrderSerialList");

		string[] orders = orderList.Split(MonoThe91Plugin.THE_91_WORD_TOKEN[0]);
		// A serial already in the list returns early, with no write or save.
		for (int i = 0; i < orders.Length; ++i)
			if (orders[i] == cooOrderSerial)
				return;

		// For example, adding "B" to "A" gives "A", the token, then "B".
		if (orderList.Length != 0)
			orderList += MonoThe91Plugin.THE_91_WORD_TOKEN;
		orderList += cooOrderSerial;

		LanraRaGameData.GetInstance().SetString("cooOrderSerialList", orderList);

		Save();
	}

	public static void RemoveCooOrderSerial(string cooOrderSerial)
	{
		string orderList = LanraRaGameData.GetInstance().GetString("cooOrderSerialList");
		string[] orders = orderList.Split(MonoThe91Plugin.THE_91_WORD_TOKEN[0]);
		orderList = string.Empty;
		for (int i = 0; i < orders.Length; ++i)
		{
			if (orders[i] == cooOrderSerial)
				continue;

			if (orderList.Length != 0)
				orderList += MonoThe91Plugin.THE_91_WORD_TOKEN;
			orderList += orders[i];
		}

		LanraRaGameData.GetInstance().SetString("cooOrderSerialList", orderList);

		Save();
	}

	public static void CheckMissPay()
	{
		string orderList = LanraRaGameData.GetInstance().GetString("cooOrderSerialList");
		string[] orders = orderList.Split(MonoThe91Plugin.THE_91_WORD_TOKEN[0]);
		// An empty stored string splits into one empty entry, which this treats as no pending
		// orders.
		if (orders.Length > 0 && orders[0].Length > 0)
		{
			if (!Bonjour.isLogined())
			{
				Bonjour.U3dNdSetScreenOrientation();
				Bonjour.login();
			}
			else
			{
				Bonjour.searchPayResult(orders[0]);
			}
		}
	}
}
