/*
 * Notification tab of the friend screen. Activating it plays a click and starts
 * QueryNotificationList. The static CallBack shows the no-notification message or instantiates the
 * NotificationScroller prefab, depending on the list length. Core shows the attention mark only
 * while the list is non-empty, and swaps a present scroller for the message once the list empties.
 * Deactivating destroys both objects, found by their names.
 */
using UnityEngine;

[System.Serializable]
public class NotificationTab  : SingleTabBase  
{
    # region CONST_DATA
    # endregion
    
    # region INIT
    public NotificationTab(Transform btnUp, Transform btnDown, int width, int height, int tabID, TabManagerBase tabManager)
        :base(btnUp, btnDown, width, height, tabID, tabManager)
    {

    }
    # endregion
    
    # region EVENT_HANDLER

    protected override void OnActiveHandler()
    {
        MonoFriendTab tab = (MonoFriendTab)GameObject.Find("FriendTab").GetComponent(typeof(MonoFriendTab));
        tab.GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
        // The coroutine runs on the FriendTab's MonoFriendTab, since this tab object is created
        // with new.
        tab.StartCoroutine(FriendGeneralLogic.QueryNotificationList(FriendGeneralLogic.NOTI_LIST));
    }

    protected override void OnUnActiveHandler()
    {
        // These names are the ones set in CallBack and ShowMessage.
        if (GameObject.Find("NotificationScroller"))
            GameObject.Destroy(GameObject.Find("NotificationScroller"));
        if (GameObject.Find("NotificationStatusText"))
            GameObject.Destroy(GameObject.Find("NotificationStatusText"));    
    }

    # endregion
    
    # region EFFECT_PUBLIC
    public override void Core()
    {
        // While the wheel shows, neither the base tab handling nor the mark update runs.
        if (LoadingWheel.IsShow()) { return; }

        base.Core();
        if (FriendGeneralLogic.GetNotificationListLength() == 0)
        {
            // AttentionMark is found under the up graphic's parent; zero scale hides it and one
            // scale shows it.
            _buttonUp.parent.Find("AttentionMark").transform.localScale = Vector3.zero;
            
            // The scroller check limits the swap to one time: once the scroller is gone, later
            // frames find nothing and add no further messages.
            if (GameObject.Find("NotificationScroller"))
            {
                GameObject.Destroy(GameObject.Find("NotificationScroller"));
                ShowMessage(CommonMenuUIData.NO_NOTIFICATION_TEXT_ID, CommonMenuUIData.WHITE_COLOR_1);
            }
        }
        else
            _buttonUp.parent.Find("AttentionMark").transform.localScale = Vector3.one;
    }


    # endregion
    
    # region EFFECT_PRIVATE
    # endregion

    # region UTILITY
    /// <summary>
    /// Each call instantiates a new message object and renames it so OnUnActiveHandler can find it
    /// by name.
    /// </summary>
    public static void ShowMessage(int textid, Color colorid)
    {
        _notificationStatus  = (GameObject)GameObject.Instantiate(Resources.Load("Menus/Friend/NotificationStatusText"));
        _notificationStatus.name = "NotificationStatusText";
        CommonMenuUIData.SetupStoreFrameTitleFrontText(_notificationStatus.transform, textid);
        _notificationStatus.transform.renderer.material.SetColor("_Color", colorid);
    }

    protected override void NoticeManagerActive(int tabID)
    {
        // The tabID argument is not used; this tab always activates its own _tabID.
        _tabManager.SetActive(_tabID);
    }

    # endregion
    
    # region CALLBACK
    public static void CallBack()
    {
        if (FriendGeneralLogic.GetNotificationListLength() == 0)
        {
            ShowMessage(CommonMenuUIData.NO_NOTIFICATION_TEXT_ID, CommonMenuUIData.WHITE_COLOR_1);
        }
        else
        {
            _notificationScroller = (GameObject)GameObject.Instantiate(Resources.Load("Menus/Friend/NotificationScroller"));
            _notificationScroller.name = "NotificationScroller";
        }
    }

    # endregion
    
    # region MEMBER
    [System.NonSerialized] private static GameObject  _notificationScroller;
    [System.NonSerialized] private static GameObject _notificationStatus;
    # endregion
}
