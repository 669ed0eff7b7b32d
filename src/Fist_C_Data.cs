/*
 * Static tuning table for a melee weapon with two grades, so each per-grade array has three
 * entries, indexes 0 to 2. In place of ammo and bullet fields it carries hit radius, arc,
 * knockback and timing values, and DISPLAY_AMMO holds only zeros. It has ATTACK_NPC_RATIO, which
 * the other melee tables here lack.
 */
using UnityEngine;

[System.Serializable]
public class Fist_C_Data {
	 [System.NonSerialized] public static int TOTAL_GRADE_NUM = 2;							 	//总共等级的数量
	 
	 //Display Weaponry
	 [System.NonSerialized] public static int [] ATTACK = new int[]{15,20,25};					   						   //枪械各等级的单发伤害
	 /// <summary>
	 /// The interval shrinks by 0.01 per grade, from 0.3 to 0.28, while ANIMATION_CD stays at 0.3,
	 /// so only index 0 matches the animation length.
	 /// </summary>
	 [System.NonSerialized] public static float [] CD = new float[]{0.3f,0.29f,0.28f};					               //枪械各等级的发射间隔
	 [System.NonSerialized] public static float CRITICAL_RATE = 0.05f;						   	   	     				   //暴击率
	 [System.NonSerialized] public static float ANIMATION_CD = 0.3f;			   			                           //枪械发射动画持续的时间
	 [System.NonSerialized] public static float MAX_MISS_RATE = 0.1f;	 
	 [System.NonSerialized] public static float ATTACK_RADIUS = 100;										           //攻击半径
	 [System.NonSerialized] public static float SHOOT_FREEZE_TIME = 0.4f;							 			   //攻击僵直的时间
	 /// <summary>
	 /// At 0.1, this is a third of ANIMATION_CD (0.3).
	 /// </summary>
	 [System.NonSerialized] public static float ATTACK_TRIGGER_TIME = 0.1f;							 	         //攻击触发的事件
	 [System.NonSerialized] public static int RETREAT_DISTANCE = 90;							 	                 //击退的距离

	 

	 //Attack World
	 [System.NonSerialized] public static float ATTACK_HALF_DEGREE=30;			                                   //攻击的夹角
	 [System.NonSerialized] public static float ATTACK_INNER_FACTOR=0.5f;			                               //在近战夹角内线性下降的靠近近战武器拿着的手的一半
	 [System.NonSerialized] public static float ATTACK_NPC_RATIO=0.47f;			                                   //近战角色攻击NPC的系数
	 
	 //Shop
	 [System.NonSerialized] public static int PRICE_SOFT = 200;															   //枪械的金币价格
	 [System.NonSerialized] public static int PRICE_HARD = 0;															   //枪械的钻石价格
	 [System.NonSerialized] public static int UNLOCK_LEVEL = 1;														       //枪械的解锁等级
	 [System.NonSerialized] public static string DISPLAY_TITLE = "TEXT48";
	 [System.NonSerialized] public static string DISPLAY_DESCRIPTION = " ";
	 //Data For Display
	 [System.NonSerialized] public static int [] DISPLAY_DAMAGE = ATTACK;
	 [System.NonSerialized] public static float [] DISPLAY_FIRE_RATE = 
		new float[]{0.13f,0.15f,0.17f};          //显示的射速
	 [System.NonSerialized] public static int [] DISPLAY_POWER = new int[3];
	 /// <summary>
	 /// It has length 3 to line up with the other per-grade arrays, and every entry is 0.
	 /// </summary>
	 [System.NonSerialized] public static int [] DISPLAY_AMMO = new int[3];   
	 /// <summary>
	 /// Upgrades cost coins only, 100 and 180 at indexes 1 and 2, while UPGRADE_PRICE_HARD is all
	 /// zeros.
	 /// </summary>
	 [System.NonSerialized] public static int [] UPGRADE_PRICE_SOFT = new int[]{0,100,180};
	 [System.NonSerialized] public static int [] UPGRADE_PRICE_HARD = new int[]{0,0,0};
		                                                                                   //升级所需的价格

	  //旋转
	 [System.NonSerialized] public static float CAMERA_SHAKE_TIME = 0.2f;
	 /// <summary>
	 /// Computed once from BasicCamera.CAMERA_SHAKE_RATIO during static initialization, at three
	 /// times that ratio.
	 /// </summary>
	 [System.NonSerialized] public static float CAMERA_SHAKE_RANGE = BasicCamera.CAMERA_SHAKE_RATIO*3.0f;                //枪械发射的震动幅度,如果扩大，游戏变得不清楚，发射也不爽快
}
