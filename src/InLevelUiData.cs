/*
 * Gathers fixed values for the in-level interface as static fields. These are touch-control radii
 * measured at a localScale of 1.0, pixel sizes of the pause and level-end dialog buttons, and a
 * scale-down factor for iPad screens. They also include path strings for the UI, camera and HP-bar
 * assets, and a UV table that cuts weapon-button images out of a 512 by 1024 texture. The class
 * has no methods, so every value is read straight from its static fields.
 */
using U = UnityEngine;

[System.Serializable]
public class InLevelUIData
{
	/// <summary>
	/// At 75 px the radius gives a 150 px diameter before any scaling, on the same localScale 1.0
	/// basis as the two stick radii below.
	/// </summary>
	[System.NonSerialized]
	public static int FUNCTION_BUTTON_RADIUS = 75;//新触摸进入关卡后三个控制按钮在基于触摸点localScale为1.0f下的像素半径大小
  /// <summary>
  /// This 320 px radius applies once the stick is pressed. STICK_BUTTON_LEAVE_RADIUS is larger at
  /// 500, leaving a 180 px band between the two at scale 1.0.
  /// </summary>
  [System.NonSerialized]
  public static int STICK_BUTTON_DOWN_RADIUS = 320;//新触摸摇杆按下后在基于触摸点localScale为1.0f下的像素半径大小
  /// <summary>
  /// The value, 500 px, is what sets this apart from STICK_BUTTON_DOWN_RADIUS; it is the larger of
  /// the two stick radii.
  /// </summary>
  [System.NonSerialized]
  public static int STICK_BUTTON_LEAVE_RADIUS = 500;//新触摸摇杆按下后在基于触摸点localScale为1.0f下的像素半径大小
  /// <summary>
  /// x holds the width and y the height, 223 by 100 px. The pause dialog's resume and quit buttons
  /// below use the same size.
  /// </summary>
  [System.NonSerialized]
  public static U.Vector2 LEVEL_END_DIALOG_BUTTON_SIZE = new U.Vector2(223, 100);//关卡结束后对话面板按钮大小
  [System.NonSerialized]
  public static U.Vector2 LEVEL_PAUSE_DIALOG_RESUME_BUTTON_SIZE = new U.Vector2(223, 100);//暂停关卡对话面板继续游戏按钮大小
  [System.NonSerialized]
  public static U.Vector2 LEVEL_PAUSE_DIALOG_QUIT_BUTTON_SIZE = new U.Vector2(223, 100);//暂停关卡对话面板退出关卡按钮大小
  /// <summary>
  /// Square, 100 by 100 px, and narrower than the 223 px dialog buttons.
  /// </summary>
  [System.NonSerialized]
  public static U.Vector2 LEVEL_PAUSE_BUTTON_SIZE = new U.Vector2(100, 100);//暂停关卡按钮大小
  /// <summary>
  /// This is a multiplier on the base sizes. Applied to the values here, the 75 px function-button
  /// radius would become 60 px and a 223 by 100 button would become 178.4 by 80.
  /// </summary>
  [System.NonSerialized]
  public static float IPAD_UI_SCALE = 0.8f;//ipad的UI比例在基础上的缩小比例，为了和谐的屏幕显示的需求

