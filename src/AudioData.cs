/*
 * Holds shared static tables of resource path strings and tuning numbers for music, weapon,
 * character effect, NPC, item, voice and UI sounds. Most tables are fixed when the type
 * initializes. The voice path arrays, and most of the UI path array, start with null entries.
 * SetCVState fills them by joining a language folder prefix, chosen from a voice state value, to
 * each short file name. It must therefore run before those arrays are read, and calling it again
 * rebuilds them in place. Most members are public static and writable, so every reader sees the
 * same values.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class AudioData
{
    /// <summary>
    /// Counts the music ids 1 to 6. The two music arrays below hold seven entries because slot 0 is
    /// an empty string, so an id can index them directly with no offset.
    /// </summary>
    public static int BACKGROUND_MUSIC_NUM = 6;
    public static int BGM_SHOP = 1;
    public static int BGM_1 = 2;
    public static int BGM_2 = 3;
    public static int BGM_3 = 4;
    public static int BGM_1_BANG = 5;
    public static int BGM_SONG_3 = 6;
    /// <summary>
    /// Indexed by the BGM_* ids above; for example, BGM_2 = 3 selects "Audio/Music/BGM_2". Slot 0
    /// has no path.
    /// </summary>
    public static string[] BGM_RESOURCE_PATH = new string[7]{
		string.Empty,
		"Audio/Music/BGM_SHOP",
		"Audio/Music/BGM_1",
		"Audio/Music/BGM_2",
		"Audio/Music/BGM_3",
		"Audio/Music/BGM_1_BANG",
		"Audio/Music/BGM_SONG_3"};
    /// <summary>
    /// Parallel to BGM_RESOURCE_PATH: the same id gives the matching name, for example BGM_1_BANG =
    /// 5 gives "BGM_1_BANG". Reordering one array without the other breaks the pairing.
    /// </summary>
    public static string[] BGM_GAME_OBJECT_NAME = new string[7]{
		string.Empty,
		"BGM_SHOP",
		"BGM_1",
		"BGM_2",
		"BGM_3",
		"BGM_1_BANG",
		"BGM_SONG_3"};
    public static float BGM_PAUSE_VOLUME = 0.2F;
    
    //Weapon Sound
    public static string WEAPON_READY_SOUND_RESOURCE_PATH = "Audio/Sound/Player/Weapons/WeaponReady";
    public static string WEAPON_EMPTY_SOUND_RESOURCE_PATH = "Audio/Sound/Player/Weapons/FireEmpty";
    public static string SNIPER_UP_SOUND_RESOURCE_PATH = "Audio/Sound/Player/Weapons/SniperUp";
    public static string SNIPER_AIMED_SOUND_RESOURCE_PATH = "Audio/Sound/Player/Weapons/SniperAimed";
    public static string RPG_EXPLODE_SOUND_RESOURCE_PATH = "Audio/Sound/Player/Weapons/RPGExplode";
    public static string FREEZE_EXPLODE_SOUND_RESOURCE_PATH = "Audio/Sound/Player/Weapons/FreezeExplode";
    public static string ZIGZAW_IDLE_SOUND_RESOURCE_PATH = "Audio/Sound/Player/Weapons/ChainsawIdleLoop";
    public static string ZIGZAW_SWITCH_SOUND_RESOURCE_PATH = "Audio/Sound/Player/Weapons/ChainsawRev";
    public static string STICK_HIT_2_SOUND_RESOURCE_PATH = "Audio/Sound/Player/Weapons/StickHit2";
    public static string BLADE_HIT_2_SOUND_RESOURCE_PATH = "Audio/Sound/Player/Weapons/BladeHit2";
    public static string NEAR_WAVE_SOUND_RESOURCE_PATH = "Audio/Sound/Player/Weapons/NearWeaponWave";
    public static string THROW_ABANDON_SOUND_RESOURCE_PATH = "Audio/Sound/Player/Weapons/ThrowAbandon";
    public static string THROW_A_EXPLODE_SOUND_RESOURCE_PATH = "Audio/Sound/Player/Weapons/ThrowAExplode";
    public static string THROW_D_EXPLODE_SOUND_RESOURCE_PATH = "Audio/Sound/Player/Weapons/ThrowDExplode";
    public static string THROW_A_LOOP_SOUND_RESOURCE_PATH = "Audio/Sound/Player/Weapons/ThrowALoop";
    public static string THROW_B_LOOP_SOUND_RESOURCE_PATH = "Audio/Sound/Player/Weapons/ThrowBLoop";
    /// <summary>
    /// Its length comes from the number of entries listed, and no id constants in this class index
    /// it, so only position identifies a slot. Several adjacent slots share a clip, for example
    /// three ShotgunFire entries, so inserting or removing an entry shifts every later slot onto a
    /// different sound. The //Firearm tags mark which entries are gun fire.
    /// </summary>
    public static string[] WEAPON_FIRE_SOUND_RESOURCE_PATH = new string[]{
		"Audio/Sound/Player/Weapons/StickHit1",			
		"Audio/Sound/Player/Weapons/PistolFire",		//Firearm
		
		"Audio/Sound/Player/Weapons/PistolFire",		//Firearm
        "Audio/Sound/Player/Weapons/PistolFire",		//Firearm
        
		"Audio/Sound/Player/Weapons/ShotgunFire",		//Firearm
		"Audio/Sound/Player/Weapons/ShotgunFire",		//Firearm
		"Audio/Sound/Player/Weapons/ShotgunFire",		//Firearm
		
		"Audio/Sound/Player/Weapons/AutogunFire",		//Firearm
		"Audio/Sound/Player/Weapons/AutogunFire",		//Firearm
		"Audio/Sound/Player/Weapons/AutogunFire",		//Firearm
		
		"Audio/Sound/Player/Weapons/SniperFire",		//Firearm
		"Audio/Sound/Player/Weapons/SniperFire",		//Firearm
		"Audio/Sound/Player/Weapons/SniperFire",		//Firearm
		
		"Audio/Sound/Player/Weapons/MagnumFire",		//Firearm
		"Audio/Sound/Player/Weapons/MinigunFire",		//Firearm
		"Audio/Sound/Player/Weapons/RPGFire",			//Firearm
		"Audio/Sound/Player/Weapons/RPGFire",			//Firearm
		"Audio/Sound/Player/Weapons/ChainsawLoop",
		"Audio/Sound/Player/Weapons/StickHit1",
		"Audio/Sound/Player/Weapons/BladeHit1",
		"Audio/Sound/Player/Weapons/BladeHit1",
		
		"Audio/Sound/Player/Weapons/ShotgunFire",		//Firearm
		"Audio/Sound/Player/Weapons/FreezeFire",
		
		"Audio/Sound/Player/Weapons/SprayFire",			//Firearm
		
		"Audio/Sound/Player/Weapons/ThrowFire",
		"Audio/Sound/Player/Weapons/ThrowFire",
		"Audio/Sound/Player/Weapons/ThrowFire",
		"Audio/Sound/Player/Weapons/ThrowFire",
		"Audio/Sound/Player/Weapons/ThrowFire"
	};
    
    //Effect Sound
    public static string REVIVE_EFFECT_SOUND_RESOURCE_PATH = "Audio/Sound/Player/Characters/ReviveEffect";
    public static string UNTOUCH_EFFECT_SOUND_RESOURCE_PATH = "Audio/Sound/Player/Characters/UntouchEffect";
    public static string MT_EFFECT_SOUND_RESOURCE_PATH = "Audio/Sound/Player/Characters/MTEffect";
    public static string CHAOS_EFFECT_SOUND_RESOURCE_PATH = "Audio/Sound/Player/Characters/ChaosEffect";
    public static string HALT_EFFECT_SOUND_RESOURCE_PATH = "Audio/Sound/Player/Characters/HaltEffect";
    
    //NPC Sound
    public static string NPC_BOMB_EFFECT_SOUND_RESOURCE_PATH = "Audio/Sound/NPC/NPCBombExplode";
    public static string NPC_THROW_EXPLODE_SOUND_RESOURCE_PATH = "Audio/Sound/NPC/NPCThrowExplode";
    public static string NPC_THROW_SOUND_RESOURCE_PATH = "Audio/Sound/NPC/NPCThrow";
    public static string NPC_DIE_SOUND_RESOURCE_PATH = "Audio/Sound/NPC/NPCDie";
    /// <summary>
    /// Points at the same clip as RPG_EXPLODE_SOUND_RESOURCE_PATH, so replacing that file changes
    /// both sounds.
    /// </summary>
    public static string NPC_EXPLODE_SOUND_RESOURCE_PATH = "Audio/Sound/Player/Weapons/RPGExplode";
    public static string NPC_BORN_SOUND_RESOURCE_PATH = "Audio/Sound/NPC/NPCBorn";
    public static string NPC_BITE_SOUND_RESOURCE_PATH = "Audio/Sound/NPC/NPCBite";
    public static string NPC_ARROW_SHOOT_SOUND_RESOURCE_PATH = "Audio/Sound/NPC/ArrowShot";
    public static string NPC_BOW_DRAW_SOUND_RESOURCE_PATH = "Audio/Sound/NPC/BowDraw";
    public static string NPC_SWORD_WAVE_SOUND_RESOURCE_PATH = "Audio/Sound/NPC/SwordWave";
    
    //Item Sound
    public static string CONTAINER_EXPLODE_SOUND_RESOURCE_PATH = "Audio/Sound/Item/ItemExplode";
    /// <summary>
    /// Eleven positional slots, several of which hold an empty string, meaning no path for that
    /// slot. Slots 2 and 10 share the Ammo clip, and slots 3 and 9 share the Money clip.
    /// </summary>
    public static string[] GOOD_ACTIVE_SOUND_RESOURCE_PATH = new string[]{
		string.Empty,
		string.Empty,
		"Audio/Sound/Item/Ammo",
		"Audio/Sound/Item/Money",
		"Audio/Sound/Item/Medic",
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		"Audio/Sound/Item/Money",
		"Audio/Sound/Item/Ammo"
	};
    
    //CV Sound
    public static string CV_CN_PREFIX = "Audio/Sound/CV_CN/";
    /// <summary>
    /// Each prefix ends with a slash so SetCVState can append a bare file name; for example
    /// CV_JP_PREFIX with "009" gives "Audio/Sound/CV_JP/009".
    /// </summary>
    public static string CV_JP_PREFIX = "Audio/Sound/CV_JP/";
    public static string CV_ORG_JP_PREFIX = "Audio/Sound/CV_ORG_JP/";
    
	/// <summary>
	/// Sizes NEW_NPC_SOUND_RESOURCE_PATH, while SetCVState loops over the length of the private
	/// file-name list. If the count is smaller than the list, indexing fails; if it is larger, the
	/// extra slots stay null. The same pairing holds for every *_NUM and *_FILE_NAME group below.
	/// </summary>
	public static int NEW_NPC_SOUND_NUM = 3;
	public static float NEW_NPC_SOUND_MIN_INTERVAL = 2F;
	public static float NEW_NPC_SOUND_PLAY_POSSIBILITY = 0.4F;
	/// <summary>
	/// Entries stay null until SetCVState writes them.
	/// </summary>
	public static string[] NEW_NPC_SOUND_RESOURCE_PATH = new string[AudioData.NEW_NPC_SOUND_NUM];
	/// <summary>
	/// Holds bare file names with no folder. They only become usable paths after a voice prefix is
	/// put in front of them.
	/// </summary>
	private static string[] NEW_NPC_SOUND_RESOURCE_PATH_FILE_NAME = new string[3]{				
		"009",
		"010",
		"011",
	};	
    
    /// <summary>
    /// Same pattern as the group above, with its own interval and possibility values: three crowd
    /// clips, "012" to "014".
    /// </summary>
    public static int NEW_NPC_CROWD_SOUND_NUM = 3;
	public static float NEW_NPC_CROWD_SOUND_MIN_INTERVAL = 3F;
	public static float NEW_NPC_CROWD_SOUND_PLAY_POSSIBILITY = 0.7F;
	public static string[] NEW_NPC_CROWD_SOUND_RESOURCE_PATH = new string[AudioData.NEW_NPC_CROWD_SOUND_NUM];
	private static string[] NEW_NPC_CROWD_SOUND_RESOURCE_PATH_FILE_NAME = new string[3]{				
		"012",
		"013",
		"014"					
	};
	
	/// <summary>
	/// Four combo clips; this group has a minimum interval but no possibility value.
	/// </summary>
	public static int COMBO_SOUND_NUM = 4;
	public static float COMBO_SOUND_MIN_INTERVAL = 2F;
	public static string[] COMBO_SOUND_RESOURCE_PATH = new string[AudioData.COMBO_SOUND_NUM];
	private static string[] COMBO_SOUND_RESOURCE_PATH_FILE_NAME = new string[4]{				
		"022",
		"023",
		"024",
		"025"
	};
	
	/// <summary>
	/// The file names skip "018", which belongs to the PLAYER_HIT group below, so the two groups
	/// interleave numbering but never share a clip.
	/// </summary>
	public static int PLAYER_FIRST_HIT_SOUND_NUM = 4;
	public static float PLAYER_FIRST_HIT_SOUND_MIN_INTERVAL = 1F;
	public static string[] PLAYER_FIRST_HIT_SOUND_RESOURCE_PATH = new string[AudioData.PLAYER_FIRST_HIT_SOUND_NUM];
	private static string[] PLAYER_FIRST_HIT_SOUND_RESOURCE_PATH_FILE_NAME = new string[4]{				
		"015",
		"016",
		"017",
		"019"
	};
	
	public static int PLAYER_HIT_SOUND_NUM = 3;
	public static float PLAYER_HIT_SOUND_MIN_INTERVAL = 1.5F;
	public static string[] PLAYER_HIT_SOUND_RESOURCE_PATH = new string[AudioData.PLAYER_HIT_SOUND_NUM];
	private static string[] PLAYER_HIT_SOUND_RESOURCE_PATH_FILE_NAME = new string[3]{		
		"018",
		"020",
		"021"
	};
	
	/// <summary>
	/// A single clip, with neither an interval nor a possibility value in this group.
	/// </summary>
	public static int PLAYER_DIE_SOUND_NUM = 1;
	public static string[] PLAYER_DIE_SOUND_RESOURCE_PATH = new string[AudioData.PLAYER_DIE_SOUND_NUM];
	private static string[] PLAYER_DIE_SOUND_RESOURCE_PATH_FILE_NAME = new string[1]{		
		"035"
	};
	
	/// <summary>
	/// Three clips, "032" to "034", with no interval or possibility values.
	/// </summary>
	public static int PLAYER_WIN_SOUND_NUM = 3;
	public static string[] PLAYER_WIN_SOUND_RESOURCE_PATH = new string[AudioData.PLAYER_WIN_SOUND_NUM];
	private static string[] PLAYER_WIN_SOUND_RESOURCE_PATH_FILE_NAME = new string[3]{		
		"032",
		"033",
		"034"
	};
	
	public static int PLAYER_AMMO_EMPTY_SOUND_NUM = 1;
	public static float PLAYER_AMMO_EMPTY_SOUND_MIN_INTERVAL = 5F;
	public static string[] PLAYER_AMMO_EMPTY_SOUND_RESOURCE_PATH = new string[AudioData.PLAYER_AMMO_EMPTY_SOUND_NUM];
	private static string[] PLAYER_AMMO_EMPTY_SOUND_RESOURCE_PATH_FILE_NAME = new string[1]{		
		"026"
	};
	
	public static int PLAYER_AMMO_CHARGE_SOUND_NUM = 1;
	public static float PLAYER_AMMO_CHARGE_SOUND_MIN_INTERVAL = 5F;
	public static string[] PLAYER_AMMO_CHARGE_SOUND_RESOURCE_PATH = new string[AudioData.PLAYER_AMMO_CHARGE_SOUND_NUM];
	private static string[] PLAYER_AMMO_CHARGE_SOUND_RESOURCE_PATH_FILE_NAME = new string[1]{		
		"027"
	};
	
	/// <summary>
	/// Two HP-charge clips, "028" and "029"; like the other one- and two-clip groups it has its own
	/// minimum interval.
	/// </summary>
	public static int PLAYER_HP_CHARGE_SOUND_NUM = 2;
	public static float PLAYER_HP_CHARGE_SOUND_MIN_INTERVAL = 5F;
	public static string[] PLAYER_HP_CHARGE_SOUND_RESOURCE_PATH = new string[AudioData.PLAYER_HP_CHARGE_SOUND_NUM];
	private static string[] PLAYER_HP_CHARGE_SOUND_RESOURCE_PATH_FILE_NAME = new string[2]{		
		"028",
		"029"
	};		
	
	/// <summary>
	/// Unlike most player groups, this one and the switch-weapon group also carry a possibility
	/// value.
	/// </summary>
	public static int PLAYER_PICK_MONEY_SOUND_NUM = 1;
	public static float PLAYER_PICK_MONEY_SOUND_MIN_INTERVAL = 5F;
	public static float PLAYER_PICK_MONEY_SOUND_PLAY_POSSIBILITY = 0.3F;
	public static string[] PLAYER_PICK_MONEY_SOUND_RESOURCE_PATH = new string[AudioData.PLAYER_PICK_MONEY_SOUND_NUM];
	private static string[] PLAYER_PICK_MONEY_SOUND_RESOURCE_PATH_FILE_NAME = new string[1]{		
		"030"
	};
	
	public static int PLAYER_SWITCH_WEAPON_SOUND_NUM = 1;
	public static float PLAYER_SWITCH_WEAPON_SOUND_MIN_INTERVAL = 5F;
	public static float PLAYER_SWITCH_WEAPON_SOUND_PLAY_POSSIBILITY = 0.3F;
	public static string[] PLAYER_SWITCH_WEAPON_SOUND_RESOURCE_PATH = new string[AudioData.PLAYER_SWITCH_WEAPON_SOUND_NUM];
	private static string[] PLAYER_SWITCH_WEAPON_SOUND_RESOURCE_PATH_FILE_NAME = new string[1]{		
		"031"
	};
		
	/// <summary>
	/// The ids 0 to 15 index UI_SOUND_RESOURCE_PATH, so UI_SOUND_NUM matches its length.
	/// </summary>
	public static int UI_SOUND_NUM = 16;
	public static int UI_CLICK_SOUND_ID = 0;
	public static int UI_BACK_SOUND_ID = 1;
	public static int UI_GENERAL_BUY_SOUND_ID = 2;
	public static int UI_WEAPON_EQUIP_SOUND_ID = 3;
	public static int UI_WEAPON_SWITCH_SOUND_ID = 4;
	public static int UI_ENTER_LEVEL_1_SOUND_ID = 5;
	public static int UI_ENTER_LEVEL_2_SOUND_ID = 6;
	public static int UI_ENTER_LEVEL_3_SOUND_ID = 7;
	public static int UI_CHANGE_DECORATOR_SOUND_ID = 8;
	public static int UI_CHANGE_COSTUME_SOUND_ID = 9;
	public static int UI_BUY_COSTUME_SOUND_ID = 10;
	public static int UI_NOT_CHARGE_SOUND_ID = 11;
	public static int UI_CHARGE_FINISHED_SOUND_ID = 12;
	public static int UI_REMIND_CHARGE_SOUND_ID = 13;
	public static int UI_PLEASE_CHARGE_SOUND_ID = 14;
	public static int UI_SNAP_SHOOT_SOUND_ID = 15;
    /// <summary>
    /// Sized with the literal 16 rather than UI_SOUND_NUM, so adding a UI sound means changing
    /// both, the id list, and the file-name array together.
    /// </summary>
    public static string[] UI_SOUND_RESOURCE_PATH = new string[16];
	/// <summary>
	/// Indices 0 to 4 and 15 are full paths used as they are. Indices 5 to 14 are voice file names
	/// that receive the voice prefix. For example, UI_ENTER_LEVEL_1_SOUND_ID = 5 maps to "004",
	/// which becomes "Audio/Sound/CV_CN/004" under the Chinese state.
	/// </summary>
	private static string[] UI_SOUND_RESOURCE_PATH_FILE_NAME = new string[16] {
		"Audio/Sound/UI/UIClick",
		"Audio/Sound/UI/UIBack",
		"Audio/Sound/UI/GeneralBuy",
		"Audio/Sound/UI/WeaponEquip",
		"Audio/Sound/UI/UIWeaponSwitch",
		"004",
		"005",
		"006",
		"007",
		"008",
		"036",
		"037",
		"038",
		"039",
		"040",
		"Audio/Sound/UI/UISnapShoot"
	};

	/// <summary>
	/// Chooses a prefix by comparing state with AudioGeneralLogic.CV_CHINESE and CV_JAPANESE; any
	/// other value, including an unrecognized one, falls through to CV_ORG_JP_PREFIX. Every
	/// voice-based entry is then overwritten, so a later call switches language in place. The
	/// arrays keep their identity, so code holding an array reference sees the new paths.
	/// </summary>
	public static void SetCVState(int state) {
        // The null start value never survives, because every branch of the if chain assigns a
        // prefix.
        string basePath = null;
        if (state == AudioGeneralLogic.CV_CHINESE)
            basePath = CV_CN_PREFIX;
        else if (state == AudioGeneralLogic.CV_JAPANESE)
            basePath = CV_JP_PREFIX;
        else
            basePath = CV_ORG_JP_PREFIX;
        // Each loop is bounded by the private file-name list and writes into the public array of
        // the same group. RuntimeServices.op_Addition is given the prefix and the short name to
        // build each full path.
        for (int i = 0; i < NEW_NPC_SOUND_RESOURCE_PATH_FILE_NAME.Length; i++)
            NEW_NPC_SOUND_RESOURCE_PATH[i] = RuntimeServices.op_Addition(basePath, NEW_NPC_SOUND_RESOURCE_PATH_FILE_NAME[i]);
        for (int i = 0; i < NEW_NPC_CROWD_SOUND_RESOURCE_PATH_FILE_NAME.Length; i++)
            NEW_NPC_CROWD_SOUND_RESOURCE_PATH[i] = RuntimeServices.op_Addition(basePath, NEW_NPC_CROWD_SOUND_RESOURCE_PATH_FILE_NAME[i]);
        for (int i = 0; i < COMBO_SOUND_RESOURCE_PATH_FILE_NAME.Length; i++)
            COMBO_SOUND_RESOURCE_PATH[i] = RuntimeServices.op_Addition(basePath, COMBO_SOUND_RESOURCE_PATH_FILE_NAME[i]);
        for (int i = 0; i < PLAYER_FIRST_HIT_SOUND_RESOURCE_PATH_FILE_NAME.Length; i++)
            PLAYER_FIRST_HIT_SOUND_RESOURCE_PATH[i] = RuntimeServices.op_Addition(basePath, PLAYER_FIRST_HIT_SOUND_RESOURCE_PATH_FILE_NAME[i]);
        for (int i = 0; i < PLAYER_HIT_SOUND_RESOURCE_PATH_FILE_NAME.Length; i++)
            PLAYER_HIT_SOUND_RESOURCE_PATH[i] = RuntimeServices.op_Addition(basePath, PLAYER_HIT_SOUND_RESOURCE_PATH_FILE_NAME[i]);
        for (int i = 0; i < PLAYER_DIE_SOUND_RESOURCE_PATH_FILE_NAME.Length; i++)
            PLAYER_DIE_SOUND_RESOURCE_PATH[i] = RuntimeServices.op_Addition(basePath, PLAYER_DIE_SOUND_RESOURCE_PATH_FILE_NAME[i]);
        for (int i = 0; i < PLAYER_WIN_SOUND_RESOURCE_PATH_FILE_NAME.Length; i++)
            PLAYER_WIN_SOUND_RESOURCE_PATH[i] = RuntimeServices.op_Addition(basePath, PLAYER_WIN_SOUND_RESOURCE_PATH_FILE_NAME[i]);
        for (int i = 0; i < PLAYER_AMMO_EMPTY_SOUND_RESOURCE_PATH_FILE_NAME.Length; i++)
            PLAYER_AMMO_EMPTY_SOUND_RESOURCE_PATH[i] = RuntimeServices.op_Addition(basePath, PLAYER_AMMO_EMPTY_SOUND_RESOURCE_PATH_FILE_NAME[i]);
        for (int i = 0; i < PLAYER_AMMO_CHARGE_SOUND_RESOURCE_PATH_FILE_NAME.Length; i++)
            PLAYER_AMMO_CHARGE_SOUND_RESOURCE_PATH[i] = RuntimeServices.op_Addition(basePath, PLAYER_AMMO_CHARGE_SOUND_RESOURCE_PATH_FILE_NAME[i]);
        for (int i = 0; i < PLAYER_HP_CHARGE_SOUND_RESOURCE_PATH_FILE_NAME.Length; i++)
            PLAYER_HP_CHARGE_SOUND_RESOURCE_PATH[i] = RuntimeServices.op_Addition(basePath, PLAYER_HP_CHARGE_SOUND_RESOURCE_PATH_FILE_NAME[i]);
        for (int i = 0; i < PLAYER_PICK_MONEY_SOUND_RESOURCE_PATH_FILE_NAME.Length; i++)
            PLAYER_PICK_MONEY_SOUND_RESOURCE_PATH[i] = RuntimeServices.op_Addition(basePath, PLAYER_PICK_MONEY_SOUND_RESOURCE_PATH_FILE_NAME[i]);
        for (int i = 0; i < PLAYER_SWITCH_WEAPON_SOUND_RESOURCE_PATH_FILE_NAME.Length; i++)
            PLAYER_SWITCH_WEAPON_SOUND_RESOURCE_PATH[i] = RuntimeServices.op_Addition(basePath, PLAYER_SWITCH_WEAPON_SOUND_RESOURCE_PATH_FILE_NAME[i]);
        // The bound 5 matches the five full UI paths at indices 0 to 4, which are copied without a
        // prefix. Moving a full-path entry out of that range would wrongly give it a prefix in the
        // next loop.
        for (int i = 0; i < 5; i++)
            UI_SOUND_RESOURCE_PATH[i] = UI_SOUND_RESOURCE_PATH_FILE_NAME[i];
        // Stopping at Length - 1, which is 15, covers indices 5 to 14, the voice-based UI entries,
        // and leaves the last slot for the line below.
        for (int i = 5; i < UI_SOUND_RESOURCE_PATH_FILE_NAME.Length - 1; i++)
            UI_SOUND_RESOURCE_PATH[i] = RuntimeServices.op_Addition(basePath, UI_SOUND_RESOURCE_PATH_FILE_NAME[i]);
        // The last slot, UI_SNAP_SHOOT_SOUND_ID = 15, holds a full path and is copied without a
        // prefix.
        UI_SOUND_RESOURCE_PATH[UI_SOUND_RESOURCE_PATH_FILE_NAME.Length - 1] = UI_SOUND_RESOURCE_PATH_FILE_NAME[UI_SOUND_RESOURCE_PATH_FILE_NAME.Length - 1];
	}
}
