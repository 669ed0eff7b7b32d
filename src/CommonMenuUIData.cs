/*
 * Holds the shared look-and-feel constants for the menu and store screens, plus helpers that write
 * localized or literal strings into Unity TextMesh components. The constants are public static
 * fields: colors, resource paths, star-animation numbers, per-aspect-ratio layout numbers, and
 * integer text IDs that the helpers pass to LocalizationGeneralLogicData.GetTextByID. Each Setup
 * helper reads the TextMesh on the given Transform. Only when the shown string differs does it
 * assign the new string and swap font and renderer material according to GlobalVars.GAME_LANGUAGE.
 * Most of the helpers then tint the material's _Color, and the two ShowWebview overloads forward
 * straight to WebviewManager.ShowWebview.
 */
#pragma warning disable 0219
using UnityEngine;
using System;

/// <summary>
/// Every member is static, so instances carry no state and all callers share one copy of each
/// value. None of the fields is readonly or const, so any code may reassign one at runtime and
/// later reads see the change. STAR_FLASH_HOLD_TIME has no initializer and reads as 0f until
/// something assigns it. Layout ints come in sets per aspect ratio. The scroller box spans 480 -
/// (-140) = 620 by 203 - (-174) = 377 at 3:2, 708 by 377 at 16:9, and 652 by 267 - (-238) = 505 at
/// 4:3, with the left edge at -140 in all three.
/// </summary>
[Serializable]
public class CommonMenuUIData
{
    // 特效閃爍周期。
    [NonSerialized]
    public static float STAR_FLASH_HOLD_TIME ;
    
    /// <summary>
    /// Colors are RGBA with each channel from 0 to 1, and every color here has alpha 1, so all are
    /// fully opaque. GREY_COLOR_1 is an even 0.2 on its three color channels.
    /// </summary>
    [NonSerialized]
    public static Color GREY_COLOR_1  = new Color( 0.2f , 0.2f , 0.2f , 1f );
    [NonSerialized]
    public static Color BLUE_COLOR_1  = new Color( 0.275f , 0.667f , 0.953f , 1f );
    [NonSerialized]
    public static Color BLUE_COLOR_2 = new Color(0.8f, 0.9f, 1f, 1f);
    [NonSerialized]
    public static Color ORANGE_COLOR_1 = new Color( 0.988f , 0.671f , 0.012f , 1f );
    [NonSerialized]
    public static Color PINK_COLOR_1  = new Color( 1f , 0.58f, 0.796f , 1f );
    [NonSerialized]
    public static Color PINK_COLOR_2 = new Color(1f, 0.9f, 0.95f, 1f);
    /// <summary>
    /// BLACK_COLOR_1 is the tint that the button helper and the back-title helpers below write to
    /// _Color at the end of every call.
    /// </summary>
    [NonSerialized]
    public static Color BLACK_COLOR_1  = new Color( 0f , 0f , 0f , 1f );
    /// <summary>
    /// WHITE_COLOR_1 is pure opaque white, and the front-title and skill-description helpers use it
    /// as their final tint.
    /// </summary>
    [NonSerialized]
    public static Color WHITE_COLOR_1 = new Color(1f, 1f, 1f, 1f);
    /// <summary>
    /// Channels are given as 0-255 byte values divided by 255. The f suffix keeps the division in
    /// floating point, because 252 / 255 in integer math would be 0. Here 252f / 255f is about
    /// 0.988.
    /// </summary>
    [NonSerialized]
    public static Color WHITE_COLOR_2 = new Color(252f / 255f, 212f / 255f, 222f / 255f, 1f);
    [NonSerialized]
    public static Color RED_COLOR_1  = new Color( 1f , 0.066f , 0.196f , 1f );
    [NonSerialized]
    public static Color RED_COLOR_2  = new Color( 0.945f , 0.133f , 0.522f , 1f );
    /// <summary>
    /// Uses the same byte-over-255 form: 99f / 255f is about 0.388 and 3f / 255f is about 0.012,
    /// giving a dark, opaque red.
    /// </summary>
    [NonSerialized]
    public static Color RED_COLOR_3 = new Color(99f/255f , 3f/255f , 25f/255f , 1f);
    
    /// <summary>
    /// Resource paths are slash-separated and carry no file extension, the same form as the font
    /// paths the helpers below hand to Resources.Load.
    /// </summary>
    [NonSerialized]
    public static string  FRAME_MARK_RESOURCES_PATH ="Menus/Store/FrameMark";
    /// <summary>
    /// A three-component vector whose z of -0.01 matches the z of every entry in
    /// UPGRADE_STAR_START_POS.
    /// </summary>
    [NonSerialized]
    public static Vector3 FRAME_MARK_RECT_VECTOR = new Vector3( 110 ,70 , -0.01f );
    [NonSerialized]
    public static string  FREE_COIN_DIALOG_RESOURCES_PATH= "Menus/Store/FreeCoinDialog" ;
    /// <summary>
    /// The store dialog paths share the Menus/Store prefix. The stamina, daily bonus, setup,
    /// level-up and loading-wheel paths below sit under Menus/MapV2.
    /// </summary>
    [NonSerialized]
    public static string  CHARGE_POP_UP_RESOURCES_PATH ="Menus/Store/ChargeDialog";
    // 商城IAP提示窗口资源路径
    [NonSerialized]
    public static string CHARGE_IAP_POP_UP_RESOURCES_PATH = "Menus/Store/ChargeIAPDialog";
    // 充能弹窗资源路径
    [NonSerialized]
    public static string CHARGE_STAMINA_POP_UP_RESOURCE_PATH = "Menus/MapV2/ChargeStaminaDialog";

    [NonSerialized]
    public static string DAILY_BONUS_DIALOG_RESOURCE_PATH = "Menus/MapV2/DailyBonusDialog";

    [NonSerialized]
    public static string SETUP_DIALOG_RESOURCE_PATH = "Menus/MapV2/SetupDialog";

    [NonSerialized]
    public static string LEVEL_UP_DIALOG_RESOURCE_PATH = "Menus/MapV2/LevelUpDialog";

    [NonSerialized]
    public static string LOADING_WHEEL_RESOURCE_PATH = "Menus/MapV2/LoadingWheel";

    [NonSerialized]
    public static string IAP_STATUS_TEXT_RESOURCE_PATH = "Menus/Store/IAPStatusText" ;
    [NonSerialized]
    public static string HINT_BUBBLE_RESOURCE_PATH = "Menus/Store/HintBubble" ;
    
    
    [NonSerialized]
    public static int OBJECT_ICON_TYPE_NUM = 1 ;
    [NonSerialized]
    public static int WEAPON_ICON_TYPE     = 1 ;
    