  /// <summary>
  /// Asset paths are plain strings. The camera and the FPS indicator come from the Common and Miscs
  /// folders, while most of the UI paths below sit under InLevelUI.
  /// </summary>
  [System.NonSerialized]
  public static string MAIN_CAMERA_RESOURCE_PATH = "Common/BasicCamera";
  [System.NonSerialized]
  public static string FPS_INDICATOR_RESOURCE_PATH = "Miscs/FPSIndicator";
  [System.NonSerialized]
  public static string IN_LEVEL_UI_RESOURCE_PATH = "InLevelUI/InLevelUI";
  /// <summary>
  /// This HP bar lives under InLevelUI, unlike the elite-NPC and remote-player HP bars further
  /// down, which use the Effect/Elite and Player folders.
  /// </summary>
  [System.NonSerialized]
  public static string IN_LEVEL_HP_BAR_RESOURCE_PATH = "InLevelUI/HPBar";
  [System.NonSerialized]
  public static string IN_LEVEL_AMMO_RESOURCE_PATH = "InLevelUI/AmmoUI";
  [System.NonSerialized]
  public static string IN_LEVEL_KILL_RESOURCE_PATH = "InLevelUI/KillUI";
  [System.NonSerialized]
  public static string IN_LEVEL_BUTTON_WEAPON_RESOURCE_PATH = "InLevelUI/ButtonWeapon";
  [System.NonSerialized]
  public static string IN_LEVEL_HEAD_TEXT_RESOURCE_PATH = "InLevelUI/HeadText";
  [System.NonSerialized]
  public static string IN_LEVEL_SCORE_TEXT_RESOURCE_PATH = "InLevelUI/ScoreText";
  [System.NonSerialized]
  public static string IN_LEVEL_PAUSE_DIALOG_RESOURCE_PATH = "InLevelUI/LevelPauseDialog";
  [System.NonSerialized]
  public static string IN_LEVEL_END_DIALOG_RESOURCE_PATH = "InLevelUI/LevelEndDialog";
  [System.NonSerialized]
  public static string IN_LEVEL_CHARGE_DIALOG_RESOURCE_PATH = "InLevelUI/LevelChargeDialog";
  /// <summary>
  /// The plain snap-shoot asset and its WithPhoto variant are kept at separate paths.
  /// </summary>
  [System.NonSerialized]
  public static string IN_LEVEL_SNAP_SHOOT_RESOURCE_PATH = "InLevelUI/InLevelSnapShoot";
  [System.NonSerialized]
  public static string IN_LEVEL_SNAP_SHOOT_WITH_PHOTO_RESOURCE_PATH = "InLevelUI/InLevelSnapShootWithPhoto";
  [System.NonSerialized]
  public static string IN_LEVEL_ELITE_NPC_HP_BAR_RESOURCE_PATH = "Effect/Elite/EliteHPBar";
  [System.NonSerialized]
  public static string IN_LEVEL_REMOTE_PLAYER_HP_BAR_RESOURCE_PATH = "Player/RemotePlayerHPBar";

