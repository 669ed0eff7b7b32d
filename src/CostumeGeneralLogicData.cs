/*
 * Describes 36 wearable items by integer ID 1 to 36 in four categories: clothes, hair, pants and
 * shoes. IDs 30 to 36 were appended after the first shoe block, so no category is a contiguous
 * range. Parallel arrays indexed by ID, each with an unused slot 0, give icon paths, soft and hard
 * prices and title text keys. COSTUME_ORDER_IN_STORE fixes the display order, and GetCostumeType
 * maps an ID to its category code, throwing for unknown IDs.
 */
using System;

[Serializable]
public class CostumeGeneralLogicData
{
	public static int COSTUME_NULL = 0;
	
	public static int COSTUME_NUM = 36;
	public static int COSTUME_001 = 1;
	public static int COSTUME_002 = 2;
	public static int COSTUME_003 = 3;
	public static int COSTUME_004 = 4;
	public static int COSTUME_005 = 5;
	public static int COSTUME_006 = 6;
	public static int COSTUME_007 = 7;
	public static int COSTUME_008 = 8;
	public static int COSTUME_009 = 9;
	public static int COSTUME_010 = 10;
	public static int HAIR_001 = 11;
	public static int HAIR_002 = 12;
	public static int HAIR_003 = 13;
	public static int HAIR_004 = 14;
	public static int HAIR_005 = 15;
	public static int HAIR_006 = 16;
	public static int HAIR_007 = 17;
	public static int PANT_001 = 18;
	public static int PANT_002 = 19;
	public static int PANT_003 = 20;
	public static int PANT_004 = 21;
	public static int PANT_005 = 22;
	public static int PANT_006 = 23;
	public static int SHOE_001 = 24;
	public static int SHOE_002 = 25;
	public static int SHOE_003 = 26;
	public static int SHOE_004 = 27;
	public static int SHOE_005 = 28;
	public static int SHOE_006 = 29;
	
	public static int COSTUME_011 = 30;
	public static int COSTUME_012 = 31;
	public static int HAIR_008 = 32;
	public static int HAIR_009 = 33;
	public static int PANT_007 = 34;
	public static int PANT_008 = 35;
	public static int SHOE_007 = 36;
	
	/// <summary>
	/// For PANT items, GetCostumeType returns STOCK_TYPE; there is no separate pants code.
	/// </summary>
	public static int COSTUME_TYPE_NUM = 4;
	public static int CLOTH_TYPE = 1;
	public static int HAIR_TYPE = 2;
	public static int SHOE_TYPE = 3;
	public static int STOCK_TYPE = 4;
	
	public static int[] COSTUME_DEFAULT_LIST = {
		COSTUME_001,
		COSTUME_005,
		COSTUME_006};
	
	public static int SHOE_DEFAULT = SHOE_001;
	
	/// <summary>
	/// 37 entries, so each ID indexes its own icon; the order follows the ID numbering, so IDs 30
	/// to 36 come after the shoe block.
	/// </summary>
	public static string[] COSTUME_ICON_RESOURCES_PATH =
	{
		string.Empty,
		"Menus/Icons/Costume/Costume_001",
		"Menus/Icons/Costume/Costume_002",
		"Menus/Icons/Costume/Costume_003",
		"Menus/Icons/Costume/Costume_004",
		"Menus/Icons/Costume/Costume_005",	
		"Menus/Icons/Costume/Costume_006",	
		"Menus/Icons/Costume/Costume_007",	
		"Menus/Icons/Costume/Costume_008",	
		"Menus/Icons/Costume/Costume_009",
		"Menus/Icons/Costume/Costume_010",
		
		"Menus/Icons/Costume/Hair_001",
		"Menus/Icons/Costume/Hair_002",
		"Menus/Icons/Costume/Hair_003",
		"Menus/Icons/Costume/Hair_004",
		"Menus/Icons/Costume/Hair_005",
		"Menus/Icons/Costume/Hair_006",
		"Menus/Icons/Costume/Hair_007",

		"Menus/Icons/Costume/Pant_001",
		"Menus/Icons/Costume/Pant_002",
		"Menus/Icons/Costume/Pant_003",
		"Menus/Icons/Costume/Pant_004",
		"Menus/Icons/Costume/Pant_005",
		"Menus/Icons/Costume/Pant_006",

		"Menus/Icons/Costume/Shoe_001",
		"Menus/Icons/Costume/Shoe_002",
		"Menus/Icons/Costume/Shoe_003",
		"Menus/Icons/Costume/Shoe_004",
		"Menus/Icons/Costume/Shoe_005",
		"Menus/Icons/Costume/Shoe_006",

		"Menus/Icons/Costume/Costume_011",	
		"Menus/Icons/Costume/Costume_012",	

		"Menus/Icons/Costume/Hair_008",
		"Menus/Icons/Costume/Hair_009",

		"Menus/Icons/Costume/Pant_007",
		"Menus/Icons/Costume/Pant_008",

		"Menus/Icons/Costume/Shoe_007"
	};
	
