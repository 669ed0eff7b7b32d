/*
 * Static catalog of level objects: category and type ids, and per-type transform names, drop
 * chance, collision radius and max HP. It also holds hit and pickup flash timings and pickup
 * amounts. Each per-type array has STATIC_OBJECT_TYPE_NUM + 1 = 11 entries, indexed by the *_TYPE
 * id, with index 0 kept for NULL_TYPE. The two money amounts are private and are read through the
 * GET functions, which scale them by an entry of NPCData.HARD_LEVEL_MONEY_RATIO_LIST.
 */
using UnityEngine;
[System.Serializable]
public class StaticObjectData {
	 [System.NonSerialized] public static int NULL_TYPE  = 0;									//代表无类型
	 
	 [System.NonSerialized] public static int CONTAINER_CATEGORY_ID = 1;						//物体的类别
	 [System.NonSerialized] public static int GOOD_CATEGORY_ID = 2;
	 [System.NonSerialized] public static int BARRIER_CATEGORY_ID = 3;
	 [System.NonSerialized] public static int AREA_CATEGORY_ID = 4;
	 
	 /// <summary>
	 /// Type ids run from 1 to 10, one per constant below, so arrays indexed by type need this
	 /// count plus one slot.
	 /// </summary>
	 [System.NonSerialized] public static int STATIC_OBJECT_TYPE_NUM  = 10;						//物体的种类数量
	 [System.NonSerialized] public static int CONTAINER_01_TYPE = 1;
	 [System.NonSerialized] public static int AMMO_01_TYPE = 2;
	 [System.NonSerialized] public static int MONEY_01_TYPE = 3;
	 [System.NonSerialized] public static int MEDIC_01_TYPE = 4;
	 [System.NonSerialized] public static int BARRIER_01_TYPE = 5;
	 [System.NonSerialized] public static int DESTINATION_01_TYPE = 6;
	 [System.NonSerialized] public static int CONTAINER_02_TYPE = 7;
	 [System.NonSerialized] public static int CONTAINER_03_TYPE = 8;
	 [System.NonSerialized] public static int MONEY_02_TYPE = 9;
	 [System.NonSerialized] public static int INFINITE_01_TYPE = 10;
	 
	 [System.NonSerialized] public static string STATIC_OBJECT_RESOURCES_PATH  = "StaticObject/Item_01_Step_05";
		                                                                       //物体资源的资源目录
	 [System.NonSerialized] public static string[] STATIC_OBJECT_TRANSFORM_PATH          =   new string[]{"","Container_01","Ammo_01","Money_01","Medic_01",
        "Barrier_01","Destination_01","Container_02","Container_03","Money_02","Infinite_01"};//物体的Transform路经
	 
	 /// <summary>
	 /// Only indexes 1, 7 and 8, the three CONTAINER types, hold 1.0; every other type holds 0.
	 /// </summary>
	 [System.NonSerialized] public static float[]  CONTAINER_DROP_POSSIBILITY = new float[]{0.0f,1.0f,
		                                                    0.0f,0.0f,0.0f,0.0f,0.0f,1.0f,1.0f,0.0f,0.0f};	 			   	   	   		//容器掉落物品的概率
	 
	 //Static Object Data
	 [System.NonSerialized] public static int [] STATIC_OBEJCT_COLLISION_RADIUS = new int[]{-1,80,60,60,60,70,70,80,80,60,60};	   	   	   //物体的碰撞半径
	 [System.NonSerialized] public static int STATIC_OBJECT_COLLISION_CRITICAL_EDGE = 4;	   	   	   						  					  
	 /// <summary>
	 /// Only the three container types have HP (40); every other type is 0.
	 /// </summary>
	 [System.NonSerialized] public static float[] HP_MAX_VALUE = new float[]{0.0f,40.0f,0,0,0,0,0,40,40,0.0f,0.0f}  ;					  //物体的血量上限
	 /// <summary>
	 /// The up, hold and down phases below last 0.04 each, so one hit flash takes 0.12 with
	 /// HIT_FLASH_TIMES of 1.
	 /// </summary>
	 [System.NonSerialized] public static Color HIT_FLASH_COLOR = new Color(1.0f,0.941f,0.427f,1.0f);
	 [System.NonSerialized] public static float HIT_FLASH_UP_TIME = 0.04f;
	 [System.NonSerialized] public static float HIT_FLASH_HOLD_TIME = 0.04f;
	 [System.NonSerialized] public static float HIT_FLASH_DOWN_TIME = 0.04f;
	 [System.NonSerialized] public static int HIT_FLASH_TIMES = 1;
	 [System.NonSerialized] public static float AMMO_INCREASE_RATIO = 0.25f;
	 [System.NonSerialized] public static float PVP_AMMO_INCREASE_RATIO = 0.25f;
	 [System.NonSerialized] public static float MEDIC_INCREASE_RATIO = 0.2f;
	 
	 //Good Drop Data
	 [System.NonSerialized] private static float MONEY_01_INCREASE_VALUE = 10.5f;
	 [System.NonSerialized] private static float MONEY_02_INCREASE_VALUE = 3.5f;
	 [System.NonSerialized] public static float DROP_GOOD_RADIUS = 100.0f;							 //掉落好东西的半径 
	 [System.NonSerialized] public static Color GOOD_FLASH_COLOR = new Color(1.0f,1.0f,1.0f,0.1f);	 //掉落物之闪烁颜色
	 [System.NonSerialized] public static float GOOD_FLASH_UP_TIME = 0.125f;
	 [System.NonSerialized] public static float GOOD_FLASH_HOLD_TIME = 0.0f;
	 [System.NonSerialized] public static float GOOD_FLASH_DOWN_TIME = 0.125f;
	 [System.NonSerialized] public static int GOOD_FLASH_TIMES = 9;
	 
	 //Drop Object Data
	 [System.NonSerialized] public static float LIFE_TIME = 15.0f;
	 /// <summary>
	 /// This must stay below the GOOD_FLASH fields because static initializers run in textual
	 /// order. With the current values it is (0.125 + 0 + 0.125) x 9 = 2.25, against a LIFE_TIME of
	 /// 15.
	 /// </summary>
	 [System.NonSerialized] public static float FLASH_TIME = 
			(GOOD_FLASH_UP_TIME+GOOD_FLASH_HOLD_TIME+GOOD_FLASH_DOWN_TIME)*GOOD_FLASH_TIMES;
	 
	 //Function
	 public static float GET_MONEY_01_INCREASE_VALUE(int hardLevel){
		return MONEY_01_INCREASE_VALUE*NPCData.HARD_LEVEL_MONEY_RATIO_LIST[hardLevel];
	 }
	 /// <summary>
	 /// Uses the same lookup with the smaller base 3.5, a third of MONEY_01's 10.5, so a ratio of 2
	 /// gives 7.
	 /// </summary>
	 public static float GET_MONEY_02_INCREASE_VALUE(int hardLevel){
		return MONEY_02_INCREASE_VALUE*NPCData.HARD_LEVEL_MONEY_RATIO_LIST[hardLevel] ;
	 } 
}