  /// <summary>
  /// Every four vectors form one quad, so image n sits at entries 4n to 4n+3, ordered left-bottom,
  /// right-bottom, left-top, right-top, with bottom meaning the smaller v. Quad 0 is all zeros. The
  /// 28 real quads follow in rows of five, starting from the top row; the last row holds three.
  /// Each cell is 100 px wide and 158 px tall, with a 1 px column gap and a 2 px row gap. For
  /// example, quad 1 spans u 1/512 to 101/512 and v 864/1024 to 1022/1024, and quad 6 starts the
  /// next row at v 704/1024.
  /// </summary>
  [System.NonSerialized]
  public static UnityEngine.Vector2[] BUTTON_WEAPON_TEXTURE_UV = 
  {
  new U.Vector2(0, 0), new U.Vector2(0, 0),
  new U.Vector2(0, 0), new U.Vector2(0, 0),



  new U.Vector2(1.0f / 512.0f, 864.0f / 1024.0f), new U.Vector2(101.0f / 512.0f, 864.0f / 1024.0f),
  new U.Vector2(1.0f / 512.0f, 1022.0f / 1024.0f), new U.Vector2(101.0f / 512.0f, 1022.0f / 1024.0f),

  new U.Vector2(102.0f / 512.0f, 864.0f / 1024.0f), new U.Vector2(202.0f / 512.0f, 864.0f / 1024.0f),
  new U.Vector2(102.0f / 512.0f, 1022.0f / 1024.0f), new U.Vector2(202.0f / 512.0f, 1022.0f / 1024.0f),

  new U.Vector2(203.0f / 512.0f, 864.0f / 1024.0f), new U.Vector2(303.0f / 512.0f, 864.0f / 1024.0f),
  new U.Vector2(203.0f / 512.0f, 1022.0f / 1024.0f), new U.Vector2(303.0f / 512.0f, 1022.0f / 1024.0f),

  new U.Vector2(304.0f / 512.0f, 864.0f / 1024.0f), new U.Vector2(404.0f / 512.0f, 864.0f / 1024.0f),
  new U.Vector2(304.0f / 512.0f, 1022.0f / 1024.0f), new U.Vector2(404.0f / 512.0f, 1022.0f / 1024.0f),

  new U.Vector2(405.0f / 512.0f, 864.0f / 1024.0f), new U.Vector2(505.0f / 512.0f, 864.0f / 1024.0f),
  new U.Vector2(405.0f / 512.0f, 1022.0f / 1024.0f), new U.Vector2(505.0f / 512.0f, 1022.0f / 1024.0f),
  



  new U.Vector2(1.0f / 512.0f, 704.0f / 1024.0f), new U.Vector2(101.0f / 512.0f, 704.0f / 1024.0f),
  new U.Vector2(1.0f / 512.0f, 862.0f / 1024.0f), new U.Vector2(101.0f / 512.0f, 862.0f / 1024.0f),

  new U.Vector2(102.0f / 512.0f, 704.0f / 1024.0f), new U.Vector2(202.0f / 512.0f, 704.0f / 1024.0f),
  new U.Vector2(102.0f / 512.0f, 862.0f / 1024.0f), new U.Vector2(202.0f / 512.0f, 862.0f / 1024.0f),

  new U.Vector2(203.0f / 512.0f, 704.0f / 1024.0f), new U.Vector2(303.0f / 512.0f, 704.0f / 1024.0f),
  new U.Vector2(203.0f / 512.0f, 862.0f / 1024.0f), new U.Vector2(303.0f / 512.0f, 862.0f / 1024.0f),

  new U.Vector2(304.0f / 512.0f, 704.0f / 1024.0f), new U.Vector2(404.0f / 512.0f, 704.0f / 1024.0f),
  new U.Vector2(304.0f / 512.0f, 862.0f / 1024.0f), new U.Vector2(404.0f / 512.0f, 862.0f / 1024.0f),

  new U.Vector2(405.0f / 512.0f, 704.0f / 1024.0f), new U.Vector2(505.0f / 512.0f, 704.0f / 1024.0f),
  new U.Vector2(405.0f / 512.0f, 862.0f / 1024.0f), new U.Vector2(505.0f / 512.0f, 862.0f / 1024.0f),
  



  new U.Vector2(1.0f / 512.0f, 544.0f / 1024.0f), new U.Vector2(101.0f / 512.0f, 544.0f / 1024.0f),
  new U.Vector2(1.0f / 512.0f, 702.0f / 1024.0f), new U.Vector2(101.0f / 512.0f, 702.0f / 1024.0f),

  new U.Vector2(102.0f / 512.0f, 544.0f / 1024.0f), new U.Vector2(202.0f / 512.0f, 544.0f / 1024.0f),
  new U.Vector2(102.0f / 512.0f, 702.0f / 1024.0f), new U.Vector2(202.0f / 512.0f, 702.0f / 1024.0f),

  new U.Vector2(203.0f / 512.0f, 544.0f / 1024.0f), new U.Vector2(303.0f / 512.0f, 544.0f / 1024.0f),
  new U.Vector2(203.0f / 512.0f, 702.0f / 1024.0f), new U.Vector2(303.0f / 512.0f, 702.0f / 1024.0f),

  new U.Vector2(304.0f / 512.0f, 544.0f / 1024.0f), new U.Vector2(404.0f / 512.0f, 544.0f / 1024.0f),
  new U.Vector2(304.0f / 512.0f, 702.0f / 1024.0f), new U.Vector2(404.0f / 512.0f, 702.0f / 1024.0f),

  new U.Vector2(405.0f / 512.0f, 544.0f / 1024.0f), new U.Vector2(505.0f / 512.0f, 544.0f / 1024.0f),
  new U.Vector2(405.0f / 512.0f, 702.0f / 1024.0f), new U.Vector2(505.0f / 512.0f, 702.0f / 1024.0f),
  



  new U.Vector2(1.0f / 512.0f, 384.0f / 1024.0f), new U.Vector2(101.0f / 512.0f, 384.0f / 1024.0f),
  new U.Vector2(1.0f / 512.0f, 542.0f / 1024.0f), new U.Vector2(101.0f / 512.0f, 542.0f / 1024.0f),

  new U.Vector2(102.0f / 512.0f, 384.0f / 1024.0f), new U.Vector2(202.0f / 512.0f, 384.0f / 1024.0f),
  new U.Vector2(102.0f / 512.0f, 542.0f / 1024.0f), new U.Vector2(202.0f / 512.0f, 542.0f / 1024.0f),

  new U.Vector2(203.0f / 512.0f, 384.0f / 1024.0f), new U.Vector2(303.0f / 512.0f, 384.0f / 1024.0f),
  new U.Vector2(203.0f / 512.0f, 542.0f / 1024.0f), new U.Vector2(303.0f / 512.0f, 542.0f / 1024.0f),

  new U.Vector2(304.0f / 512.0f, 384.0f / 1024.0f), new U.Vector2(404.0f / 512.0f, 384.0f / 1024.0f),
  new U.Vector2(304.0f / 512.0f, 542.0f / 1024.0f), new U.Vector2(404.0f / 512.0f, 542.0f / 1024.0f),

  new U.Vector2(405.0f / 512.0f, 384.0f / 1024.0f), new U.Vector2(505.0f / 512.0f, 384.0f / 1024.0f),
  new U.Vector2(405.0f / 512.0f, 542.0f / 1024.0f), new U.Vector2(505.0f / 512.0f, 542.0f / 1024.0f),

  



  new U.Vector2(1.0f / 512.0f, 224.0f / 1024.0f), new U.Vector2(101.0f / 512.0f, 224.0f / 1024.0f),
  new U.Vector2(1.0f / 512.0f, 382.0f / 1024.0f), new U.Vector2(101.0f / 512.0f, 382.0f / 1024.0f),

  new U.Vector2(102.0f / 512.0f, 224.0f / 1024.0f), new U.Vector2(202.0f / 512.0f, 224.0f / 1024.0f),
  new U.Vector2(102.0f / 512.0f, 382.0f / 1024.0f), new U.Vector2(202.0f / 512.0f, 382.0f / 1024.0f),

  new U.Vector2(203.0f / 512.0f, 224.0f / 1024.0f), new U.Vector2(303.0f / 512.0f, 224.0f / 1024.0f),
  new U.Vector2(203.0f / 512.0f, 382.0f / 1024.0f), new U.Vector2(303.0f / 512.0f, 382.0f / 1024.0f),

  new U.Vector2(304.0f / 512.0f, 224.0f / 1024.0f), new U.Vector2(404.0f / 512.0f, 224.0f / 1024.0f),
  new U.Vector2(304.0f / 512.0f, 382.0f / 1024.0f), new U.Vector2(404.0f / 512.0f, 382.0f / 1024.0f),

  new U.Vector2(405.0f / 512.0f, 224.0f / 1024.0f), new U.Vector2(505.0f / 512.0f, 224.0f / 1024.0f),
  new U.Vector2(405.0f / 512.0f, 382.0f / 1024.0f), new U.Vector2(505.0f / 512.0f, 382.0f / 1024.0f),

  



  new U.Vector2(1.0f / 512.0f, 64.0f / 1024.0f), new U.Vector2(101.0f / 512.0f, 64.0f / 1024.0f),
  new U.Vector2(1.0f / 512.0f, 222.0f / 1024.0f), new U.Vector2(101.0f / 512.0f, 222.0f / 1024.0f),

  new U.Vector2(102.0f / 512.0f, 64.0f / 1024.0f), new U.Vector2(202.0f / 512.0f, 64.0f / 1024.0f),
  new U.Vector2(102.0f / 512.0f, 222.0f / 1024.0f), new U.Vector2(202.0f / 512.0f, 222.0f / 1024.0f),

  new U.Vector2(203.0f / 512.0f, 64.0f / 1024.0f), new U.Vector2(303.0f / 512.0f, 64.0f / 1024.0f),
  new U.Vector2(203.0f / 512.0f, 222.0f / 1024.0f), new U.Vector2(303.0f / 512.0f, 222.0f / 1024.0f)
  };
}
