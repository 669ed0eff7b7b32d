/*
 * Static tuning table for a stronger melee weapon with five grades, so each per-grade array has
 * six entries. Damage climbs from 100 to 200 in steps of 20 while the interval drops from 0.32 to
 * 0.27. Its reach of 200 is twice that of Fist_C. Upgrades cost coins at indexes 1 and 2 (5000,
 * 9000) and diamonds at indexes 3 to 5 (12, 18, 26).
 */
using UnityEngine;
[System.Serializable]
public class Near_A_Data {
	 [System.NonSerialized] public static int TOTAL_GRADE_NUM = 5;							 	//总共等级的数量
	 
	 //Display Weaponry
	 [System.NonSerialized] public static int [] ATTACK = new int[]{100,120,140,160,180,200};					   						   //枪械各等级的单发伤害
	 /// <summary>
	 /// Every interval here is shorter than ANIMATION_CD (0.333).
	 /// </summary>
	 [System.NonSerialized] public static float [] CD = new float[]{0.32f,0.31f,0.3f,0.29f,0.28f,0.27f};					               //枪械各等级的发射间隔

	
	 [System.NonSerialized] public static float CRITICAL_RATE = 0.05f;						   	   	   					   //暴击率

	 [System.NonSerialized] public static float ANIMATION_CD = 0.333f; 

	 [System.NonSerialized] public static float MAX_MISS_RATE = 0.1f;	 
	 [System.NonSerialized] public static float ATTACK_RADIUS = 200;										       //攻击半径    近战200*200 远程600
	 [System.NonSerialized] public static float SHOOT_FREEZE_TIME = 0.4f;							 		       //攻击僵直的时间
	 /// <summary>
	 /// At 0.16, this is a little under half of ANIMATION_CD (0.333).
	 /// </summary>
	 [System.NonSerialized] public static float ATTACK_TRIGGER_TIME = 0.16f;							             //攻击触发的事件
	 [System.NonSerialized] public static int RETREAT_DISTANCE = 80;							 	                 //击退的范围

	 


	 
	 //Attack World
	 [System.NonSerialized] public static float ATTACK_HALF_DEGREE=30;			                                   //攻击的夹角
	 [System.NonSerialized] public static float ATTACK_INNER_FACTOR=0.5f;			                               //在近战夹角内线性下降的靠近近战武器拿着的手的一半
	 
	 //Shop
	 [System.NonSerialized] public static int PRICE_SOFT = 18000;															   //枪械的金币价格
	 [System.NonSerialized] public static int PRICE_HARD = 0;															   //枪械的钻石价格
	 [System.NonSerialized] public static int UNLOCK_LEVEL = 16;														       //枪械的解锁等级
	 [System.NonSerialized] public static string DISPLAY_TITLE = "TEXT46";
	 [System.NonSerialized] public static string DISPLAY_DESCRIPTION = " ";
	 //Data For Display
	 [System.NonSerialized] public static int [] DISPLAY_DAMAGE = ATTACK;
	 [System.NonSerialized] public static float [] DISPLAY_FIRE_RATE = 
		new float[]{0.18f,0.19f,0.21f,0.23f,0.24f,0.25f};          //显示的射速
	 [System.NonSerialized] public static int [] DISPLAY_POWER = new int[6];
	 /// <summary>
	 /// Every entry is zero, since this table has no MAX_AMMO array to point at.
	 /// </summary>
	 [System.NonSerialized] public static int [] DISPLAY_AMMO = new int[6];   
	 /// <summary>
	 /// This is paired by index with UPGRADE_PRICE_HARD. Indexes 1 and 2 cost 5000 and 9000 coins,
	 /// and indexes 3 to 5 cost 0 here and 12, 18, 26 in the hard array.
	 /// </summary>
	 [System.NonSerialized] public static int [] UPGRADE_PRICE_SOFT = new int[]{0,5000,9000,0,0,0};
	 [System.NonSerialized] public static int [] UPGRADE_PRICE_HARD = new int[]{0,0,0,12,18,26};
		                                                                                   //升级所需的价格
	  //旋转
	 [System.NonSerialized] public static float CAMERA_SHAKE_TIME = 0.15f;
	 /// <summary>
	 /// Computed once at static initialization, at four times BasicCamera.CAMERA_SHAKE_RATIO.
	 /// </summary>
	 [System.NonSerialized] public static float CAMERA_SHAKE_RANGE = BasicCamera.CAMERA_SHAKE_RATIO*4.0f;                //枪械发射的震动幅度,如果扩大，游戏变得不清楚，发射也不爽快
}
