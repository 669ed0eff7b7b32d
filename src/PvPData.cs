using UnityEngine;

/// <summary>
/// Unity does not serialize these static tuning values.
/// </summary>
[System.Serializable]
public class PvPData : System.Object
{
	//how many players to be fetched from the server
	static public int FETCH_REMOTE_PLAYER_NUMBER = 5;
	
	//the resource path of the pvp player figure view
	static public string PVP_PLAYER_FIGURE_VIEW_RESOURCE_PATH = "Menus/PvP/PvPPlayerFigureView";
	
	//the resource path of the pvp player figure view v2
	static public string PVP_PLAYER_FIGURE_VIEW_V2_RESOURCE_PATH = "Menus/PvP/PvPPlayerFigureViewV2";
	
	//The resource path of the pvp dialog
	static public string PVP_DIALOG_RESOURCE_PATH = "Menus/PvP/PvPDialogFrame";
	
	//PvP Battle
	static public float PVP_AMMO_MAX_RATIO = 0.5f;
	static public float PVP_HURT_RATIO = 1.0f;
	/// <summary>
	/// The starting ammo share of 0.3 sits below the 0.5 maximum share.
	/// </summary>
	static public float PVP_INIT_AMMO_RATIO = 0.3f;
	
	//special ammo item consuming
	static public float ROUND_AMMO_SHOOT_RATIO = 0.34f;
	
	//the time to refresh ammo
	static public float AMMO_REFRESH_TIME = 10.0f;
	/// <summary>
	/// Keep this equal to the length of AMMO_DROP_POSTION_LIST, which holds 2 entries.
	/// </summary>
	static public int AMMO_DROP_POSITION_NUMBER = 2;
	static public Vector2[] AMMO_DROP_POSTION_LIST = {new Vector2(600, 700), new Vector2(600, 100)};

}
