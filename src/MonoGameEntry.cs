/// <summary>
/// Boots the game from its first scene. Awake caps the frame rate, runs
/// GeneralLogicManager.DeleteAll at most once per run when CLEAR_HISTORY is set, resets two cached
/// role textures, initialises the logic managers and hides whichever index logo does not match the
/// screen mode. Start logs the device address in debug builds. On the BUILD_91 branch it sets up
/// the Bonjour plugin and returns without calling EnterGame. On other branches it calls EnterGame,
/// which records the scene to follow and then loads the index menu.
/// </summary>
[System.Serializable]
public class MonoGameEntry : UnityEngine.MonoBehaviour
{
    public MonoGameEntry()
    {
    }
    [System.NonSerialized]
    private static bool _firstTime = true;
    public  virtual void Awake()
    {
        UnityEngine.Application.targetFrameRate = GlobalVars.FRAME_RATE;
        if (_firstTime && GlobalVars.CLEAR_HISTORY)
            {
                _firstTime = false;
                GeneralLogicManager.DeleteAll();
            }
        // Both caches are reset on every Awake, not only the first one, and this happens before
        // InitAll runs.
        RoleUVGeneralLogic.CACHE_LOCAL_PLAYER_TEXTURE = null;
        RoleUVGeneralLogic.CACHE_REMOTE_PLAYER_TEXTURE = null;
        GeneralLogicManager.InitAll();
        // Scaling a logo to zero hides it while leaving it active. GameObject.Find returns null
        // for a missing name, so both logo objects must exist in the scene or the transform access
        // throws.
        if (GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
            {
                UnityEngine.GameObject.Find("IndexLogoIPhone").transform.localScale = UnityEngine.Vector3.zero;
            }
        else
            {
                UnityEngine.GameObject.Find("IndexLogoIPad").transform.localScale = UnityEngine.Vector3.zero;
            }
    }
    public  virtual void Start()
    {
        if (GlobalVars.DEBUG_BUILD)
            {
                UnityEngine.Debug.Log("Mac:" + GlobalVars.GetMacAddress());
            }
        if (GlobalVars.BUILD_BRANCH == GlobalVars.BUILD_91)
            {
                Bonjour.setAppId(MonoThe91Plugin.APP_ID_91);
                Bonjour.setAppKey(MonoThe91Plugin.APP_KEY_91);
                ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("91Plugins/The91Plugin") as UnityEngine.GameObject)).name = "The91Plugin";
                if (GlobalVars.DEBUG_91)
                    {
                        Bonjour.debugMode();
                    }
                Bonjour.checkUpdate();
            }
        // This repeats the branch test above so that, on this branch, Start ends before EnterGame
        // and no scene change begins here.
        if (GlobalVars.BUILD_BRANCH == GlobalVars.BUILD_91)
            {
                return;
            }
        EnterGame();
    }
    /// <summary>
    /// Players who passed the in-level tutorial go to the map menu variant for their screen: iPad,
    /// iPhone 5, or the default for any other mode. Everyone else goes straight to
    /// GAME_LEVEL_SCENE.
    /// </summary>
    public  virtual void EnterGame()
    {
        if (PlayerGeneralLogic.GetPassInLevelTutorial())
            {
                if (GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
                    {
                        SceneGeneralLogic.SetNextScene(SceneGeneralLogicData.MAP_MENU_IPAD);
                    }
                else
                    {
                        if (GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE)
                            {
                                SceneGeneralLogic.SetNextScene(SceneGeneralLogicData.MAP_MENU_IPHONE_5);
                            }
                        else
                            {
                                SceneGeneralLogic.SetNextScene(SceneGeneralLogicData.MAP_MENU);
                            }
                    }
            }
        else
            {
                SceneGeneralLogic.SetNextScene(SceneGeneralLogicData.GAME_LEVEL_SCENE);
            }
        // The chosen scene is only recorded through SetNextScene. The scene loaded here is always
        // INDEX_MENU.
        UnityEngine.Application.LoadLevel(SceneGeneralLogicData.INDEX_MENU);
    }
}
