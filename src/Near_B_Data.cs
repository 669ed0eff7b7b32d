/*
 * Static tuning table for a melee weapon with three grades, so each per-grade array has four
 * entries, indexes 0 to 3. Damage rises from 40 to 64 in steps of 8, and the interval falls from
 * 0.26 to 0.23. It shares Near_A's radius, trigger and freeze values but has half its knockback.
 */
using UnityEngine;
[System.Serializable]
public class Near_B_Data {
	 [System.NonSerialized] public static int TOTAL_GRADE_NUM = 3;							//总共等级的数量
	 //Display Weaponry
	 [System.NonSerialized] public static int [] ATTACK = new int[]{40,48,56,64};					   						   //枪械各等级的单发伤害
	 /// <summary>
	 /// All four intervals are shorter than ANIMATION_CD (0.333). The gap grows from 0.073 at index
	 /// 0 to 0.103 at index 3.
	 /// </summary>
	 [System.NonSerialized] public static float [] CD = new float[]{0.26f,0.25f,0.24f,0.23f};					               //枪械各等级的发射间隔
	 [System.NonSerialized] public static float CRITICAL_RATE = 0.05f;						   	   	   					   //暴击率

	 [System.NonSerialized] public static float ANIMATION_CD = 0.333f; 

	 [System.NonSerialized] public static float MAX_MISS_RATE = 0.1f;	 
	 [System.NonSerialized] public static float ATTACK_RADIUS = 200;										       				   //攻击半径
	 [System.NonSerialized] public static float SHOOT_FREEZE_TIME = 0.4f;							 		       //攻击僵直的时间
	 [System.NonSerialized] public static float ATTACK_TRIGGER_TIME = 0.16f;							               //攻击触发的事件
	 /// <summary>
	 /// This is 40, half of Near_A's 80.
	 /// </summary>
	 [System.NonSerialized] public static int RETREAT_DISTANCE = 40;							 	                 //击退的范围

	 //Attack World
	 [System.NonSerialized] public static float ATTACK_HALF_DEGREE=30;			                                   //攻击的夹角
	 [System.NonSerialized] public static float ATTACK_INNER_FACTOR=0.5f;			                               //在近战夹角内线性下降的靠近近战武器拿着的手的一半
	 
	 //Shop
	 [System.NonSerialized] public static int PRICE_SOFT = 1500;															   //枪械的金币价格
	 [System.NonSerialized] public static int PRICE_HARD = 0;															   //枪械的钻石价格
	 [System.NonSerialized] public static int UNLOCK_LEVEL = 0;														       //枪械的解锁等级
	 [System.NonSerialized] public static string DISPLAY_TITLE = "TEXT47";
	 [System.NonSerialized] public static string DISPLAY_DESCRIPTION = " ";	 
	 //Data For Display
	 [System.NonSerialized] public static int [] DISPLAY_DAMAGE = ATTACK;
	 [System.NonSerialized] public static float [] DISPLAY_FIRE_RATE = 
		new float[]{0.13f,0.15f,0.17f,0.18f};          //显示的射速
	 [System.NonSerialized] public static int [] DISPLAY_POWER = new int[4];
	 [System.NonSerialized] public static int [] DISPLAY_AMMO = new int[4];   
	 /// <summary>
	 /// Read together with UPGRADE_PRICE_HARD: indexes 1 and 2 cost 500 and 900 coins, and index 3
	 /// costs 1 diamond and no coins.
	 /// </summary>
	 [System.NonSerialized] public static int [] UPGRADE_PRICE_SOFT = new int[]{0,500,900,0};
	 [System.NonSerialized] public static int [] UPGRADE_PRICE_HARD = new int[]{0,0,0,1};
		                                                                                   //升级所需的价格
	  //旋转
	 [System.NonSerialized] public static float CAMERA_SHAKE_TIME = 0.2f;
	 /// <summary>
	 /// This is 3.5 times the BasicCamera ratio, fixed when this class is first initialized.
	 /// </summary>
	 [System.NonSerialized] public static float CAMERA_SHAKE_RANGE = BasicCamera.CAMERA_SHAKE_RATIO*3.5f;                //枪械发射的震动幅度,如果扩大，游戏变得不清楚，发射也不爽快
}
