/*
 * Describes 14 store entries by integer ID 1 to 14: six packs that grant hard coins, six that
 * grant soft coins, and two free entries. Parallel arrays indexed by ID give product codes, names,
 * prices, icons, percentages and granted amounts. GetBankType maps an ID to one of four category
 * codes.
 */
using System;

[Serializable]
public class BankGeneralLogicData
{
	public const int FREE_COIN_ENTRY_NUM = 3;
	
	/// <summary>
	/// IDs are not grouped by kind: BANK_006 is 11 and CONVERT_006 is 12, placed after the first
	/// five of each, so category checks go through GetBankType rather than ID ranges.
	/// </summary>
	public static int BANK_NUM = 14;
	public static int BANK_001 = 1;
	public static int BANK_002 = 2;
	public static int BANK_003 = 3;
	public static int BANK_004 = 4;
	public static int BANK_005 = 5;
	public static int CONVERT_001 = 6;
	public static int CONVERT_002 = 7;
	public static int CONVERT_003 = 8;
	public static int CONVERT_004 = 9;
	public static int CONVERT_005 = 10;
	public static int BANK_006 = 11;
	public static int CONVERT_006 = 12;
	public static int FREE_001 = 13;
	public static int FREE_002 = 14;
	
	public static int BANK_TYPE_NUM = 3;
	public static int HARD_COIN_TYPE = 1;
	public static int CONVERT_TYPE = 2;
	public static int FREE_TYPE_0 = 3;
	public static int FREE_TYPE_1 = 4;
	
	/// <summary>
	/// Indexed by entry ID with an empty slot at 0; the free entries 13 and 14 are also empty.
	/// </summary>
	public static string[] PRODUCT_ID_91 =
	{
		string.Empty,
		"PRODUCT_ID_91_PLACEHOLDER_01",
		"PRODUCT_ID_91_PLACEHOLDER_02",
		"PRODUCT_ID_91_PLACEHOLDER_03",
		"PRODUCT_ID_91_PLACEHOLDER_04",
		"PRODUCT_ID_91_PLACEHOLDER_05",
		"PRODUCT_ID_91_PLACEHOLDER_06",
		"PRODUCT_ID_91_PLACEHOLDER_07",
		"PRODUCT_ID_91_PLACEHOLDER_08",
		"PRODUCT_ID_91_PLACEHOLDER_09",
		"PRODUCT_ID_91_PLACEHOLDER_10",
		"PRODUCT_ID_91_PLACEHOLDER_11",
		"PRODUCT_ID_91_PLACEHOLDER_12",
		string.Empty,
		string.Empty
	};
	
	public static string[] PRODUCT_NAME_91 =
	{
		string.Empty,
		"50勋章",
		"165勋章",
		"680勋章",
		"1390勋章",
		"4100勋章",
		"5000钱币",
		"16500钱币",
		"68000钱币",
		"139000钱币",
		"410000钱币",
		"290勋章",
		"29000钱币",
		"免费勋章",
		"邀请好友"
	};
	
	public static int[] PRODUCT_PRICE_91 =
	{
		0,
		6,
		18,
		68,
		128,
		328,
		6,
		18,
		68,
		128,
		328,
		30,
		30,
		0,
		0
	};
	
	/// <summary>
	/// Has no empty slot at 0: its 12 codes start at index 0, so entry ID n sits at index n - 1.
	/// </summary>
	public static string[] PRODUCT_ID_APPSTORE =
	{
		"HardCoin50",
		"HardCoin165",
		"HardCoin680",
		"HardCoin1390",
		"HardCoin4100",
		"SoftCoin5000",
		"SoftCoin16500",
		"SoftCoin68000",
		"SoftCoin139000",
		"SoftCoin410000",
		"HardCoin290",
		"SoftCoin29000"
	};
	
	public static string[] PRODUCT_NAME_APPSTORE =
	{
		string.Empty,
		"50勋章",
		"165勋章",
		"680勋章",
		"1390勋章",
		"4100勋章",
		"5000钱币",
		"16500钱币",
		"68000钱币",
		"139000钱币",
		"410000钱币",
		"290勋章",
		"29000钱币",
		"免费勋章",
		"邀请好友"
	};

