/*
 * Static tuning table for the fastest-firing weapon among these tables, with 0.05 between shots,
 * 900 ammo at the top grade and a damage ceiling of 100. It has five grades and six entries per
 * array. The gun and every upgrade are priced in diamonds (120, then 20 to 80). Its bullets spawn
 * at a y offset of 70, against 90 in the other Autogun tables.
 */
using UnityEngine;
[System.Serializable]
public class Autogun_D_Data {
	 [System.NonSerialized] public static int TOTAL_GRADE_NUM = 5;							//总共等级的数量
	 //Display Weaponry
	 [System.NonSerialized] public static int [] ATTACK = new int[]{75,80,85,90,95,100};					   						   //枪械各等级的单发伤害
	 /// <summary>
	 /// Ammo grows by 100 per grade, from 400 to 900. DISPLAY_AMMO below is this same array.
	 /// </summary>
	 [System.NonSerialized] public static int [] MAX_AMMO = new int[]{400,500,600,700,800,900};				   	   		       //枪械各等级的弹药容量
	 /// <summary>
	 /// 0.05 is half of ANIMATION_CD (0.1), so two shots fall within one firing animation.
	 /// </summary>
	 [System.NonSerialized] public static float [] CD = new float[]{0.05f,0.05f,0.05f,0.05f,0.05f,0.05f};					   //枪械各等级的发射间隔
	 [System.NonSerialized] public static float ANIMATION_CD = 0.1f;			   			   		   	     		   		   //枪械发射动画持续的时间
	 [System.NonSerialized] public static float CRITICAL_RATE = 0.05f;						   	   	   					       //暴击率
	 [System.NonSerialized] public static float MAX_MISS_RATE = 0.6f;														   //枪械移动状态下命中的最小概率
	 [System.NonSerialized] public static int SHOOT_RAND_ANGLE = 7;															   //枪械随机补偿的角度范围
	 //Shop
	 [System.NonSerialized] public static int PRICE_SOFT = 0;															   //枪械的金币价格
	 [System.NonSerialized] public static int PRICE_HARD = 120;															   //枪械的钻石价格
	 [System.NonSerialized] public static int UNLOCK_LEVEL = 1;														       //枪械的解锁等级
	 [System.NonSerialized] public static string DISPLAY_TITLE = "TEXT42";
	 [System.NonSerialized] public static string DISPLAY_DESCRIPTION = " ";
	 //Data For Display
	 [System.NonSerialized] public static int [] DISPLAY_DAMAGE = ATTACK;
	 [System.NonSerialized] public static float [] DISPLAY_FIRE_RATE = 
		new float[]{1.0f,1.0f,1.0f,1.0f,1.0f,1.0f};   //显示的射速
	 [System.NonSerialized] public static int [] DISPLAY_POWER = new int[6];
	 [System.NonSerialized] public static int [] DISPLAY_AMMO = MAX_AMMO;   
	 /// <summary>
	 /// Every entry is zero, so each nonzero upgrade price sits in UPGRADE_PRICE_HARD.
	 /// </summary>
	 [System.NonSerialized] public static int [] UPGRADE_PRICE_SOFT = new int[6];
	 [System.NonSerialized] public static int [] UPGRADE_PRICE_HARD = new int[]{0,20,28,42,64,80};
		
	  //旋转
	 [System.NonSerialized] public static float CAMERA_SHAKE_TIME = 0.01f;
	 /// <summary>
	 /// Five is the largest shake multiplier among these weapon tables, and it is paired with the
	 /// shortest shake time, 0.01.
	 /// </summary>
	 [System.NonSerialized] public static float CAMERA_SHAKE_RANGE = BasicCamera.CAMERA_SHAKE_RATIO*5;                //枪械发射的震动幅度,如果扩大，游戏变得不清楚，发射也不爽快
	 //子弹数据参数和SimpleBullet.prefab保持一致
	 [System.NonSerialized] public static Vector3 BULLET_INIT_POSITION_SHIFT = new Vector3(10,70,0);              //子弹出发的位置是枪械位置的偏移量
	 [System.NonSerialized] public static Vector2 BULLET_INIT_SPEED_X_RANGE = new Vector3(300,400);               //子弹出发速度随机范围
	 [System.NonSerialized] public static Vector2 BULLET_INIT_SPEED_Y_RANGE = new Vector3(500,600);
	 [System.NonSerialized] public static Vector2 BULLET_INIT_SPEED_Z_RANGE = new Vector3(-5,-20);
	 [System.NonSerialized] public static Vector2 BULLET_INIT_SCALE_RANGE = new Vector2(1.00f,1.00f);
	 [System.NonSerialized] public static int BULLET_ROTATE_SPEED = 720;                                            //子弹旋转速度
	 [System.NonSerialized] public static int BULLET_HIT_GROUND_LIMITED = 4;											   //子弹在地面上限制的次数
}