    [NonSerialized]
    public static string UPGRADE_STAR_UP_RESOURCE_PATH   = "Menus/Store/StarUp" ;
    [NonSerialized]
    public static string UPGRADE_STAR_DOWN_RESOURCE_PATH = "Menus/Store/StarDown" ;
    
    /// <summary>
    /// Holds ten positions, the same count as UPGRADE_STAR_INTERVAL, so one index from 0 to 9 stays
    /// in range for both arrays. Entries 0 and 1 sit at the origin. From entry 2 onward, y stays at
    /// -25 while x falls from 165 to -19.
    /// </summary>
    [NonSerialized]
    public static Vector3[] UPGRADE_STAR_START_POS = { new Vector3( 0   ,  0  , -0.01f )  , new Vector3( 0   ,  0  , -0.01f )   ,  new Vector3( 165 , -25 , -0.01f ) , 
                                 new Vector3( 130 , -25 , -0.01f )  , new Vector3( 100 , -25 , -0.01f )   ,  new Vector3( 70  , -25 , -0.01f ) , 
                                 new Vector3( 40  , -25 , -0.01f )  , new Vector3(  10 , -25 , -0.01f )   ,  new Vector3(  0  , -25 , -0.01f ) ,
                                 new Vector3( -19 , -25 , -0.01f )  };
                                 
    /// <summary>
    /// Entries 0 and 1 are 0, matching the origin positions at the same indices in
    /// UPGRADE_STAR_START_POS, and from index 2 the values shrink from 75 to 53. The last element
    /// is written as the int literal 53, which becomes 53f when the float array is built.
    /// STAR_FLASH_COLOR below is white with alpha 0, that is fully transparent, and
    /// STAR_FLASH_TIMES is 9999.
    /// </summary>
    [NonSerialized]
    public static float[] UPGRADE_STAR_INTERVAL = { 0f  , 0f  , 75f , 70f , 65f , 60f , 60f , 60f , 55f , 53 };
    
    // 星星 : 粉紅色 ,白色 ,漸增
    [NonSerialized]
    public static Color STAR_FLASH_COLOR = new Color(1f, 1f, 1f, 0f);
    
    // 星星 : 由亮變暗的時間
    [NonSerialized]
    public static float STAR_FLASH_UP_TIME = 0.5f ;
    // 星星 : 由暗變亮的時間
    [NonSerialized]
    public static float STAR_FLASH_DOWN_TIME = 0.5f ;
    // 星星 : 閃爍次數
    [NonSerialized]
    public static int STAR_FLASH_TIMES = 9999 ;
    
    // --------( 3 : 2 解析度 的位置  , 大小 )--------
    // slot positionX
    [NonSerialized]
    public static  int SLOT_POSITION_X_3_2 = 300 ;
    // slot positionY
    [NonSerialized]
    public static  int SLOT_POSITION_Y_3_2   = -280 ;
    // ----------( 4 : 3 解析度 的位置  )----------
    // slot positionX
    [NonSerialized]
    public static int SLOT_POSITION_X_4_3  = 316 ;
    // slot positionY
    [NonSerialized]
    public static  int SLOT_POSITION_Y_4_3 = -312 ;
    // ----------( 3 : 2 解析度 的 element 大小  )----------
    // element 寬
    [NonSerialized]
    public static int ELEMENT_WIDTH_3_2  = 289 ;
    // element 高
    [NonSerialized]
    public static int ELEMENT_HEIGHT_3_2 = 204 ;
    
    // ----------( 4 : 3 解析度 的 element 大小  )----------
    // element 寬
    [NonSerialized]
    public static int ELEMENT_WIDTH_4_3  = 301 ;
    // element 高
    [NonSerialized]
    public static int ELEMENT_HEIGHT_4_3 = 236 ;
    
    // ----------( 3 : 2 解析度 的 scroller 大小  )----------
    // scroller left X
    [NonSerialized]
    public static int SCROLLER_LEFT_X_3_2  = -140 ;
    // scroller right X
    [NonSerialized]
    public static int SCROLLER_RIGHT_X_3_2  = 480 ;
    // scroller top Y 
    [NonSerialized]
    public static int SCROLLER_TOP_Y_3_2 = 203 ;
    // scroller bottom Y
    [NonSerialized]
    public static int SCROLLER_BOTTOM_Y_3_2 = -174 ;
    
    // ----------( 16 : 9 解析度 的 scroller 大小  )----------
    // scroller left X
    [NonSerialized]
    public static int SCROLLER_LEFT_X_16_9 = -140 ;
    // scroller right X
    [NonSerialized]
    public static int SCROLLER_RIGHT_X_16_9 = 568 ;
    // scroller top Y
    [NonSerialized]
    public static int SCROLLER_TOP_Y_16_9 = 203 ;
    // scroller bottom Y
    [NonSerialized]
    public static int SCROLLER_BOTTOM_Y_16_9 = -174 ;
    
    // ----------( 4 : 3 解析度 的 scroller 大小  )----------
    // scroller left X
    [NonSerialized]
    public static int SCROLLER_LEFT_X_4_3 = -140 ;
    // scroller right X
    [NonSerialized]
    public static int SCROLLER_RIGHT_X_4_3 = 512 ;
    // scroller top Y
    [NonSerialized]
    public static int SCROLLER_TOP_Y_4_3 = 267 ;
    // scroller bottom Y
    [NonSerialized]
    public static int SCROLLER_BOTTOM_Y_4_3  = -238 ;
    
    
    // <store ui text id>
    // store按鈕
    [NonSerialized]
    public static int STORE_BUTTON_TEXT_ID               = 1;
    // PVP按鈕
    [NonSerialized]
    public static int PVP_BUTTON_TEXT_ID                 = 2;
    // 返回按鈕
    [NonSerialized]
    public static int BACK_BUTTON_TEXT_ID                = 3;
    // 升級按鈕
    [NonSerialized]
    public static int UPGRADE_BUTTON_TEXT_ID             = 4;
    // 裝備按鈕
    [NonSerialized]
    public static int EQUIP_BUTTON_TEXT_ID               = 5;
    
