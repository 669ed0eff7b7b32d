/*
 * Back-to-map button of the friend screen. A press plays the back sound. Activation shows a
 * loading wheel if none is found, removes the friend scroller and starts loading the map menu
 * scene that matches the screen mode.
 */
using UnityEngine;

[System.Serializable]
public class FriendToMapButton : SimpleRectButtonBase
{
    # region CONST_DATA
    [System.NonSerialized]
    private static int _WIDTH = 300;
    [System.NonSerialized]
    private static int _HEIGHT = 120;
    
    # endregion
    
    # region INIT
    public FriendToMapButton(Transform buttonView) : base(buttonView.Find("MapButtonUp"), buttonView.Find("MapButtonDown"), _WIDTH, _HEIGHT)
    {

    }
    # endregion
    
    # region EVENT_HANDLER
    public override void Core()
    {
        base.Core();
    }

    public override void OnActiveHandler()
    {
        if (Application.isLoadingLevel) { return; }

        // The wheel is looked up by name first, so an object named LoadingWheel already in the
        // scene is not duplicated.
        if (!GameObject.Find("LoadingWheel"))
            GameObject.Instantiate(Resources.Load(CommonMenuUIData.LOADING_WHEEL_RESOURCE_PATH) as GameObject);

        // The scroller is destroyed before the asynchronous load starts, while the current scene
        // is still shown.
        if (GameObject.Find("FriendScroller"))
            GameObject.Destroy(GameObject.Find("FriendScroller"));

        // iPad and iPhone 5 modes each have their own map scene; every other mode falls back to
        // the default map scene.
        if (GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
            Application.LoadLevelAsync(SceneGeneralLogicData.MAP_MENU_IPAD);
        else if (GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE)
            Application.LoadLevelAsync(SceneGeneralLogicData.MAP_MENU_IPHONE_5);
        else
            Application.LoadLevelAsync(SceneGeneralLogicData.MAP_MENU);
    }

    public override void OnDownHandler()
    {
        MonoFriendTab tab = (MonoFriendTab)GameObject.Find("FriendTab").GetComponent(typeof(MonoFriendTab));
        tab.GetUIAudioManager().PlaySoundByID(AudioData.UI_BACK_SOUND_ID);
    }
    # endregion
    
    # region EFFECT_PUBLIC
    # endregion
    
    # region EFFECT_PRIVATE
    # endregion
    
    # region UTILITY
    # endregion
    
    # region CALLBACK
    # endregion
    
    # region MEMBER
    # endregion
}
