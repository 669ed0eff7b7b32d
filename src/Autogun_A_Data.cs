/*
 * Static tuning table for one automatic gun: per-grade damage, ammo, fire interval and upgrade
 * prices, plus shop, camera-shake and bullet-spawn values. Every field is static and
 * NonSerialized, so the values belong to the class and are left out when Unity serializes an
 * instance. The per-grade arrays hold TOTAL_GRADE_NUM + 1 entries, so indexes 0 to 5 are valid
 * here.
 */
using UnityEngine;
[System.Serializable]
public class Autogun_A_Data {
	 /// <summary>
	 /// Each per-grade array below has one entry more than this count, so raising it without
	 /// lengthening all of them makes the top index fall out of range.
	 /// </summary>
	 [System.NonSerialized] public static int TOTAL_GRADE_NUM = 5;							//总共等级的数量
	 //Display Weaponry
	 [System.NonSerialized] public static int [] ATTACK = new int[]{55,61,67,73,79,85};					   						   //枪械各等级的单发伤害
	 [System.NonSerialized] public static int [] MAX_AMMO = new int[]{120,150,180,210,240,270};				   	   		       //枪械各等级的弹药容量
	 /// <summary>
	 /// At 0.11 the interval is shorter than ANIMATION_CD (0.1667), so the next shot comes due
	 /// before one firing animation has run its length.
	 /// </summary>
	 [System.NonSerialized] public static float [] CD = new float[]{0.11f,0.11f,0.11f,0.11f,0.11f,0.11f};					       //枪械各等级的发射间隔
	 [System.NonSerialized] public static float ANIMATION_CD = 0.1667f;			   			   		   	     		   //枪械发射动画持续的时间
	 [System.NonSerialized] public static float CRITICAL_RATE = 0.05f;						   	   	   					   //暴击率
	 [System.NonSerialized] public static float MAX_MISS_RATE = 0.6f;														   //枪械移动状态下命中的最小概率
	 [System.NonSerialized] public static int SHOOT_RAND_ANGLE = 8;															   //枪械随机补偿的角度范围
	 //Shop
	 [System.NonSerialized] public static int PRICE_SOFT = 0;															   //枪械的金币价格
	 [System.NonSerialized] public static int PRICE_HARD = 30;															   //枪械的钻石价格
	 [System.NonSerialized] public static int UNLOCK_LEVEL = 19;														       //枪械的解锁等级
	 [System.NonSerialized] public static string DISPLAY_TITLE = "TEXT39";
	 [System.NonSerialized] public static string DISPLAY_DESCRIPTION = " ";
	 //Data For Display
	 [System.NonSerialized] public static int [] DISPLAY_DAMAGE = ATTACK;
	 [System.NonSerialized] public static float [] DISPLAY_FIRE_RATE = 
		new float[]{0.38f,0.38f,0.38f,0.38f,0.38f,0.38f};   //显示的射速
	 [System.NonSerialized] public static int [] DISPLAY_POWER = new int[6];
	 [System.NonSerialized] public static int [] DISPLAY_AMMO = MAX_AMMO;   
	 /// <summary>
	 /// Every entry is zero, so each nonzero upgrade price for this gun is in UPGRADE_PRICE_HARD.
	 /// </summary>
	 [System.NonSerialized] public static int [] UPGRADE_PRICE_SOFT = new int[6];
	 [System.NonSerialized] public static int [] UPGRADE_PRICE_HARD = new int[]{0,5,8,12,16,20};
		                                                                                   //升级所需的价格
	 
	  //旋转
	 [System.NonSerialized] public static float CAMERA_SHAKE_TIME = 0.02f;
	 /// <summary>
	 /// Computed once from BasicCamera during static initialization, at twice that ratio.
	 /// </summary>
	 [System.NonSerialized] public static float CAMERA_SHAKE_RANGE = BasicCamera.CAMERA_SHAKE_RATIO*2.0f;                //枪械发射的震动幅度,如果扩大，游戏变得不清楚，发射也不爽快
	 //子弹数据参数和SimpleBullet.prefab保持一致
	 [System.NonSerialized] public static Vector3 BULLET_INIT_POSITION_SHIFT = new Vector3(10,90,0);              //子弹出发的位置是枪械位置的偏移量
	 /// <summary>
	 /// The Vector3 is implicitly converted to Vector2, which keeps x and y as the ends of the 300
	 /// to 400 range.
	 /// </summary>
	 [System.NonSerialized] public static Vector2 BULLET_INIT_SPEED_X_RANGE = new Vector3(300,400);               //子弹出发速度随机范围
	 [System.NonSerialized] public static Vector2 BULLET_INIT_SPEED_Y_RANGE = new Vector3(500,600);
	 [System.NonSerialized] public static Vector2 BULLET_INIT_SPEED_Z_RANGE = new Vector3(-5,-20);
	 [System.NonSerialized] public static Vector2 BULLET_INIT_SCALE_RANGE = new Vector2(1.00f,1.00f);
	 [System.NonSerialized] public static int BULLET_ROTATE_SPEED = 720;                                            //子弹旋转速度
	 [System.NonSerialized] public static int BULLET_HIT_GROUND_LIMITED = 4;											   //子弹在地面上限制的次数
}