    // ok按鈕
    [NonSerialized]
    public static int OK_BUTTON_TEXT_ID                  = 6 ;
    // buy按鈕
    [NonSerialized]
    public static int BUY_BUTTON_TEXT_ID                 = 7 ;
    //  getOn按鈕
    [NonSerialized]
    public static int GET_ON_BUTTON_TEXT_ID              = 8 ;
    // takeOff按鈕
    [NonSerialized]
    public static int TAKE_OFF_BUTTON_TEXT_ID            = 9;
    // tryOn按鈕
    [NonSerialized]
    public static int TRY_ON_BUTTON_TEXT_ID              = 10;
    // Equiped按鈕
    [NonSerialized]
    public static int EQUIPED_BUTTON_TEXT_ID             = 11;
    // Owned按鈕
    [NonSerialized]
    public static int OWNED_BUTTON_TEXT_ID               = 12;
    
    // Power文字
    [NonSerialized]
    public static int POWER_TEXT_ID                      = 13;
    // hardCoin文字
    [NonSerialized]
    public static int HARD_COIN_TEXT_ID                  = 14;
    // softCoin文字
    [NonSerialized]
    public static int SOFT_COIN_TEXT_ID                  = 15;
    // moneySymble文字
    [NonSerialized]
    public static int MONEY_SYMBLE_TEXT_ID               = 16;
    // dmg文字
    [NonSerialized]
    public static int DMG_TEXT_ID                        = 17;
    // dps文字
    [NonSerialized]
    public static int SPD_TEXT_ID                        = 18;
    // ammo文字
    [NonSerialized]
    public static int AMMO_TEXT_ID                       = 19;
	// freeze文字
	[NonSerialized]
	public static int FREEZE_TEXT_ID					 = 379;
	// burn文字   
	[NonSerialized]
	public static int	BURN_TEXT_ID						 = 380 ;
	// heal文字
	[NonSerialized]
	public static int	HEAL_TEXT_ID					     = 381 ;
	// throw a文字
	[NonSerialized]
	public static int	THROW_A_HP_TEXT_ID					= 382 ;
	// last文字（技能描述中 投掷炸弹的次数 ）
	[NonSerialized]
	public static int 	THROW_A_LAST_TEXT_ID				 = 383 ;
	// % ,dps文字
	[NonSerialized]
	public static int	THROW_D_PERCENT_TEXT_ID				= 384 ;
	

    
    // 配置场景界面的引用object
    [NonSerialized]
    public static int   LEVEL_PLAY_TEXT_ID                 = 20;
    /// <summary>
    /// Text IDs are int keys that the helpers below pass to
    /// LocalizationGeneralLogicData.GetTextByID to fetch the string for the current language. Each
    /// text ID declared in this class is distinct, but the IDs do not rise through the file. The
    /// run 20 to 30 sits here and 312 to 324 follow, while the stat IDs 379 to 384 appear earlier
    /// among 13 to 19.
    /// </summary>
    [NonSerialized]
    public static int   CHARGE_STAMINA_TEXT_ID           = 21;
    [NonSerialized]
    public static int   CHARGE_HARD_COIN_TO_STORE_TEXT_ID = 22;
    [NonSerialized]
    public static int   CHARGE_SOFT_COIN_TO_STORE_TEXT_ID = 23;
    [NonSerialized]
    public static int   LEVEL_UP_TEXT_ID                  = 24;
    [NonSerialized]
    public static int   REFILLED_TEXT_ID                 = 25;

    // <ui text id>="游戏暂停界面"
    // 暂停弹出界面文字
    [NonSerialized]
    public static int   IN_LEVEL_PAUSE_TEXT_ID              = 26;
    // 继续游戏按钮
    [NonSerialized]
    public static int   IN_LEVEL_RESUME_TEXT_ID             = 27;
    // 退出游戏按钮
    [NonSerialized]
    public static int   IN_LEVEL_QUIT_TEXT_ID              = 28;
    // 退出本关需消耗体力
    [NonSerialized]
    public static int   LEVEL_COST_STAMINA_TEXT_ID         = 29;
    // 取消按钮
    [NonSerialized]
    public static int   IN_LEVEL_CANCEL_TEXT_ID            = 30;
    // </ui text id>

    // in level infinit end ui text id
    // 增加修改显示信息 
    [NonSerialized]
    public static int   INFINITE_SCORE_END_TEXT_ID          = 312;
    // 记录
    [NonSerialized]
    public static int   INFINITE_RECORD_END_TEXT_ID         = 313;
    // 排行
    [NonSerialized]
    public static int   INFINITE_RANK_TEXT_ID               = 314;
    // 无尽处退出
    [NonSerialized]
    public static int   LEVEL_INFINITE_END_TEXT_ID          = 315;


    // exit game confirm ui
    [NonSerialized]
    public static int EXIT_GAME_CONFIRM                     = 316;
    /// <summary>
    /// The exit confirm prompt and its yes and no answers take the three consecutive IDs 316 to
    /// 318.
    /// </summary>
    [NonSerialized]
    public static int EXIT_GAME_CONFIRM_YES                 = 317;
    [NonSerialized]
    public static int EXIT_GAME_CONFIRM_NO                  = 318;

    // daily award bonus
    [NonSerialized]
    public static int DAILY_AWARD_TEXT_ID                   = 319;
    /// <summary>
    /// The daily award names have no _TEXT_ID suffix but continue the same numbering, 319 to 324,
    /// right after the exit prompt.
    /// </summary>
    [NonSerialized]
    public static int DAILY_AWARD_DAY                       = 320;
    [NonSerialized]
    public static int DAILY_AWARD_TODAY                     = 321;
    [NonSerialized]
    public static int DAILY_AWARD_HARD                      = 322;
    [NonSerialized]
    public static int DAILY_AWARD_SOFT                      = 323;
    [NonSerialized]
    public static int DAILY_AWARD_REVIVE                    = 324;

    // ----------( 游戏通关界面 ui text id)----------
    // 胜利
    [NonSerialized]
    public static int LEVEL_WIN_TEXT_ID                    = 351;
    // 失败
    [NonSerialized]
    public static int LEVEL_LOSE_TEXT_ID                   = 352;
    // 继续按钮
    [NonSerialized]
    public static int LEVEL_END_CONTINUE_TEXT_ID           = 353;

