using UnityEngine;

/// <summary>
/// Scene names handed to Application.LoadLevel / LoadLevelAsync and to SceneGeneralLogic as the
/// next scene. A menu scene exists in three layouts: X for the iPhone screen, X_IPAD and
/// X_IPHONE_5, and the caller picks one by GlobalVars.GetScreenMode(). The entry, index, level and
/// debug scenes have one layout only.
/// </summary>
[System.Serializable]
public class SceneGeneralLogicData
{
	public static string GAME_ENTRY_SCENE = "GameEntry";
	
	public static string INDEX_MENU = "Index";
	
	public static string LOADING_MENU = "Loading";
	public static string LOADING_MENU_IPAD = "Loading_iPad";
	public static string LOADING_MENU_IPHONE_5 = "Loading_iPhone5";
	
	public static string GAME_LEVEL_SCENE = "Level";
	
	public static string MAP_MENU = "Map";
	public static string MAP_MENU_IPAD = "Map_iPad";
	public static string MAP_MENU_IPHONE_5 = "Map_iPhone5";
	
	public static string STORE_MENU = "Store";
	public static string STORE_MENU_IPAD = "Store_iPad";
	public static string STORE_MENU_IPHONE_5 = "Store_iPhone5";
	
	public static string FRIEND_MENU = "Friend";
	public static string FRIEND_MENU_IPAD = "Friend_iPad";
	public static string FRIEND_MENU_IPHONE_5 = "Friend_iPhone5";
	
	public static string ACHIEVE_MENU = "Achieve";
	public static string ACHIEVE_MENU_IPAD = "Achieve_iPad";
	public static string ACHIEVE_MENU_IPHONE_5 = "Achieve_iPhone5";
	
	public static string MULTI_PLAYER_GAME_LOBBY = "MultiPlayerGameLobby";
	public static string MULTI_PLAYER_GAME_LOBBY_IPAD = "MultiPlayerGameLobby_iPad";
	public static string MULTI_PLAYER_GAME_LOBBY_IPHONE_5 = "MultiPlayerGameLobby_iPhone5";
	
	public static string MULTI_PLAYER_GAME_ROOM = "MultiPlayerGameRoom";
	public static string MULTI_PLAYER_GAME_ROOM_IPAD = "MultiPlayerGameRoom_iPad";
	public static string MULTI_PLAYER_GAME_ROOM_IPHONE_5 = "MultiPlayerGameRoom_iPhone5";
	
	public static string DEBUG_REGIST_MENU = "DebugRegist";
}