	/// <summary>
	/// Holds the same value as PRODUCT_PRICE_91 at every index.
	/// </summary>
	public static float[] PRODUCT_PRICE_APPSTORE =
	{
		0.00f,
		6.00f,
		18.00f,
		68.00f,
		128.00f,
		328.00f,
		6.00f,
		18.00f,
		68.00f,
		128.00f,
		328.00f,
		30.00f,
		30.00f,
		0.00f,
		0.00f
	};
	
	public static string[] PRODUCT_CURRENCY_APPSTORE =
	{
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty
	};

	/// <summary>
	/// Free entries come first, then hard-coin packs, then soft-coin packs, each in ascending price
	/// order, so BANK_006 at 30 sits between BANK_002 at 18 and BANK_003 at 68.
	/// </summary>
	public static int[] BANK_ORDER_IN_STORE =
	  {FREE_001,FREE_002,
		BANK_001, BANK_002, BANK_006, BANK_003, BANK_004, BANK_005,
		CONVERT_001, CONVERT_002, CONVERT_006, CONVERT_003, CONVERT_004, CONVERT_005
		};
	
	public static string[] BANK_ICON_RESOURCES_PATH =
	{
		string.Empty,
		"Menus/Icons/Bank/P001",
		"Menus/Icons/Bank/P002",
		"Menus/Icons/Bank/P004",
		"Menus/Icons/Bank/P011",
		"Menus/Icons/Bank/P005",
		"Menus/Icons/Bank/P006",
		"Menus/Icons/Bank/P007",
		"Menus/Icons/Bank/P009",
		"Menus/Icons/Bank/P012",
		"Menus/Icons/Bank/P010",
		"Menus/Icons/Bank/P003",
		"Menus/Icons/Bank/P008",
		"Menus/Icons/Bank/P014",
		"Menus/Icons/Bank/P016"
	};
	
	/// <summary>
	/// This array and the three below each have 13 entries, covering IDs 0 to 12 only, so indexing
	/// them with ID 13 or 14 throws IndexOutOfRangeException.
	/// </summary>
	public static int[] PRICE_TIER =
	{
		0,
		1,
		3,
		10,
		20,
		50,
		1,
		3,
		10,
		20,
		50,
		5,
		5
	};

	public static int[] OVER_PERCENT = 
	{
		0,
		0,
		10, 
		20,
		30,
		50,
		0,
		10,
		20,
		30,
		50,
		15,
		15
	};

	/// <summary>
	/// Each entry grants coins here or in GAIN_SOFT_NUM, never both: ID 2 gives 165 hard coins and
	/// 0 soft, while ID 8 gives 0 hard and 68000 soft.
	/// </summary>
	public static int[] GAIN_HARD_NUM = 
	{
		0,
		50,
		165,
		680,
		1390,
		4100,
		0,
		0,
		0,
		0,
		0,
		290,
		0
	};

	public static int[] GAIN_SOFT_NUM = 
	{
		0,
		0,
		0,
		0,
		0,
		0,
		5000,
		16500,
		68000,
		139000,
		410000,
		0,
		29000,
	};
	
	/// <summary>
	/// Compares the ID against each constant, e.g. 11 (BANK_006) returns HARD_COIN_TYPE and 14
	/// returns FREE_TYPE_1; 0, negative values and anything above 14 throw.
	/// </summary>
	public static int GetBankType(int bankID)
	{
		int bankType = 0;
		
		if (bankID == BANK_001 || bankID == BANK_002 || bankID == BANK_003 ||
			bankID == BANK_004 || bankID == BANK_005 || bankID == BANK_006) {
			bankType = HARD_COIN_TYPE;
		} else if (bankID == CONVERT_001 || bankID == CONVERT_002 || bankID == CONVERT_003 ||
			bankID == CONVERT_004 || bankID == CONVERT_005 || bankID == CONVERT_006) {
			bankType = CONVERT_TYPE;
		} else if (bankID == FREE_001) {
			bankType = FREE_TYPE_0;
		} else if (bankID == FREE_002) {
			bankType = FREE_TYPE_1;
		} else {
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		
		return bankType;
	}
}
