// Stand-in for Unity's iOS NotificationServices, LocalNotification and RemoteNotificationType: local
// notifications are kept in lists (scheduled, and received: those presented now or whose fire date
// has passed); remote registration keeps the requested types and gives the device token, as a phone
// does once registered: 32 bytes derived from SystemInfo.deviceUniqueIdentifier (SHA-256), the same for
// the same device on every launch; none before registering. registrationError stays null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	[Flags]
	public enum RemoteNotificationType
	{
		None = 0,
		Badge = 1,
		Sound = 2,
		Alert = 4
	}

	public class LocalNotification
	{
		private static readonly string _defaultSoundName = "default";

		public DateTime fireDate;
		public string alertBody;
		public string soundName;
		public int applicationIconBadgeNumber;
		public IDictionary userInfo = new Hashtable();

		public static string defaultSoundName { get { return _defaultSoundName; } }
	}

	public static class NotificationServices
	{
		private static readonly List<LocalNotification> scheduled = new List<LocalNotification>();
		private static readonly List<LocalNotification> received = new List<LocalNotification>();
		private static readonly List<object> remoteReceived = new List<object>();
		private static RemoteNotificationType enabledTypes = RemoteNotificationType.None;
		private static bool registered;

		public static void RegisterForRemoteNotificationTypes(RemoteNotificationType notificationTypes)
		{
			enabledTypes = notificationTypes;
			registered = true;
		}

		public static RemoteNotificationType enabledRemoteNotificationTypes { get { return enabledTypes; } }

		public static byte[] deviceToken
		{
			get
			{
				if (!registered) return null;
				using (SHA256 sha = SHA256.Create())
					return sha.ComputeHash(Encoding.UTF8.GetBytes(SystemInfo.deviceUniqueIdentifier));
			}
		}

		public static string registrationError { get { return null; } }

		public static void ScheduleLocalNotification(LocalNotification notification)
		{
			if (notification != null)
				scheduled.Add(notification);
		}

		public static void PresentLocalNotificationNow(LocalNotification notification)
		{
			if (notification != null)
				received.Add(notification);
		}

		public static void CancelLocalNotification(LocalNotification notification)
		{
			scheduled.Remove(notification);
		}

		public static LocalNotification[] scheduledLocalNotifications
		{
			get
			{
				FireDue();
				return scheduled.ToArray();
			}
		}

		public static LocalNotification[] localNotifications
		{
			get
			{
				FireDue();
				return received.ToArray();
			}
		}

		public static int localNotificationCount
		{
			get
			{
				FireDue();
				return received.Count;
			}
		}

		public static void ClearLocalNotifications()
		{
			received.Clear();
		}

		public static int remoteNotificationCount { get { return remoteReceived.Count; } }

		public static void ClearRemoteNotifications()
		{
			remoteReceived.Clear();
		}

		/// <summary>Host/test hook: forgets every notification and the registration.</summary>
		public static void HostReset()
		{
			scheduled.Clear();
			received.Clear();
			remoteReceived.Clear();
			enabledTypes = RemoteNotificationType.None;
			registered = false;
		}

		private static void FireDue()
		{
			DateTime now = DateTime.Now;
			for (int i = 0; i < scheduled.Count; i++)
			{
				if (scheduled[i].fireDate != default(DateTime) && scheduled[i].fireDate <= now)
				{
					received.Add(scheduled[i]);
					scheduled.RemoveAt(i);
					i--;
				}
			}
		}
	}
}
