/*
 * Static layout data for scene 11: sky color, resource path, platform size, item spawning, and 19
 * landscape pieces. The five LANDSCAPE arrays are parallel, so index i in each one describes the
 * same piece. Each of them must keep LANDSCAPE_NUM entries.
 */
using UnityEngine;
[System.Serializable]
public class Scene_11_Data{
	 /// <summary>
	 /// With no initializer, this field and PLATFORM_OFFSET_Y start at 0.
	 /// </summary>
	 [System.NonSerialized] public static int PLATFORM_START_Z;
	 [System.NonSerialized] public static int PLATFORM_OFFSET_Y;

       //Static Initialization
	 [System.NonSerialized] public static Color SKY_COLOR   =   new Color(1.0f,1.0f,1.0f);	//天空颜色
	 [System.NonSerialized] public static string SCENE_RESOURCE_PATH = "Scene/11/Scene11_Step_01";

	 [System.NonSerialized] public static Vector2  PLATFORM_SIZE  = new Vector2(805,1300);	//平台单元的长度与宽度
	 [System.NonSerialized] public static int  PLATFORM_VIEW_NUM   = 4;						//平台单元至于视野的数量,也决定了平台单元的长度
	 [System.NonSerialized] public static int  PLATFORM_CAMERA_BORDER = 300;					//两侧留下的相机可移动的范围）

	 
	 /// <summary>
	 /// With no initializer, this field reads 0 until it is set at run time.
	 /// </summary>
	 [System.NonSerialized] public static int  PLATFROM_ITEM_NUM;
	 [System.NonSerialized] public static int  PLATFORM_ITEM_RANDOM_INTERVAL  = 1400;            //平台上随机生成物体的间隔
	 /// <summary>
	 /// x and y are the low and high ends of the range, 200 to 600.
	 /// </summary>
	 [System.NonSerialized] public static Vector2 PLATFORM_ITEM_Z_RANGE = new Vector2(200,600);   //物体出现的范围

	 /// <summary>
	 /// This must equal the length of each LANDSCAPE array below, which is 19 in each.
	 /// </summary>
	 [System.NonSerialized] public static int  LANDSCAPE_NUM   =   19;
	 /// <summary>
	 /// The names are not in numeric order: index 11 is Back16, and indexes 12 to 15 are Back15,
	 /// Back12, Back13 and Back14. The other arrays follow this order, so index 11 pairs Back16
	 /// with size 424.2 x 141.0, position (528, 509, 1000) and interval 2100.
	 /// </summary>
	 [System.NonSerialized] public static string[]   LANDSCAPE_PATH_LIST = 
		 new string[]{"Back1","Back2","Back3","Back4","Back5","Back6","Back7","Back8","Back9","Back10",
		              "Back11","Back16","Back15","Back12","Back13","Back14","Front1","Front2","Front3"};
																  	//风景物体的路经(挂在资源目录下Landscape)
	 [System.NonSerialized] public static Vector2[]  LANDSCAPE_SIZE   = new Vector2[]{
		new Vector2(360.0f,331.8f),new Vector2(360.0f,331.8f),new Vector2(360.0f,331.8f),new Vector2(360.0f,331.8f),new Vector2(360.0f,331.8f),
		new Vector2(360.0f,331.8f),
		new Vector2(262.8f,213.6f),new Vector2(436.8f,496.2f),new Vector2(793.2f,434.4f),new Vector2(366.6f,538.2f),new Vector2(366.6f,538.2f),
		new Vector2(424.2f,141.0f),new Vector2(191.4f,102.0f),new Vector2(117.0f,193.2f),new Vector2(117.0f,193.2f),new Vector2(117.0f,193.2f),
		new Vector2(969.6f,184.8f),new Vector2(969.6f,184.8f),new Vector2(969.6f,184.8f)
	};										//风景物体的长度和宽度
	 /// <summary>
	 /// The first six pieces sit at x = -1500 to 300 in steps of 360, which equals their 360 width,
	 /// so they line up edge to edge at y 765 and z 1289. Front1 to Front3 sit at x 500, 1500 and
	 /// 2500 with z 0.
	 /// </summary>
	 [System.NonSerialized] public static Vector3[]  LANDSCAPE_INIT_POS   = new Vector3[]{
		new Vector3(-1500,765,1289),new Vector3(-1140,765,1289),new Vector3(-780,765,1289),new Vector3(-420,765,1289), new Vector3(-60,765,1289),
		new Vector3(300,765,1289),
		new Vector3(-1380,469.5f,800.0f),new Vector3(-1095,625.0f,900.0f),new Vector3(-400,618,950),new Vector3(-800,760,1100),new Vector3(300,811,1200),
		new Vector3(528,509,1000),new Vector3(100.0f,400.0f,800.0f),new Vector3(500.0f,750.0f,800.0f),new Vector3(1000.0f,750.0f,800.0f),new Vector3(1500.0f,750.0f,800.0f),
		new Vector3(500.0f,10.0f,0.0f), new Vector3(1500.0f,10.0f,0.0f),new Vector3(2500.0f,10.0f,0.0f)
	};
	 /// <summary>
	 /// Every ratio here is (0, 0).
	 /// </summary>
	 [System.NonSerialized] public static Vector2[]  LANDSCAPE_CAMERA_FOLLOW_RATIO  =   new Vector2[]{
		new Vector2(0.0f,0.0f),new Vector2(0.0f,0.0f),new Vector2(0.0f,0.0f),new Vector2(0.0f,0.0f), new Vector2(0.0f,0.0f),
		new Vector2(0.0f,0.0f),
		new Vector2(0.0f,0.0f),new Vector2(0.0f,0.0f),new Vector2(0.0f,0.0f),new Vector2(0.0f,0.0f),new Vector2(0.0f,0.0f),
		new Vector2(0.0f,0.0f),new Vector2(0.0f,0.0f),new Vector2(0.0f,0.0f),new Vector2(0.0f,0.0f),new Vector2(0.0f,0.0f),
		new Vector2(0.0f,0.0f),new Vector2(0.0f,0.0f),new Vector2(0.0f,0.0f)
	};
	 /// <summary>
	 /// The first six entries, 2160, equal 6 x 360, the combined width of Back1 to Back6. The three
	 /// Front entries, 3000, equal 3 times the 1000 spacing of their starting x.
	 /// </summary>
	 [System.NonSerialized] public static int[] LANDSCAPE_INTERVAL = new int[]{2160,2160,2160,2160,2160,2160,2100,2100,2100,2100,2100,2100,2100,2000,2000,2000,3000,3000,3000};
}
