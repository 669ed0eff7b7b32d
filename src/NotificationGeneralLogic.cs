/*
 * Schedules a daily "recall" local notification, reports notification-launched sessions, and
 * registers the device's push token with a remote service. Init must run first: it creates the
 * stored DelayDayNum counter, requests remote notification permission, and clears the cached
 * token. CheckNotificationRegistStatus later reads the device token and sends it to
 * SetRemoteProvider. CheckLocalNotification reports received notifications, clears them and the
 * badge, and then reschedules the single recall notification through CheckRecallLocalNotification.
 * The delay counter is kept in LanraRaGameData and is saved after each change.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class NotificationGeneralLogic
{
    [System.NonSerialized]
    private static byte[] _TOKEN;

    [System.NonSerialized]
    private static int _keyNum = 1;

    [System.NonSerialized]
    private static string[] _keyList = new[]{"DelayDayNum"};

    [System.NonSerialized]
    private static int RECALL_TYPE = 1;

    [System.NonSerialized]
    private static string TYPE_ID = "TypeID";

    [System.NonSerialized]
    private static int RECALL_TEXT_START_ID = 600;

    [System.NonSerialized]
    private static int RECALL_TEXT_NUM = 4;

    [System.NonSerialized]
    private static int SAVE_SUCCESS_TEXT_START_ID = 600;

    [System.NonSerialized]
    private static string REMOTE_URL_BASE = "https://push.example/hsod_apns/apns.php?task=register&appname=HSoD&appversion=";


    public static void Init()
    {
        // The getter and setter below throw if this key is absent, so the counter is created here
        // with 0 before any recall is scheduled.
        if(!LanraRaGameData.GetInstance().HasKey("DelayDayNum"))
        {
            LanraRaGameData.GetInstance().SetInt("DelayDayNum",0);
        }

        // Clearing the token makes the next CheckNotificationRegistStatus read it again and
        // re-register it.
        _TOKEN = null;

        if(GlobalVars.BUILD_BRANCH != GlobalVars.BUILD_91)
        {
            NotificationServices.RegisterForRemoteNotificationTypes(RemoteNotificationType.Alert | RemoteNotificationType.Badge | RemoteNotificationType.Sound);
        }

        Save();
    }

    public static void Save()
    {
        LanraRaGameData.GetInstance().Serialize();
    }

    /// <summary>
    /// After this, GetDelayDayNumber throws until Init runs again.
    /// </summary>
    public static void DeleteAll()
    {
        for(int i = 0 ; i < _keyNum ; i ++)
        {
            LanraRaGameData.GetInstance().RemoveKey(_keyList[i]);            
        }

        Save();
    }

    /// <summary>
    /// Runs synchronously and returns null instead of yielding. Registration happens once per Init,
    /// and only when some remote type is enabled.
    /// </summary>
    public static IEnumerator CheckNotificationRegistStatus()
    {
        if(NotificationServices.enabledRemoteNotificationTypes != RemoteNotificationType.None && _TOKEN == null)
        {
            _TOKEN = NotificationServices.deviceToken;
            if(_TOKEN != null)
            {
                // Turns the bytes into bare hex. For example, {0xAB,0xCD} becomes "AB-CD", then
                // "%AB%CD", then "ABCD" once every "%" is removed.
                string token = "%" + System.BitConverter.ToString(_TOKEN).Replace("-","%");
                token = token.Replace("%",string.Empty);
                SetRemoteProvider(token);
            }
            else
            {
                Debug.Log("APNS Error: " + NotificationServices.registrationError);
            }
        }

        return null;
    }

    private static void SetDelayDayNumber(int dayNum)
    {
        if(!LanraRaGameData.GetInstance().HasKey("DelayDayNum"))
        {
            throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }

        LanraRaGameData.GetInstance().SetInt("DelayDayNum",dayNum);
        Save();
    }

    private static int GetDelayDayNumber()
    {
        if(!LanraRaGameData.GetInstance().HasKey("DelayDayNum"))
        {
            throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }

        return LanraRaGameData.GetInstance().GetInt("DelayDayNum");
    }

    public static void CheckRemoteNotification()
    {
        if(NotificationServices.remoteNotificationCount > 0)
        {
            DataCollectManager.AddEvent(DCEvent.GenerateNotificationEnterEvent(false));
            NotificationServices.ClearRemoteNotifications();
        }
    }

    public static void CheckLocalNotification()
    {
        if(NotificationServices.localNotificationCount > 0)
        {
            int count = 0;
            foreach(LocalNotification notice in NotificationServices.localNotifications)
            {
                // Empty-body notifications are the ones ClearAppBadge posts, so they are left out
                // of the count that decides whether a notification-entry event is logged.
                if(notice.alertBody == string.Empty)
                {
                    count ++;
                }
            }
            if(NotificationServices.localNotificationCount - count > 0)
            {
                DataCollectManager.AddEvent(DCEvent.GenerateNotificationEnterEvent(true));
            }
            NotificationServices.ClearLocalNotifications();
        }

        // Clearing again after the badge reset drops the notification that ClearAppBadge has just
        // presented.
        ClearAppBadge();
        NotificationServices.ClearLocalNotifications();
        if(GlobalVars.BUILD_BRANCH == GlobalVars.BUILD_91 || NotificationServices.enabledRemoteNotificationTypes != RemoteNotificationType.None)
        {
            CheckRecallLocalNotification();
        }
    }

    private static void ClearAppBadge()
    {
        // Presented immediately with badge -1 and an empty body. CheckLocalNotification uses the
        // empty body to tell it apart from notifications the user saw.
        LocalNotification notice = new LocalNotification();
        notice.applicationIconBadgeNumber = -1;
        notice.alertBody = string.Empty;
        NotificationServices.PresentLocalNotificationNow(notice);
    }

    private static void CheckRecallLocalNotification()
    {
        bool initDayNumber = true;
        LocalNotification notice = null;
        // Cancels every pending notification whose userInfo TypeID equals RECALL_TYPE, so at most
        // one recall stays scheduled. A notification without TypeID counts as type 0.
        for(int i = 0 ; i < NotificationServices.scheduledLocalNotifications.Length ; i ++)
        {
            notice = NotificationServices.scheduledLocalNotifications[i];
            int typeID = 0;
            if(notice.userInfo.Contains(TYPE_ID))
            {
                typeID = (int)notice.userInfo[TYPE_ID];
            }
            if(typeID == RECALL_TYPE)
            {
                NotificationServices.CancelLocalNotification(notice);
                initDayNumber = false;
            }
        }

        notice = new LocalNotification();
        int dayNumber = GetDelayDayNumber();
        // The stored counter grows only when no recall was pending. A stored 0 becomes 1, the
        // notification fires tomorrow, and it uses text 600 + 1 % 4 = 601. When a recall was
        // pending, the stored value is reused unsaved, and at least 1 so the recall never lands on
        // today.
        if(initDayNumber)
        {
            dayNumber ++;
            SetDelayDayNumber(dayNumber);
        }
        else
        {
            if(dayNumber == 0) 
            {
                dayNumber = 1;
            }
        }

        System.DateTime now = System.DateTime.Now.AddDays(dayNumber);
        // Fires at 20:00 local time on the target day, whatever the current hour.
        System.DateTime dest = new System.DateTime(now.Year,now.Month,now.Day,20,0,0,System.DateTimeKind.Local);

        notice.fireDate = dest;
        System.Collections.IDictionary dict = TypeDictionary.StrIntDict();
        dict[TYPE_ID] = RECALL_TYPE;
        notice.userInfo = dict;

        // Cycles through RECALL_TEXT_NUM texts. Day 4 gives 600 + 0 = 600, and day 5 gives 601.
        int recallStartTextID = RECALL_TEXT_START_ID + (dayNumber % RECALL_TEXT_NUM);

        if(GlobalVars.BUILD_BRANCH == GlobalVars.BUILD_91 || (NotificationServices.enabledRemoteNotificationTypes & RemoteNotificationType.Alert) != 0)
        {
            notice.alertBody = LocalizationGeneralLogicData.GetTextByID(recallStartTextID);
        }
        if(GlobalVars.BUILD_BRANCH == GlobalVars.BUILD_91 || (NotificationServices.enabledRemoteNotificationTypes & RemoteNotificationType.Badge) != 0)
        {
            notice.applicationIconBadgeNumber = 1;
        }
        if(GlobalVars.BUILD_BRANCH == GlobalVars.BUILD_91 || (NotificationServices.enabledRemoteNotificationTypes & RemoteNotificationType.Sound) != 0)
        {
            notice.soundName = LocalNotification.defaultSoundName;
        }
        // Without this branch condition or any enabled remote type, the notice is built but never
        // scheduled.
        if(GlobalVars.BUILD_BRANCH == GlobalVars.BUILD_91 || NotificationServices.enabledRemoteNotificationTypes != RemoteNotificationType.None)
        {
            NotificationServices.ScheduleLocalNotification(notice);
        }
    }

    private static void SetRemoteProvider(string token)
    {
        // The query values are appended as-is, with no URL escaping. The user ID is sent both as
        // devicename and as clientid.
        string url = REMOTE_URL_BASE + GlobalVars.GetGameVersionString();
        url = url + "&deviceuid=" + GlobalVars.GetUUID();
        url = url + "&devicetoken=" + token;
        url = url + "&devicename=" + PlayerGeneralLogic.GetUserID();
        url = url + "&clientid=" + PlayerGeneralLogic.GetUserID();
        url = url + "&devicemodel=" + GlobalVars.GetDeviceType();
        url = url + "&deviceversion=" + iPhoneSettings.systemVersion;


        if((NotificationServices.enabledRemoteNotificationTypes & RemoteNotificationType.Alert) != 0)
        {
            url = url + "&pushalert=enabled";
        }
        else
        {
            url = url + "&pushalert=disabled";
        }

        if((NotificationServices.enabledRemoteNotificationTypes & RemoteNotificationType.Badge) != 0)
        {
            url = url + "&pushbadge=enabled";
        }
        else
        {
            url = url + "&pushbadge=disabled";
        }

        if((NotificationServices.enabledRemoteNotificationTypes & RemoteNotificationType.Sound) != 0)
        {
            url = url + "&pushsound=enabled";
        }
        else
        {
            url = url + "&pushsound=disabled";
        }

        if(GlobalVars.NOTIFICATION_RELEASE)
        {
            url = url + "&development=production";
        }
        else
        {
            url = url + "&development=sandbox";
        }

        // Starts the request without keeping the object, so the response and any error are never
        // read.
        new WWW(url);
    }
}