    // -----ui text 更新為資料表------
    [NonSerialized]
    public static int SETUP_TITLE_TEXT_ID                  = 354;
    /// <summary>
    /// The setup dialog pairs on and off IDs: sound is 355/356 and music is 357/358, while blood
    /// has off at 359 before on at 360.
    /// </summary>
    [NonSerialized]
    public static int SOUND_ON_TEXT_ID                     = 355;
    [NonSerialized]
    public static int SOUND_OFF_TEXT_ID                    = 356;
    [NonSerialized]
    public static int MUSIC_ON_TEXT_ID                     = 357;
    [NonSerialized]
    public static int MUSIC_OFF_TEXT_ID                    = 358;
    [NonSerialized]
    public static int BLOOD_OFF_TEXT_ID                    = 359;
    [NonSerialized]
    public static int BLOOD_ON_TEXT_ID                    = 360;
    [NonSerialized]
    public static int FRAME_REC_TEXT_ID                    = 361;
    [NonSerialized]
    public static int FRAME_SALE_TEXT_ID                   = 362;
    [NonSerialized]
    public static int FRAME_NEW_TEXT_ID                    = 363;
    [NonSerialized]
    public static int SAVEME_TEXT_ID                       = 364;
    [NonSerialized]
    public static int FREE_TEXT_ID                         = 365;
    [NonSerialized]
    public static int DAILY_BONUS_TEXT_ID                  = 366;
    [NonSerialized]
    public static int DAILY_BONUS_CHECK_IT_TEXT_ID         = 367;
    /// <summary>
    /// IN_LEVEL_CHARGE_TEXT_ID is 530, out of step with the 354 to 370 neighbors declared around
    /// it, so scanning for the next free number cannot rely on declaration order.
    /// </summary>
    [NonSerialized]
    public static int IN_LEVEL_CHARGE_TEXT_ID              = 530;
    [NonSerialized]
    public static int PRICE_TEXT_FOR_91_TEXT_ID            = 368;

    // 任意类型计费不可用的message
    [NonSerialized]
    public static int IAP_UNAVAILABLE_TEXT_ID              = 369;
    // 计费验证通过，未收到Apple返回结果时候的message
    [NonSerialized]
    public static int IAP_VERIFICATION_UNAVAILABLE_TEXT_ID = 1200;
    // IAP进入时候的message
    [NonSerialized]
    public static int IAP_CONNECT_TEXT_ID                  = 370;

    //瞎摸免费硬币 
    [NonSerialized]
    public static int MEDLE_TAKE_TEXT_ID                   = 371;
    [NonSerialized]
    public static int TAKE_BUTTON_TEXT_ID                  = 372;
    [NonSerialized]
    public static int FREE_HARDCOIN_INSTRUCTION_TEXT_ID    = 373;
    [NonSerialized]
    public static int FREE_COIN_TAKEN_TEXT_ID              = 374;
    [NonSerialized]
    public static int FREE_COIN_NOT_TAKEN_TEXT_ID          = 375;
    [NonSerialized]
    public static int OFF_LINE_TEXT_ID                     = 376;

    /// <summary>
    /// The voice options are split: CV_CN and CV_OFF take 377 and 378, while the two Japanese
    /// options take 385 and 386, after the 379 to 384 block.
    /// </summary>
    [NonSerialized]
    public static int CV_CN_TEXT_ID                        = 377;
    [NonSerialized]
    public static int CV_OFF_TEXT_ID                       = 378;
    [NonSerialized]
    public static int CV_JP_TEXT_ID                        = 385;
    [NonSerialized]
    public static int CV_ORG_JP_TEXT_ID                    = 386 ;

    // network in level pause ui
    [NonSerialized]
    public static int IN_NETWORK_LEVEL_PAUSE_TEXT_ID       = 630;
    /// <summary>
    /// The network pause and lobby strings run from 630 to 639 without gaps.
    /// </summary>
    [NonSerialized]
    public static int IN_NETWORK_LEVEL_PAUSE_ALERT_TEXT_ID = 631;
    [NonSerialized]
    public static int IN_NETWORK_LEVEL_PLAYER_NAME_TEXT_ID = 632;
    [NonSerialized]
    public static int IN_NETWORK_LEVEL_ROOM_NAME_TEXT_ID   = 633;
    [NonSerialized]
    public static int IN_NETWORK_LEVEL_CREATE_ROOM_TEXT_ID = 634;
    [NonSerialized]
    public static int IN_NETWORK_LEVEL_QUICK_JOIN_TEXT_ID  = 635;
    [NonSerialized]
    public static int IN_NETWORK_LEVEL_GO_TEXT_ID          = 636;
    [NonSerialized]
    public static int IN_NETWORK_WAITING_PLAYER_TEXT_ID    = 637;
    [NonSerialized]
    public static int IN_NETWORK_ESCAPE_TEXT_ID            = 638;
    [NonSerialized]
    public static int IN_NETWORK_SURVIVAL_TEXT_ID          = 639;

    // IAP
    [NonSerialized]
    public static int IAP_ALERT_TITLE_TEXT                 = 610;
    /// <summary>
    /// The IAP alert strings use 610 to 613, below the network block even though they are declared
    /// after it.
    /// </summary>
    [NonSerialized]
    public static int IAP_LOCAL_VERIFY_FAILED_MESSAGE_TEXT = 611;
    [NonSerialized]
    public static int IAP_SERVER_VERIFY_FAILED_MESSAGE_TEXT= 612;
    [NonSerialized]
    public static int IAP_ALERT_OK_TEXT                    = 613;

    // Data Synced UI
    [NonSerialized]
    public static int DATA_SYNCED_TEXT_ID                  = 640;
    [NonSerialized]
    public static int DATA_SYNCED_FAILED_TEXT_ID           = 641;

    // Data Overwirte UI
    [NonSerialized]
    public static int DATA_OVERWRITE_TEXT_ID               = 642;
    /// <summary>
    /// The overwrite prompts come in two sets. The first uses 642 to 649. The second uses 650 to
    /// 656 and adds separate history and current entries on the not-overwrite side.
    /// </summary>
    [NonSerialized]
    public static int DATA_OVERWRITE_OK_TEXT_ID            = 643;
    [NonSerialized]
    public static int DATA_OVERWRITE_CANCEL_TEXT_ID        = 644;
    [NonSerialized]
    public static int DATA_NOT_OVERWRITE_TEXT_ID           = 645;
    [NonSerialized]
    public static int DATA_NOT_OVERWRITE_OK_TEXT_ID        = 646;
    [NonSerialized]
    public static int DATA_NOT_OVERWRITE_CANCEL_TEXT_ID    = 647;
    [NonSerialized]
    public static int DATA_OVERWRITE_TITLE_TEXT_ID         = 648;
    [NonSerialized]
    public static int DATA_NOT_OVERWRITE_TITLE_TEXT_ID     = 649;

    [NonSerialized]
    public static int DATA_OVERWRITE_2_TEXT_ID             = 650;
    [NonSerialized]
    public static int DATA_OVERWRITE_OK_2_TEXT_ID          = 651;
    [NonSerialized]
    public static int DATA_OVERWRITE_CANCEL_2_TEXT_ID      = 652;
    [NonSerialized]
    public static int DATA_NOT_OVERWRITE_2_HISTORY_TEXT_ID = 653;
    [NonSerialized]
    public static int DATA_NOT_OVERWRITE_2_CURRENT_TEXT_ID = 654;
    [NonSerialized]
    public static int DATA_NOT_OVERWRITE_OK_2_TEXT_ID      = 655;
    [NonSerialized]
    public static int DATA_NOT_OVERWRITE_CANCEL_2_TEXT_ID  = 656;

