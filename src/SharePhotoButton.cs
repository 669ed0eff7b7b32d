/*
 * Share button of the photo dialog. The same transform serves as up and down graphic, the empty
 * overrides disable press graphics, and no sound plays on press. Activation calls
 * FriendGeneralLogic.SharePhoto. Core ignores input while the loading wheel is shown, which covers
 * the time MonoWeiboDialog spends preparing the photo.
 */
using UnityEngine;

[System.Serializable]
public class SharePhotoButton : SimpleRectButtonBase  
{
    # region CONST_DATA
    [System.NonSerialized]
    private static int _WIDTH = 200;
    [System.NonSerialized]
    private static int _HEIGHT = 80;
    # endregion
    
    # region INIT
    public SharePhotoButton(Transform buttonView) : base(buttonView, buttonView, _WIDTH, _HEIGHT)
    {
        
    }
    # endregion
    
    # region EVENT_HANDLER
    public override void Core()
    {
        // The base handling is skipped entirely while the wheel is visible.
        if (LoadingWheel.IsShow())  { return; }
        
        base.Core();
    }

    public override void OnActiveHandler()
    {
        FriendGeneralLogic.SharePhoto();
    }

    public override void OnDownHandler()
    {
        // do nothing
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
