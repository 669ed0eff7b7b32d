// Stand-in for the native alert-dialog plug-in. No dialog is drawn: each alert is kept in
// AlertDialogManager.Alerts (and the unanswered ones in Open); the host or a test presses a button
// with AlertDialogManager.PressButton(n), which answers the newest open alert as the native plug-in
// does: UnitySendMessage("AlertDialogPlugin", "CallBackNotification", n) to the game's
// MonoAlertDialogPlugin, on the next frame. Buttons are numbered by their argument position from 0;
// a null button does not exist.
using System;
using System.Collections.Generic;

public static class AlertDialogManager
{
	public const string CallbackObject = "AlertDialogPlugin";
	public const string CallbackMethod = "CallBackNotification";

	public sealed class Alert
	{
		public string title;
		public string message;
		/// <summary>Button texts by index; null where the game passed no button.</summary>
		public string[] buttons;
		public bool vertical;
		/// <summary>The button pressed, or -1 while open.</summary>
		public int pressed = -1;

		public override string ToString()
		{
			return (vertical ? "[vertical] " : string.Empty) + title + ": " + message + " [" + string.Join(" | ", Array.ConvertAll(buttons, b => b ?? "-")) + "]";
		}
	}

	public static readonly List<Alert> Alerts = new List<Alert>();
	public static readonly List<Alert> Open = new List<Alert>();

	public static void ShowNotificationAlertDialog(string title, string message, string cancelButton, string otherButton)
	{
		Show(new Alert { title = title, message = message, buttons = new string[] { cancelButton, otherButton } });
	}

	public static void ShowVerticalNotificationAlertDialog(string title, string message, string button0, string button1, string button2)
	{
		Show(new Alert { title = title, message = message, buttons = new string[] { button0, button1, button2 }, vertical = true });
	}

	private static void Show(Alert alert)
	{
		// Alerts may be raised from a network session's thread.
		lock (Alerts)
		{
			Alerts.Add(alert);
			Open.Add(alert);
		}
	}

	/// <summary>
	/// Host/test hook: presses button index on the newest open alert and sends its answer. Returns
	/// false when no alert is open or it has no such button.
	/// </summary>
	public static bool PressButton(int index)
	{
		Alert alert;
		lock (Alerts)
		{
			if (Open.Count == 0)
				return false;
			alert = Open[Open.Count - 1];
			if (index < 0 || index >= alert.buttons.Length || alert.buttons[index] == null)
				return false;
			alert.pressed = index;
			Open.Remove(alert);
		}
		NativeCallbacks.UnitySendMessage(CallbackObject, CallbackMethod, index.ToString());
		return true;
	}

	/// <summary>Test hook: forgets every alert.</summary>
	public static void TestReset()
	{
		lock (Alerts)
		{
			Alerts.Clear();
			Open.Clear();
		}
	}
}