    //Black List Alert
    [NonSerialized]
    public static int BLACK_LIST_ALERT_TITLE_TEXT_ID  = 660;
    /// <summary>
    /// 660 and 661 form the black list alert, and the network status block resumes at 662.
    /// </summary>
    [NonSerialized]
    public static int BLACK_LIST_ALERT_OK_TEXT_ID     = 661;
    //Network Status UI
    [NonSerialized]
    public static int NETWORK_STATUS_TITLE_OK_TEXT_ID           = 662;
    [NonSerialized]
    public static int NETWORK_STATUS_NOT_TEXT_ID                = 663;
    [NonSerialized]
    public static int NETWORK_STATUS_LIMITED_TEXT_ID            = 664;
    [NonSerialized]
    public static int NETWORK_CONNECTION_FAILED_TEXT_ID         = 665;
    [NonSerialized]
    public static int NETWORK_MASTER_SERVER_CONNECTION_FAILED_TEXT_ID = 666;
    [NonSerialized]
    public static int NETWORK_SERVER_CONNECTION_FAILED_TEXT_ID  = 667;
    [NonSerialized]
    public static int NETWORK_WAIT_FOR_SERVER_START_TEXT_ID     = 668;
    [NonSerialized]
    public static int NETWORK_LOBBY_PLAYER_UID_TEXT_ID          = 669;
    // Network Daily Mission
    [NonSerialized]
    public static int NETWORK_DAILY_MISSION_TITLE_TEXT_ID         = 670;
    [NonSerialized]
    public static int NETWORK_DAILY_MISSION_TEXT_ID               = 671;
    [NonSerialized]
    public static int NETWORK_DAILY_BONUS_NOT_FINISHED_TEXT_ID    = 672;
    [NonSerialized]
    public static int NETWORK_DAILY_BONUS_FINISHED_TEXT_ID        = 673;
    //Network Old user reward ui

    [NonSerialized]
    public static int OLD_USER_REWARD_TITLE_TEXT_ID               = 674;
    [NonSerialized]
    public static int OLD_USER_REWARD_TEXT_ID                     = 675;
    //Network LowLevel Alert
    [NonSerialized]
    public static int LOW_LEVEL_ALERT_TITLE_TEXT_ID               = 676;
    [NonSerialized]
    public static int LOW_LEVEL_ALERT_TEXT_ID                     = 677;
    [NonSerialized]
    public static int LOW_GAME_VERSION_TITLE_TEXT_ID              = 678;
    [NonSerialized]
    public static int LOW_GAME_VERSION_TEXT_ID                    = 679;
    [NonSerialized]
    public static int LOW_GAME_VERSION_OK_TEXT_ID                 = 680;
    //Network Verify Time Out Alert
    [NonSerialized]
    public static int IAP_VERIFY_TIME_OUT_TITLE_TEXT_ID           = 681;
    [NonSerialized]
    public static int IAP_VERIFY_TIME_OUT_TEXT_ID                 = 682;
     
    /// <summary>
    /// 683 closes the unbroken run that starts at 660 with the black list alert.
    /// </summary>
    [NonSerialized]
    public static int UPGRADE_IAP_CRACKED_TEXT_ID                   = 683;
     
    // ----------( 成就 ui text id)----------
    // 成就狀態(achievement current status)
    [NonSerialized]
    public static int ACHIEVEMENT_STATUS_TEXT_ID     = 799;
    // 成就點數(achievement point)
    [NonSerialized]
    public static int ACHIEVEMENT_POINT_TEXT_ID      = 800;
    // 成就完成(achievement completed)
    [NonSerialized]
    public static int ACHIEVEMENT_ACOMPLISHED_TEXT_ID= 900;
    // </achievement ui text id>

    // Network Select Buff UI
    [NonSerialized]
    public static int SELECT_BUFF_TITLE_TEXT_ID      = 1000;
    /// <summary>
    /// The select-buff title and body IDs are 1000 and 1010, so no ID between them is declared in
    /// this class.
    /// </summary>
    [NonSerialized]
    public static int SELECT_BUFF_UI_TEXT_ID         = 1010;
    
    // FIGHT死亡结算界面的文字
    [NonSerialized]
    public static int FIGHT_TEXT_ID               = 1015;
    
    // FIGHT天梯界面的文字 一共安排了1100-1200的文字编号
    [NonSerialized]
    public static int YOUR_ID_TEXT_ID                = 1100;
    /// <summary>
    /// The friend and ladder strings run from 1100 to 1127 without gaps, and the invite, share and
    /// system-message strings continue the same run up to 1153.
    /// </summary>
    [NonSerialized]
    public static int USE_ID_TEXT_ID                 = 1101;
    [NonSerialized]
    public static int INPUT_ID_TEXT_ID               = 1102;
    [NonSerialized]
    public static int CONNECTION_ERROR_TEXT_ID    = 1103;
    [NonSerialized]
    public static int INEXIST_ID_TEXT_ID             = 1104;
    [NonSerialized]
    public static int YOU_CANT_ADD_TEXT_ID           = 1105;
    [NonSerialized]
    public static int HE_CANT_ADD_TEXT_ID             = 1106;
    [NonSerialized]
    public static int PLEASE_RELAX_TEXT_ID          = 1107;
    [NonSerialized]
    public static int ALREADY_FRIEND_TEXT_ID       = 1108;
    [NonSerialized]
    public static int ADD_FRIEND_TEXT_ID            = 1109;
    [NonSerialized]
    public static int ACCEPT_FRIEND_TEXT_ID        = 1110;
    [NonSerialized]
    public static int IGNORE_FRIEND_TEXT_ID        = 1111;
    [NonSerialized]
    public static int DELETE_FRIEND_TEXT_ID          = 1112;
    [NonSerialized]
    public static int CHANGE_NICKNAME_TEXT_ID     = 1113;  
    [NonSerialized]
    public static int TOUCH_FRIEND_TEXT_ID      = 1114;
    [NonSerialized]
    public static int MYSELF_TEXT_ID      = 1115;
    
