/*
 * Builds and runs the vertical list of notification rows. Awake creates a VerticalScrollerBase
 * with bounds set by the screen mode, and Start adds one NotificationFrameButton per item from
 * FriendGeneralLogic.GetNotificationList. Update drives the scroller, then every row while the
 * scroller reports InRange. Each row lives both in the scroller and in a local list, so
 * AddNotification and RemoveNotification must change both together.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MonoNotificationScroller : MonoBehaviour  
{
    # region CONST_DATA
    [System.NonSerialized]
    private static int  TOP_RESTRICT = 160; 
    [System.NonSerialized]
    private static int  TOP_RESTRICT_IPAD = 190; 
    [System.NonSerialized]
    private static int  TOP_RESTRICT_IPHONE_5 = 160; 
    /// <summary>
    /// Public; it is passed unchanged to the scroller in every screen mode.
    /// </summary>
    [System.NonSerialized]
    public static float MOVE_RATIO = 0.70f;
    [System.NonSerialized]
    private static int  TOP_BORDER = 90; 
    [System.NonSerialized]
    private static int  TOP_BORDER_IPAD = 100; 
    [System.NonSerialized]
    private static int  TOP_BORDER_IPHONE_5 = 90; 
    [System.NonSerialized]
    private static int  BOTTOM_BORDER = 80;
    [System.NonSerialized]
    private static int  BOTTOM_BORDER_IPAD = 110;
    [System.NonSerialized]
    private static int  BOTTOM_BORDER_IPHONE_5 = 80;
    # endregion
    
    # region INIT
    public virtual void Awake()
    {
        // Bounds are measured from the screen centre. In the default mode with a screen height of
        // 640, the values after the transform become 320-160=160, minus and plus half the width,
        // 320-90=230 and -320+80=-240.
        if (GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
            _scroller = new VerticalScrollerBase(transform, (GlobalVars.GetScreenHeight()/2 - TOP_RESTRICT_IPAD), -GlobalVars.GetScreenWidth()/2, GlobalVars.GetScreenWidth()/2, GlobalVars.GetScreenHeight()/2 - TOP_BORDER_IPAD, -GlobalVars.GetScreenHeight()/2+BOTTOM_BORDER_IPAD, MOVE_RATIO);
        else if (GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE)
            _scroller = new VerticalScrollerBase(transform, (GlobalVars.GetScreenHeight()/2 - TOP_RESTRICT_IPHONE_5), -GlobalVars.GetScreenWidth()/2, GlobalVars.GetScreenWidth()/2, GlobalVars.GetScreenHeight()/2 - TOP_BORDER_IPHONE_5, -GlobalVars.GetScreenHeight()/2+BOTTOM_BORDER_IPHONE_5, MOVE_RATIO);
        else
            _scroller = new VerticalScrollerBase(transform, (GlobalVars.GetScreenHeight()/2 - TOP_RESTRICT), -GlobalVars.GetScreenWidth()/2, GlobalVars.GetScreenWidth()/2, GlobalVars.GetScreenHeight()/2 - TOP_BORDER, -GlobalVars.GetScreenHeight()/2+BOTTOM_BORDER, MOVE_RATIO);
        // Created in Awake so the list exists before Start, or any other caller, adds rows.
        _notificationButtonList = new List<NotificationFrameButton>();

    }

    public virtual void Start()
    {
        List<NotificationItem> NotificationList = FriendGeneralLogic.GetNotificationList();
        // A null list leaves the scroller empty, just as an empty list does.
        if (NotificationList != null)
        {
            for (int i = 0; i < NotificationList.Count; i++)
            {
                AddNotification(NotificationList[i]);
            }
        }
    }
    # endregion

    # region UPDATE
    public virtual void Update()
    {
        // Scrolling and all row input pause while the loading wheel is shown.
        if (LoadingWheel.IsShow())  { return; }

        if (_scroller != null)
            _scroller.Core();

        // Rows get their Core call only while the scroller reports InRange, so presses inside rows
        // are not handled otherwise.
        if (_scroller.InRange())
        {
              for (int i = 0; i < _notificationButtonList.Count; i++)
                  _notificationButtonList[i].Core();      
        }

    }

    public virtual void OnDrawGizmos()
    {
        if (_scroller != null)
            _scroller.GizmosCore();
    }

    public virtual void OnDestroy()
    {

    }
    # endregion

    # region CGF_FUNC
    public virtual void AddNotification(NotificationItem notification)
    {
        // The same row object goes to the scroller, as a frame, and to the local list, for
        // per-frame Core calls.
        NotificationFrameButton notificationFrameButton = new NotificationFrameButton(notification);
        _scroller.AddFrame(notificationFrameButton);
        _notificationButtonList.Add(notificationFrameButton);
    }

    public virtual void RemoveNotification(string notificationID)
    {
        // The ID is the decimal string that GetScrollerFrameID returns, so the scroller frame and
        // the list entry match on the same key.
        _scroller.RemoveFramebyID(notificationID);
        for(int i = 0; i < _notificationButtonList.Count; i++)
        {
            if (_notificationButtonList[i].GetScrollerFrameID() == notificationID)
            {
                // Only the first matching row is destroyed and removed; if an ID appears twice,
                // the later rows stay.
                _notificationButtonList[i].Destroy();
                _notificationButtonList.RemoveAt(i);
                break;
            }
        }
    }
    # endregion

    # region MEMBER
    private VerticalScrollerBase                        _scroller;
    private List<NotificationFrameButton>               _notificationButtonList;

    # endregion
}
