/*
 * Handles server-pushed special settings and per-user status flags. Two values are kept in the
 * shared LanraRaGameData store under "RestrictContent" and "FreeCoinToken". The free-limit version
 * lives only in a static field, so it starts at 0 after each restart. HandleSPSetup,
 * HandleUserSPQuery and HandleUserSPSetup each dispatch on a type code, throw on codes they don't
 * know, and otherwise end by serializing the whole store.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;

[Serializable]
public class SPGeneralLogic {
    
    /// <summary>
    /// Type codes for HandleSPSetup. The user status codes below are a separate set whose values
    /// overlap with these.
    /// </summary>
    public static int RESTRICT_CONTENT = 1;
    public static int FREE_LIMIT_CONTENT = 2;
    public static int REWARD_LAST_UID = 3;
    public static int NETWORK_NEED_GAME_VERSION = 4;

    // user
    public static int TAKE_FREE_COIN = 1;
    public static int USE_IAP_CRACKER = 2;
    
    public static int FREE_COIN_NUM = 100;

    /// <summary>
    /// Must match the length of _keyList, since DeleteAll removes keys by counting up to it.
    /// </summary>
    private static System.Int32 _keyNum = 2;
    private static string[] _keyList = new string[]{"RestrictContent", "FreeCoinToken"};

    /// <summary>
    /// Not persisted; set only by SetFreeLimitContentVersion.
    /// </summary>
    private static int _freeLimitedVersion = 0;

    // initalize deserialize and get value
    public static void Init(){
        // Writes defaults only for missing keys, so stored values survive Init.
        if (!LanraRaGameData.GetInstance().HasKey(_keyList[(int)0]))
            LanraRaGameData.GetInstance().SetInt(_keyList[(int)0], 0);
        
        if (!LanraRaGameData.GetInstance().HasKey(_keyList[(int)1]))
            LanraRaGameData.GetInstance().SetInt(_keyList[(int)1], 0);
        
        Save();
    }
    
    // serialize for data
    public static void Save(){
        LanraRaGameData.GetInstance().Serialize();
    }

    public static void DeleteAll(){
        for (int i = 0; i < _keyNum; i ++)
            LanraRaGameData.GetInstance().RemoveKey(_keyList[(int)i]);
        Save();
    }

    /// <summary>
    /// Each nested if keeps its own else, so the else-if chain stays on spType. An unknown type
    /// throws before Save is reached.
    /// </summary>
    public static void HandleSPSetup(int spType, int result){
        if (spType == RESTRICT_CONTENT)
            SPGeneralLogic.SetRestrictContentVersion(result);
        
        else if (spType == FREE_LIMIT_CONTENT)
            if (result == 3333 && (GlobalVars.BUILD_VERSION == GlobalVars.MARKET_DEV)){
                // In a MARKET_DEV build a result of 3333 adds 4100 hard coins when the player
                // holds fewer than 10, and the free-limit version is left unchanged; any other
                // result sets that version.
                if (PlayerGeneralLogic.GetHardCoinNum() < 10)
                    PlayerGeneralLogic.IncreaseHardCoinNum(4100);
            } else 
                SPGeneralLogic.SetFreeLimitContentVersion(result);
        
        else if (spType == REWARD_LAST_UID)
            if (result >= PlayerGeneralLogic.GetUserID()){
                GameObject oldUserDialog = GameObject.Instantiate(Resources.Load("AlertPlugins/AlertDialogPlugin")) as GameObject;
                (oldUserDialog.GetComponent(typeof(MonoAlertDialogPlugin)) as MonoAlertDialogPlugin).SetAlertType(MonoAlertDialogPlugin.TAKE_OLD_USER_REWARD_TYPE);
                AlertDialogManager.ShowNotificationAlertDialog(LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.OLD_USER_REWARD_TITLE_TEXT_ID),
                                                               LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.OLD_USER_REWARD_TEXT_ID),
                                                               LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.TAKE_BUTTON_TEXT_ID),
                                                               null);
            } else {
                SetFreeCoinTaken();
                MonoNetworkManager.GetInstance().AddNextSession(new UserSetStatusSession((byte)SPGeneralLogic.TAKE_FREE_COIN, 1));
            }
        else if (spType == NETWORK_NEED_GAME_VERSION) {
            // If no "LobbyNetworkManager" object exists, the required version is dropped.
            if (GameObject.Find("LobbyNetworkManager") != null)
                (GameObject.Find("LobbyNetworkManager").GetComponent(typeof(MonoLobbyNetworkManager)) as MonoLobbyNetworkManager).SetNetworkGameRequiredVersion(result);
        }
        else
            throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);

        Save();
    }

    // RestrictContent
    public static bool IsRestrictContentOn(){ return LanraRaGameData.GetInstance().GetInt(_keyList[(int)0]) >= GlobalVars.GetGameVersionShort(); }
    public static void SetRestrictContentVersion(int ver){ LanraRaGameData.GetInstance().SetInt(_keyList[(int)0], ver); Save(); }
    
    /// <summary>
    /// On when the in-memory version is at least the short game version; with the default 0 it is
    /// off for any version above 0.
    /// </summary>
    public static bool IsFreeLimitContentOn() { 
        return SPGeneralLogic._freeLimitedVersion >= GlobalVars.GetGameVersionShort();
    }
      
    public static void SetFreeLimitContentVersion(int ver) { 
        SPGeneralLogic._freeLimitedVersion = ver;
    }

    /// <summary>
    /// For TAKE_FREE_COIN, a 0 result asks the server for REWARD_LAST_UID, but only for a user with
    /// an ID; the reply is handled by HandleSPSetup. A non-zero result marks the coin as taken.
    /// </summary>
    public static void HandleUserSPQuery(int spType, int result){
        if (spType == TAKE_FREE_COIN)
            if (result == 0){
                // old user no reward
                MonoNetworkManager networkManager = MonoNetworkManager.GetInstance();
                if (PlayerGeneralLogic.GetUserID() != PlayerGeneralLogicData.NULL_USER_ID)
                    networkManager.AddNextSession(new SPSession((byte)SPGeneralLogic.REWARD_LAST_UID));
            } else 
                SPGeneralLogic.SetFreeCoinTaken();
        else if (spType == USE_IAP_CRACKER) {
            // nothing to do for this case
        } else
            throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);

        SPGeneralLogic.Save();
    }

    /// <summary>
    /// Only TAKE_FREE_COIN is accepted; any other type throws.
    /// </summary>
    public static void HandleUserSPSetup(int spType, int result){
        if (spType == TAKE_FREE_COIN){
            SPGeneralLogic.SetFreeCoinTaken();
        } else
            throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);

        SPGeneralLogic.Save();
    }
    
    // FreeCoinToken
    public static bool IsFreeCoinTaken(){ return LanraRaGameData.GetInstance().GetInt(_keyList[(int)1]) == 1; }
    /// <summary>
    /// Saves at once, so the flag persists even if the caller's own Save is never reached.
    /// </summary>
    public static void SetFreeCoinTaken(){ 
        LanraRaGameData.GetInstance().SetInt(_keyList[(int)1], 1);
        Save();
    }
}