    //FIGHT天梯界面的文字 续
    [NonSerialized]
    public static int NO_NOTIFICATION_TEXT_ID = 1116;
	[NonSerialized]
    public static int INPUT_NAME_TEXT_ID = 1117;
    [NonSerialized]
    public static int ILLEGAL_CHAR_TEXT_ID = 1118;
    [NonSerialized]
    public static int COMFIRM_TEXT_ID = 1119;
    [NonSerialized]
    public static int SEND_SUCCESS_TEXT_ID = 1120;
    [NonSerialized]
    public static int ANSWER_FAIL_TEXT_ID = 1121;
    [NonSerialized]
    public static int WANT_TO_BE_YOUR_FRIEND_TEXT_ID = 1122;
    [NonSerialized]
    public static int ALREADY_REQ_TEXT_ID = 1123;
    [NonSerialized]
    public static int IN_BLACK_LIST_TEXT_ID = 1124;
    [NonSerialized]
    public static int FIGHTED_TEXT_ID = 1125;
    [NonSerialized]
    public static int IF_ADD_TEXT_ID = 1126;
    [NonSerialized]
    public static int ONLY_FRIEND_TEXT_ID = 1127;
    
    //微博相关文案
    [NonSerialized]
    public static int GET_INVITE_TEXT_ID = 1128;
    [NonSerialized]
    public static int UNLOCK_TEXT_ID = 1129;
    [NonSerialized]
    public static int INPUT_INVITE_TEXT_ID = 1130;
    [NonSerialized]
    public static int LEVEL_LOW_TEXT_ID = 1131;
    [NonSerialized]
    public static int SUCCESS_TEXT_ID = 1132;
    [NonSerialized]
    public static int NETWORK_ERROR_TEXT_ID = 1133;
    [NonSerialized]
    public static int INVITE_ERROR_TEXT_ID = 1134;
    [NonSerialized]
    public static int GET_TEXT_ID = 1135;
    //微博相关文案 续
    [NonSerialized]
    public static int HINT_INVITE_TEXT_ID = 1136;
    [NonSerialized]
    public static int MY_INVITE_TEXT_ID = 1137;
    [NonSerialized]
    public static int INVITE_MESSAGE_TEXT_ID = 1138;
    [NonSerialized]
    public static int WEIBO_CONTEXT_TEXT_ID = 1139;
    [NonSerialized]
    public static int ENTRY_TEXT_ID = 1140;
    [NonSerialized]
    public static int INVITE_AWARD_TEXT_ID = 1141;
    [NonSerialized]
    public static int TAKE_PHOTO_TEXT_ID = 1142;
    [NonSerialized]
    public static int SHARE_TEXT_ID = 1143;
    [NonSerialized]
    public static int YOURSELF_TEXT_ID = 1144;
    [NonSerialized]
    public static int INVITE_LEFT_TEXT_ID = 1145;
    [NonSerialized]
    public static int INVITE_RIGHT_TEXT_ID = 1146;
    //系统消息
    [NonSerialized]
    public static int SYSTEM_MESSAGE_TEXT_ID = 1147;
    [NonSerialized]
    public static int INVITE_AWARD_ERROR_TEXT_ID = 1148;
    [NonSerialized]
    public static int SHARE_PHOTO_TEXT_ID = 1149;
    [NonSerialized]
    public static int COMFIRM_DELETE_TEXT_ID = 1150;
    [NonSerialized]
    public static int WEIBO_SUCCESS_TEXT_ID = 1151;
    [NonSerialized]
    public static int TO_SHOW_TEXT_ID = 1152;
    
    /// <summary>
    /// 1153 is the highest value in the 1100 run declared here.
    /// </summary>
    [NonSerialized]
    public static int ANSWER_ADD_ERROR_TEXT_ID = 1153;
    // diffent language setup font

    // for button's textMesh
    public static void SetupStoreButtonText ( Transform  buttonTransform , int textID )
    {
        // Writes a localized label into a button and always ends with a black tint. GetComponent
        // with a type-name string returns a Component, and the as cast yields null if the
        // Transform has no TextMesh. In that case the following .text access throws
        // NullReferenceException.
        TextMesh currentTextMapping = buttonTransform.GetComponent ( "TextMesh" ) as TextMesh ;

        // Text, font and material are touched only when the looked-up string differs from what is
        // shown, so repeated calls with the same ID skip the font load. GetTextByID runs once for
        // the compare and again for the assignment. A language other than EN, CN or JP only throws
        // when this check passes.
        if (currentTextMapping.text.Equals (LocalizationGeneralLogicData.GetTextByID( textID )) == false )
        {
            // The text is assigned before the language check, so if the final else throws, the
            // mesh still holds the new string in its previous font.
            currentTextMapping.text = LocalizationGeneralLogicData.GetTextByID( textID );

            if (GlobalVars.GAME_LANGUAGE == GlobalVars.LANGUAGE_EN) 
            {

                // Resources.Load takes a path under a Resources folder without extension. If the
                // font is missing, the as cast gives null and reading .material after it throws.
                currentTextMapping.font 			= ( Resources.Load( "FontsV2/Helvetica" )  as Font ) ; 
                // A TextMesh draws its glyphs from its font's texture, so the renderer is switched
                // to the material of the font just set. Without this it would keep the old font's
                // material.
                buttonTransform.renderer.material 	= currentTextMapping.font.material ;

            } 
            else if (GlobalVars.GAME_LANGUAGE == GlobalVars.LANGUAGE_CN) 
            {
                // CN loads the msyhbd-Bold font and, unlike EN, also moves the label.
                currentTextMapping.font 			= (Resources.Load ("FontsV2/msyhbd-Bold") as Font);
                buttonTransform.renderer.material 	= currentTextMapping.font.material;
                // because font has different space, so re-set translation here
                int defaultTranslations 			= 2 ;
                Vector3 tempVec = buttonTransform.localPosition ;
                // y is set to an absolute 2 rather than offset, so repeated calls leave the label
                // at the same height. x and z keep their values because localPosition returns a
                // Vector3 struct copy, which is edited and written back whole.
                tempVec.y = (float)defaultTranslations ;
                buttonTransform.localPosition = tempVec ;
            }
            else if (GlobalVars.GAME_LANGUAGE == GlobalVars.LANGUAGE_JP) 
            {
                // currently use the same font
            }
            else 
            {
                // Any other GlobalVars.GAME_LANGUAGE value aborts with a plain Exception whose
                // message is MoleExceptions.INVALID_STATE_EXCEPTION.
                throw new System.Exception (MoleExceptions.INVALID_STATE_EXCEPTION);
            }


        }
        // This runs on every call, even when the text was unchanged, so the label is re-tinted
        // black whatever its material held before.
        buttonTransform.renderer.material.SetColor ("_Color", BLACK_COLOR_1);
    }

