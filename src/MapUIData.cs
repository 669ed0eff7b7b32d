using UnityEngine;

/// <summary>
/// Unity does not serialize static fields, so these values cannot be set per instance in the
/// Inspector. STAGE_FLASH_DOWN_TIME has no initializer, so it is 0.
/// </summary>
[System.Serializable]
public class MapUIData : System.Object
{
	//Resource path for map ui
	static public string MAP_UI_RESOURCES_PATH = "Menus/MapV2/Map_V3";
	
	//Camera Parameters
	static public int CAMERA_NEAR_Z_3_2 = -900;
	
	/// <summary>
	/// The 4:3 camera sits 180 units further back than the 3:2 and 16:9 ones.
	/// </summary>
	static public int CAMERA_NEAR_Z_4_3 = -1080;
	
	static public int CAMERA_NEAR_Z_16_9 = -900;
	
	//The unlocked color for a stage
	static public Color INNER_UNLOCK_COLOR = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	
	/// <summary>
	/// Unlocked stages keep a full-white inner and a grey frame. Locked ones dim both.
	/// </summary>
	static public Color FRAME_UNLOCK_COLOR = new Color(0.3450f, 0.3450f, 0.3450f, 1.0f);
	
	//The locked color for a state
	static public Color INNER_LOCKED_COLOR = new Color(0.2f, 0.2f, 0.2f, 1.0f);
	
	static public Color FRAME_LOCKED_COLOR = new Color(0.1f, 0.1f, 0.1f, 1.0f);
	
	//Move ratio
	static public float MOVE_RATIO = 1.0f;
	
	//Riseup time for the flash stage
	static public float STAGE_FLASH_UP_TIME = 0.6f;
	
	//high time for the flash stage
	static public float STAGE_FLASH_HOLD_TIME = 1000000000.0f;
	
	//down time for the flash stage
	static public float STAGE_FLASH_DOWN_TIME;
	
	//How many times of flashing
	static public int STAGE_FLASH_TIMES = 1;

	//The position of the flashing stage
	static public Vector2[] STAGE_POSITION_LIST = 
	{
		new Vector2(151.6f, 287.6f),

		new Vector2(-82.9f, 73.3f),

		new Vector2(-247.0f, 225.8f),
		
		new Vector2(-340.0f, 46.3f),
		
		new Vector2(-322.7f, -111.1f),
		
		new Vector2(-4.0f, -48.4f),
		
		new Vector2(283.5f, 139.4f),
		
		new Vector2(340.0f, -50.4f),
		
		new Vector2(89.8f, -234.2f),
		
		new Vector2(-170.1f, -273.4f),

		new Vector2(-352.0f, -375.0f)
		
	};
}
