/*
 * Share button for text. The same transform serves as both graphics and the graphic overrides are
 * empty. A press plays a click through the FriendTab's audio manager, and activation calls
 * FriendGeneralLogic.ShareText.
 */
using UnityEngine;

[System.Serializable]
public class ShareTextButton : SimpleRectButtonBase  
{
    # region CONST_DATA
    [System.NonSerialized]
    private static int _WIDTH = 200;
    [System.NonSerialized]
    private static int _HEIGHT = 80;
    # endregion
    
    # region INIT
    public ShareTextButton(Transform buttonView) : base(buttonView, buttonView, _WIDTH, _HEIGHT)
    {
        
    }
    # endregion
    
    # region EVENT_HANDLER
    public override void Core()
    {
        // Nothing, not even the base handling, runs while the loading wheel is shown.
        if (LoadingWheel.IsShow())  { return; }

        base.Core();
    }

    public override void OnActiveHandler()
    {
        FriendGeneralLogic.ShareText();
    }

    public override void OnDownHandler()
    {
        // This handler requires an object named FriendTab with a MonoFriendTab, unlike
        // SharePhotoButton, which plays no sound.
        MonoFriendTab tab = (MonoFriendTab)GameObject.Find("FriendTab").GetComponent(typeof(MonoFriendTab));
        tab.GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
    }
    # endregion
    
    # region EFFECT_PUBLIC
    # endregion
    
    # region EFFECT_PRIVATE
    protected override void SetGraphicDown()
    {
        // do nothing
    }
    
    protected override void SetGraphicUp()
    {
        // do nothing
    }
    # endregion
    
    # region UTILITY
    # endregion
    

    # region CALLBACK
    # endregion
    
    # region MEMBER
    # endregion
}