    // for frame's textMesh
    public static void SetupStoreFrameTitleFrontText ( Transform  buttonTransform , int textID )
    {
        // Follows the same flow as SetupStoreButtonText for a frame title's front layer, except
        // that it never moves the Transform and finishes with a white tint.
        TextMesh currentTextMapping = buttonTransform.GetComponent ( "TextMesh" ) as TextMesh ;
        
        if (currentTextMapping.text.Equals (LocalizationGeneralLogicData.GetTextByID( textID )) == false )
        {
            currentTextMapping.text = LocalizationGeneralLogicData.GetTextByID( textID );
            
            // The EN and CN branches load the same two fonts as the button helper, and JP leaves
            // the current font and material in place.
            if (GlobalVars.GAME_LANGUAGE == GlobalVars.LANGUAGE_EN) 
            {
                
                currentTextMapping.font 			= ( Resources.Load( "FontsV2/Helvetica" )  as Font ) ; 
                buttonTransform.renderer.material 	= currentTextMapping.font.material ;
                
            } 
            else if (GlobalVars.GAME_LANGUAGE == GlobalVars.LANGUAGE_CN) 
            {
                currentTextMapping.font 			= (Resources.Load ("FontsV2/msyhbd-Bold") as Font);
                buttonTransform.renderer.material 	= currentTextMapping.font.material;
             }
            else if (GlobalVars.GAME_LANGUAGE == GlobalVars.LANGUAGE_JP) 
            {
                // currently use the same font
            }
            else 
            {
                throw new System.Exception (MoleExceptions.INVALID_STATE_EXCEPTION);
            }
            
            
        }
        // Applied on every call, so a front title stays white even when the text check skipped the
        // font swap.
        buttonTransform.renderer.material.SetColor ("_Color", WHITE_COLOR_1);
    }
    
    // for frame's textMesh
    public static void SetupStoreFrameTitleBackText ( Transform  buttonTransform , int textID )
    {
        // Back-layer twin of SetupStoreFrameTitleFrontText, with the same lookup and font
        // handling. The final tint is black, so a front and back layer given the same ID show the
        // same words in two colors.
        TextMesh currentTextMapping = buttonTransform.GetComponent ( "TextMesh" ) as TextMesh ;
        
        if (currentTextMapping.text.Equals (LocalizationGeneralLogicData.GetTextByID( textID )) == false )
        {
            currentTextMapping.text = LocalizationGeneralLogicData.GetTextByID( textID );
            
            if (GlobalVars.GAME_LANGUAGE == GlobalVars.LANGUAGE_EN) 
            {
                
                currentTextMapping.font 			= ( Resources.Load( "FontsV2/Helvetica" )  as Font ) ; 
                buttonTransform.renderer.material 	= currentTextMapping.font.material ;
                
            } 
            else if (GlobalVars.GAME_LANGUAGE == GlobalVars.LANGUAGE_CN) 
            {
                currentTextMapping.font 			= (Resources.Load ("FontsV2/msyhbd-Bold") as Font);
                buttonTransform.renderer.material 	= currentTextMapping.font.material;
             }
            else if (GlobalVars.GAME_LANGUAGE == GlobalVars.LANGUAGE_JP) 
            {
                // currently use the same font
            }
            else 
            {
                throw new System.Exception (MoleExceptions.INVALID_STATE_EXCEPTION);
            }
            
            
        }
        buttonTransform.renderer.material.SetColor ("_Color", BLACK_COLOR_1);
    }

    // for frame's textMesh
    public static void SetupStoreFrameTitleFrontTextDirectly ( Transform  buttonTransform , string text )
    {
        // Takes the string itself instead of a text ID, so no localization lookup happens and the
        // caller decides the wording, while the font still follows GlobalVars.GAME_LANGUAGE.
        // string.Equals compares ordinally, so a difference only in letter case counts as a
        // change.
        TextMesh currentTextMapping = buttonTransform.GetComponent ( "TextMesh" ) as TextMesh ;
        
        // If text is null, Equals returns false and null is written to the mesh.
        if (currentTextMapping.text.Equals (text) == false )
        {
            currentTextMapping.text = text;
            
            if (GlobalVars.GAME_LANGUAGE == GlobalVars.LANGUAGE_EN) 
            {
                
                currentTextMapping.font 			= ( Resources.Load( "FontsV2/Helvetica" )  as Font ) ; 
                buttonTransform.renderer.material 	= currentTextMapping.font.material ;
                
            } 
            else if (GlobalVars.GAME_LANGUAGE == GlobalVars.LANGUAGE_CN) 
            {
                currentTextMapping.font 			= (Resources.Load ("FontsV2/msyhbd-Bold") as Font);
                buttonTransform.renderer.material 	= currentTextMapping.font.material;
            } 
            else if (GlobalVars.GAME_LANGUAGE == GlobalVars.LANGUAGE_JP) 
            {
                // currently use the same font
            }
            else 
            {
                throw new System.Exception (MoleExceptions.INVALID_STATE_EXCEPTION);
            }
            
            
        }
        // The white tint matches the ID-based front-title helper, so both paths give the same
        // look.
        buttonTransform.renderer.material.SetColor ("_Color", WHITE_COLOR_1);
    }
    
    // for frame's textMesh
    public static void SetupStoreFrameTitleBackTextDirectly ( Transform  buttonTransform , string text )
    {
        // The literal-string version of the back title. It ends with the same black tint as
        // SetupStoreFrameTitleBackText.
        TextMesh currentTextMapping = buttonTransform.GetComponent ( "TextMesh" ) as TextMesh ;
        
        if (currentTextMapping.text.Equals (text) == false )
        {
            currentTextMapping.text = text;
            
            if (GlobalVars.GAME_LANGUAGE == GlobalVars.LANGUAGE_EN) 
            {
                
                currentTextMapping.font 			= ( Resources.Load( "FontsV2/Helvetica" )  as Font ) ; 
                buttonTransform.renderer.material 	= currentTextMapping.font.material ;
                
            } 
            else if (GlobalVars.GAME_LANGUAGE == GlobalVars.LANGUAGE_CN) 
            {
                currentTextMapping.font 			= (Resources.Load ("FontsV2/msyhbd-Bold") as Font);
                buttonTransform.renderer.material 	= currentTextMapping.font.material;
            } 
            else if (GlobalVars.GAME_LANGUAGE == GlobalVars.LANGUAGE_JP) 
            {
                // currently use the same font
            }
            else 
            {
                throw new System.Exception (MoleExceptions.INVALID_STATE_EXCEPTION);
            }
            
            
        }
        buttonTransform.renderer.material.SetColor ("_Color", BLACK_COLOR_1);
    }

