using UnityEngine;

/// <summary>
/// Static weapon table. Weapon IDs run from 1 to WEAPON_NUM and index every per-weapon array
/// here, whose element 0 belongs to FIST_C, the bare-hand state of an empty slot. The prices,
/// grades and stats live in the *_Data classes, filled from the weapon data file by
/// WeaponGeneralLogic.LoadFromFile.
/// </summary>
[System.Serializable]
public class WeaponGeneralLogicData
{
	// 武器编号
	// 空槽位(徒手), not a store weapon
	[System.NonSerialized] public static int FIST_C = 0;
	
	[System.NonSerialized] public static int PISTOL_C = 1;
	[System.NonSerialized] public static int PISTOL_B = 2;
	[System.NonSerialized] public static int PISTOL_A = 3;
	[System.NonSerialized] public static int SHOTGUN_C = 4;
	[System.NonSerialized] public static int SHOTGUN_B = 5;
	[System.NonSerialized] public static int SHOTGUN_A = 6;
	[System.NonSerialized] public static int AUTOGUN_C = 7;
	[System.NonSerialized] public static int AUTOGUN_B = 8;
	[System.NonSerialized] public static int AUTOGUN_A = 9;
	[System.NonSerialized] public static int SNIPER_C = 10;
	[System.NonSerialized] public static int SNIPER_B = 11;
	[System.NonSerialized] public static int SNIPER_A = 12;
	[System.NonSerialized] public static int PISTOL_D = 13;
	[System.NonSerialized] public static int AUTOGUN_D = 14;
	[System.NonSerialized] public static int RPG_B = 15;
	[System.NonSerialized] public static int RPG_A = 16;
	[System.NonSerialized] public static int ZIGZAW_A = 17;
	[System.NonSerialized] public static int NEAR_C = 18;
	[System.NonSerialized] public static int NEAR_B = 19;
	[System.NonSerialized] public static int NEAR_A = 20;
	[System.NonSerialized] public static int SHOTGUN_D = 21;
	/// <summary>
	/// The hand-held weapons are PISTOL_C to SHOTGUN_E; the slot tab tilts their icons.
	/// </summary>
	[System.NonSerialized] public static int SHOTGUN_E = 22;
	[System.NonSerialized] public static int SPRAY_A = 23;
	[System.NonSerialized] public static int THROW_A = 24;
	[System.NonSerialized] public static int THROW_B = 25;
	[System.NonSerialized] public static int THROW_C = 26;
	[System.NonSerialized] public static int THROW_D = 27;
	[System.NonSerialized] public static int THROW_E = 28;
	
	[System.NonSerialized] public static int WEAPON_NUM = 28;
	
	// 第三个武器槽在商城里的编号, outside the weapon IDs
	[System.NonSerialized] public static int WEAPON_SLOT = 99;
	// 武器槽在商城格子中的位置
	[System.NonSerialized] public static int WEAPON_SLOT_INDEX = 4;
	// 武器槽的价格(钻石)
	[System.NonSerialized] public static int WEAPON_SLOT_PRICE = 20;
	[System.NonSerialized] public static string WEAPON_SLOT_RESOURCES_PATH = "Menus/Icons/Weapon/WeaponSlot";
	[System.NonSerialized] public static int WEAPON_SLOT_TEXT_ID = 60;
	
	// 携带武器的数量
	[System.NonSerialized] private static int WEAPON_CATCH_NUM = 3;
	
	// 初次进入游戏时装备的武器
	[System.NonSerialized] public static int WEAPON_ID_EQUIP_AT_1 = PISTOL_C;
	[System.NonSerialized] public static int WEAPON_ID_EQUIP_AT_2 = NEAR_C;
	
	/// <summary>
	/// Weapon states, in this order: anything at or above NOTEQUIP is owned, and the three
	/// EQUIPED_AT values follow each other so that a state minus EQUIPED_AT_1 is the slot index.
	/// </summary>
	[System.NonSerialized] public static int LOCKED = 0;
	[System.NonSerialized] public static int JUST_UNLOCKED = 1;
	[System.NonSerialized] public static int NOTBUY = 2;
	[System.NonSerialized] public static int NOTEQUIP = 3;
	[System.NonSerialized] public static int EQUIPED_AT_1 = 4;
	[System.NonSerialized] public static int EQUIPED_AT_2 = 5;
	[System.NonSerialized] public static int EQUIPED_AT_3 = 6;
	
	// 商城格子的标记
	[System.NonSerialized] public static int NULL_STATUS = 0;
	[System.NonSerialized] public static int SALE_STATUS = 1;
	[System.NonSerialized] public static int REC_STATUS = 2;
	
	// 每日特价
	[System.NonSerialized] public static float DAILY_BONUS_DISCOUNT_RATIO = 0.5f;
	// seconds in one day
	[System.NonSerialized] public static int DAILY_BONUS_TIME_INTERVAL = 86400;
	[System.NonSerialized] public static int[] DAILY_BONUS_LIST = {
		PISTOL_D, ZIGZAW_A, SNIPER_A, AUTOGUN_A, RPG_B, AUTOGUN_D, RPG_A
	};
	