	/// <summary>
	/// Lists each of the 36 IDs exactly once, grouped as 12 clothes, 9 hair, 8 pants and 7 shoes.
	/// </summary>
	public static int[] COSTUME_ORDER_IN_STORE =
	{
		COSTUME_011, COSTUME_012, COSTUME_002, COSTUME_007, COSTUME_004, COSTUME_003, COSTUME_009, COSTUME_010,
		COSTUME_008, COSTUME_006, COSTUME_005, COSTUME_001,	
		
		HAIR_008, HAIR_009, HAIR_002, HAIR_006, HAIR_004, HAIR_005, HAIR_003, HAIR_001,
		HAIR_007,	

		PANT_001, PANT_007, PANT_008, PANT_003, PANT_002, PANT_005, PANT_006, PANT_004,
		
		SHOE_007, SHOE_002, SHOE_004, SHOE_006, SHOE_005, SHOE_003, SHOE_001
	};
	
	public static int NOTBUY = 1;
	public static int NOTEQUIP = 2;
	public static int EQUIPED = 3;
	public static int TRYED = 4;
	
	/// <summary>
	/// Indexed by ID with 37 entries and 0 at slot 0; every PRICE_HARD entry is exactly one
	/// hundredth of the PRICE_SOFT entry at the same index, e.g. ID 2 costs 12500 soft or 125 hard.
	/// </summary>
	public static int[] PRICE_SOFT = {
		0,
		1000,
		12500,
		12500,
		12500,
		1000,
		1000,
		12500,
		12500,
		12500,
		12500,
		
		2500,
		12500,
		2500,
		5000,
		5000,
		7500,
		
		500,
		200,
		400,
		5000,
		2500,
		7500,
		5000,
		
		400,
		7500,
		400,
		5000,
		2500,
		7500,
		
		15000,
		15000,
		
		2500,
		5000,
		
		2500,
		5000,
		
		5000
	};

	public static int[] PRICE_HARD = {
		0,
		10,
		125,
		125,
		125,
		10,
		10,
		125,
		125,
		125,
		125,
		
		25,
		125,
		25,
		50,
		50,
		75,
		
		5,
		2,
		4,
		50,
		25,
		75,
		50,
		
		4,
		75,
		4,
		50,
		25,
		75,
		
		150,
		150,
		
		25,
		50,
		
		25,
		50,
		
		50
	};
	
	/// <summary>
	/// Text key strings indexed by ID, where ID n maps to the key numbered 100 + n, e.g. ID 36 maps
	/// to TEXT136.
	/// </summary>
	public static string[] DISPLAY_TITLE = {
		string.Empty,
		"TEXT101",
		"TEXT102",
		"TEXT103",
		"TEXT104",
		"TEXT105",
		"TEXT106",
		"TEXT107",
		"TEXT108",
		"TEXT109",
		"TEXT110",
		"TEXT111",
		"TEXT112",
		"TEXT113",
		"TEXT114",
		"TEXT115",
		"TEXT116",
		"TEXT117",
		"TEXT118",
		"TEXT119",
		"TEXT120",
		"TEXT121",
		"TEXT122",
		"TEXT123",
		"TEXT124",
		"TEXT125",
		"TEXT126",
		"TEXT127",
		"TEXT128",
		"TEXT129",
		"TEXT130",
		"TEXT131",
		"TEXT132",
		"TEXT133",
		"TEXT134",
		"TEXT135",
		"TEXT136",
	};
	
	/// <summary>
	/// Each _NUM constant here equals the length of the array that follows it: 1, 4 and 2.
	/// </summary>
	public static int HAIR_TEXTURE_NUM = 1;
	public static int[] HAIR_TEXTURE_ID = {
		31};
	
	public static int PANT_TEXTURE_NUM = 4;
	public static int[] PANT_TEXTURE_ID = {
		16, 17, 19, 20};

	public static int SHOE_TEXTURE_NUM = 2;
	public static int[] SHOE_TEXTURE_ID = {
		18, 21};

	/// <summary>
	/// The case labels are raw IDs that match the constants above, so a new ID needs a case here as
	/// well as entries in every per-ID array; e.g. 34 (PANT_007) returns STOCK_TYPE, while 0
	/// (COSTUME_NULL) or 37 throws.
	/// </summary>
	public static int GetCostumeType(int costumeID)
	{
		int type = 0;
		
		switch (costumeID) {
			case 1:
			case 2:
			case 3:
			case 4:
			case 5:
			case 6:
			case 7:
			case 8:
			case 9:
			case 10:
			case 30:
			case 31:
				type = CLOTH_TYPE;
				break;
				
			case 11:
			case 12:
			case 13:
			case 14:
			case 15:
			case 16:
			case 17:
			case 32:
			case 33:
				type = HAIR_TYPE;
				break;
				
			case 18:
			case 19:
			case 20:
			case 21:
			case 22:
			case 23:
			case 34:
			case 35:
				type = STOCK_TYPE;
				break;
				
			case 24:
			case 25:
			case 26:
			case 27:
			case 28:
			case 29:
			case 36:
				type = SHOE_TYPE;
				break;
				
			default:
				throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		
		return type;
	}
}