    // 配置场景界面的-------带暗影提示的textMesh
    public static void SetupDamageTextDirectly ( Transform  buttonTransform , string text )
    {
        // Sets a literal string and the language font like the other Directly helpers, but writes
        // no _Color at the end. The label keeps whatever tint its current material already
        // carries.
        TextMesh currentTextMapping = buttonTransform.GetComponent ( "TextMesh" ) as TextMesh ;
        
        if (currentTextMapping.text.Equals (text) == false )
        {
            currentTextMapping.text = text;
            
            if (GlobalVars.GAME_LANGUAGE == GlobalVars.LANGUAGE_EN) 
            {
                
                currentTextMapping.font 			= ( Resources.Load( "FontsV2/Helvetica" )  as Font ) ; 
                buttonTransform.renderer.material 	= currentTextMapping.font.material ;
                
            } 
            else if (GlobalVars.GAME_LANGUAGE == GlobalVars.LANGUAGE_CN) 
            {
                currentTextMapping.font 			= (Resources.Load ("FontsV2/msyhbd-Bold") as Font);
                buttonTransform.renderer.material 	= currentTextMapping.font.material;
            }
            else if (GlobalVars.GAME_LANGUAGE == GlobalVars.LANGUAGE_JP) 
            {
                // currently use the same font
            }
            else 
            {
                throw new System.Exception (MoleExceptions.INVALID_STATE_EXCEPTION);
            }
            
            
        }
    }
    
    // 配置场景界面的-------带暗影提示的textMesh
    public static void SetupSpeedTextDirectly ( Transform  buttonTransform , string text )
    {
        // Same steps as SetupDamageTextDirectly, also without a final tint.
        TextMesh currentTextMapping = buttonTransform.GetComponent ( "TextMesh" ) as TextMesh ;
        
        if (currentTextMapping.text.Equals (text) == false )
        {
            currentTextMapping.text = text;
            
            if (GlobalVars.GAME_LANGUAGE == GlobalVars.LANGUAGE_EN) 
            {
                
                currentTextMapping.font 			= ( Resources.Load( "FontsV2/Helvetica" )  as Font ) ; 
                buttonTransform.renderer.material 	= currentTextMapping.font.material ;
                
            } 
            else if (GlobalVars.GAME_LANGUAGE == GlobalVars.LANGUAGE_CN) 
            {
                currentTextMapping.font 			= (Resources.Load ("FontsV2/msyhbd-Bold") as Font);
                buttonTransform.renderer.material 	= currentTextMapping.font.material;
            }
            else if (GlobalVars.GAME_LANGUAGE == GlobalVars.LANGUAGE_JP) 
            {
                // currently use the same font
            }
            else 
            {
                throw new System.Exception (MoleExceptions.INVALID_STATE_EXCEPTION);
            }
            
            
        }
    }
    
    // 配置场景界面的-------带暗影提示的textMesh
    public static void SetupAmmoTextDirectly ( Transform  buttonTransform , string text )
    {
        // The body is identical to SetupDamageTextDirectly and SetupSpeedTextDirectly, again with
        // no final tint.
        TextMesh currentTextMapping = buttonTransform.GetComponent ( "TextMesh" ) as TextMesh ;
        
        if (currentTextMapping.text.Equals (text) == false )
        {
            currentTextMapping.text = text;
            
            if (GlobalVars.GAME_LANGUAGE == GlobalVars.LANGUAGE_EN) 
            {
                
                currentTextMapping.font 			= ( Resources.Load( "FontsV2/Helvetica" )  as Font ) ; 
                buttonTransform.renderer.material 	= currentTextMapping.font.material ;
                
            } 
            else if (GlobalVars.GAME_LANGUAGE == GlobalVars.LANGUAGE_CN) 
            {
                currentTextMapping.font 			= (Resources.Load ("FontsV2/msyhbd-Bold") as Font);
                buttonTransform.renderer.material 	= currentTextMapping.font.material;
            }
            else if (GlobalVars.GAME_LANGUAGE == GlobalVars.LANGUAGE_JP) 
            {
                // currently use the same font
            }
            else 
            {
                throw new System.Exception (MoleExceptions.INVALID_STATE_EXCEPTION);
            }
            
            
        }
    }
    
    // 配置场景界面的-------带暗影提示的textMesh
    public static void SetupSkillDescriptionTextDirectly ( Transform  buttonTransform , string text )
    {
        // Follows the other literal-string helpers for text and font, and ends with the white tint
        // used by the front-title helpers.
        TextMesh currentTextMapping = buttonTransform.GetComponent ( "TextMesh" ) as TextMesh ;
        
        if (currentTextMapping.text.Equals (text) == false )
        {
            currentTextMapping.text = text;
            
            if (GlobalVars.GAME_LANGUAGE == GlobalVars.LANGUAGE_EN) 
            {
                
                currentTextMapping.font 			= ( Resources.Load( "FontsV2/Helvetica" )  as Font ) ; 
                buttonTransform.renderer.material 	= currentTextMapping.font.material ;
                
            } 
            else if (GlobalVars.GAME_LANGUAGE == GlobalVars.LANGUAGE_CN) 
            {
                currentTextMapping.font 			= (Resources.Load ("FontsV2/msyhbd-Bold") as Font);
                buttonTransform.renderer.material 	= currentTextMapping.font.material;
            }
            else if (GlobalVars.GAME_LANGUAGE == GlobalVars.LANGUAGE_JP) 
            {
                // currently use the same font
            }
            else 
            {
                throw new System.Exception (MoleExceptions.INVALID_STATE_EXCEPTION);
            }
            
            
        }
        // Unlike the damage, speed and ammo helpers, this one forces _Color to white on every
        // call.
        buttonTransform.renderer.material.SetColor ("_Color", WHITE_COLOR_1);
    }

    public static void ShowWebview(int webviewType, string uid, string gameVersion, int buildBranch)
    {
        // The four-argument form passes string.Empty as the encoded bonus string, so callers
        // without one need not supply it.
        ShowWebview(webviewType, uid, gameVersion, buildBranch, string.Empty);
    }

    public static void ShowWebview(int webviewType, string uid, string gameVersion, int buildBranch, string oldPlayerBonusEncodedStr)
    {
        // Forwards all five values unchanged to WebviewManager.ShowWebview, and this class adds no
        // checks on the type, uid, version or branch.
        WebviewManager.ShowWebview(webviewType, uid, gameVersion, buildBranch, oldPlayerBonusEncodedStr);
    }

}