	// 商城中武器的排列顺序
	[System.NonSerialized] public static int[] WEAPON_ORDER_IN_STORE = {
		PISTOL_C, SHOTGUN_C, NEAR_C, AUTOGUN_C,
		PISTOL_B, SNIPER_C, THROW_A, THROW_D,
		SPRAY_A, THROW_C, NEAR_B, AUTOGUN_B,
		THROW_E, SHOTGUN_B, SNIPER_B, RPG_B,
		PISTOL_A, NEAR_A, THROW_B, SHOTGUN_D,
		AUTOGUN_A, SHOTGUN_A, SHOTGUN_E, PISTOL_D,
		ZIGZAW_A, SNIPER_A, RPG_A, AUTOGUN_D
	};
	
	// 武器图标
	[System.NonSerialized] public static string[] WEAPON_ICON_RESOURCES_PATH = {
		"Menus/Icons/Weapon/Fist_C",
		"Menus/Icons/Weapon/Pistol_C",
		"Menus/Icons/Weapon/Pistol_B",
		"Menus/Icons/Weapon/Pistol_A",
		"Menus/Icons/Weapon/Shotgun_C",
		"Menus/Icons/Weapon/Shotgun_B",
		"Menus/Icons/Weapon/Shotgun_A",
		"Menus/Icons/Weapon/Autogun_C",
		"Menus/Icons/Weapon/Autogun_B",
		"Menus/Icons/Weapon/Autogun_A",
		"Menus/Icons/Weapon/Sniper_C",
		"Menus/Icons/Weapon/Sniper_B",
		"Menus/Icons/Weapon/Sniper_A",
		"Menus/Icons/Weapon/Pistol_D",
		"Menus/Icons/Weapon/Autogun_D",
		"Menus/Icons/Weapon/RPG_B",
		"Menus/Icons/Weapon/RPG_A",
		"Menus/Icons/Weapon/ZigZaw_A",
		"Menus/Icons/Weapon/Near_C",
		"Menus/Icons/Weapon/Near_B",
		"Menus/Icons/Weapon/Near_A",
		"Menus/Icons/Weapon/Shotgun_D",
		"Menus/Icons/Weapon/Shotgun_E",
		"Menus/Icons/Weapon/Spray_A",
		"Menus/Icons/Weapon/Throw_A",
		"Menus/Icons/Weapon/Throw_B",
		"Menus/Icons/Weapon/Throw_C",
		"Menus/Icons/Weapon/Throw_D",
		"Menus/Icons/Weapon/Throw_E"
	};
	
	/// <summary>
	/// The quad of the player mesh that shows the weapon, per weapon ID. The two-handed AUTOGUN_D
	/// and ZIGZAW_A have quads of their own; every other weapon uses quad 14.
	/// </summary>
	[System.NonSerialized] public static int[] WEAPON_TEXTURE_ID = {
		14,
		14, 14, 14,
		14, 14, 14,
		14, 14, 14,
		14, 14, 14,
		14, 10, 14, 14, 11,
		14, 14, 14,
		14, 14, 14,
		14, 14, 14, 14, 14
	};
	
	// 待机动画, per weapon ID
	[System.NonSerialized] public static string[] STANDBY_ANI = {
		"FistStandby",
		"PistolStandby", "PistolStandby", "PistolStandby",
		"ShotgunStandby", "ShotgunStandby", "ShotgunStandby",
		"AutogunStandby", "AutogunStandby", "AutogunStandby",
		"SniperStandby", "SniperStandby", "SniperStandby",
		"PistolStandby", "MinigunStandby", "RPGStandby", "RPGStandby", "ZigZawStandby",
		"NearStandby", "NearStandby", "NearStandby",
		"ShotgunStandby", "ShotgunStandby", "SprayStandby",
		"ThrowStandby", "ThrowStandby", "ThrowStandby", "ThrowStandby", "ThrowStandby"
	};
	
	// 持枪准备动画, played before STANDBY_ANI
	[System.NonSerialized] public static string[] STANDBY_READY_ANI = {
		"FistStandbyReady",
		"PistolStandbyReady", "PistolStandbyReady", "PistolStandbyReady",
		"ShotgunStandbyReady", "ShotgunStandbyReady", "ShotgunStandbyReady",
		"AutogunStandbyReady", "AutogunStandbyReady", "AutogunStandbyReady",
		"SniperStandbyReady", "SniperStandbyReady", "SniperStandbyReady",
		"PistolStandbyReady", "MinigunStandbyReady", "RPGStandbyReady", "RPGStandbyReady", "ZigZawStandbyReady",
		"NearStandbyReady", "NearStandbyReady", "NearStandbyReady",
		"ShotgunStandbyReady", "ShotgunStandbyReady", "SprayStandbyReady",
		"ThrowStandbyReady", "ThrowStandbyReady", "ThrowStandbyReady", "ThrowStandbyReady", "ThrowStandbyReady"
	};
	
	/// <summary>
	/// Hint text per weapon ID. The text of a weapon without a hint is the null token, and the
	/// dialogs show no hint bubble for it.
	/// </summary>
	[System.NonSerialized] public static int[] WEAPON_DESCRIPTION_TEXT_ID = {
		70,
		71, 72, 73, 74, 75, 76, 77, 78, 79, 80,
		81, 82, 83, 84, 85, 86, 87, 88, 89, 90,
		91, 92, 93, 94, 95, 96, 97, 98
	};
	
	// 锁定武器可用钻石提前购买的提示
	[System.NonSerialized] public static int WEAPON_HARDCOIN_UNLOCK_TEXT_ID = 61;
	
	public static int GetWeaponCatchNum()
	{
		return WEAPON_CATCH_NUM;
	}
}
