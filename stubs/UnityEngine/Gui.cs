// Stand-in for the engine's immediate-mode GUI and editor drawing: GUI, GUILayout, GUILayoutOption,
// GUIStyle and Gizmos. Nothing is drawn: a text field gives back the text it is handed (at most
// maxLength characters), a button is never pressed, and no control has the keyboard focus.
namespace UnityEngine
{
	public class GUIStyle
	{
		public GUIStyle() { }
	}

	public sealed class GUILayoutOption
	{
		internal GUILayoutOption() { }
	}

	public static class GUI
	{
		private static string _nextControlName = string.Empty;

		private static string Clip(string text, int maxLength)
		{
			if (text == null) return string.Empty;
			if (maxLength >= 0 && text.Length > maxLength) return text.Substring(0, maxLength);
			return text;
		}

		public static void Label(Rect position, string text) { }

		public static bool Button(Rect position, string text) { return false; }

		public static string TextField(Rect position, string text) { return Clip(text, -1); }

		public static string TextField(Rect position, string text, int maxLength) { return Clip(text, maxLength); }

		public static string TextField(Rect position, string text, int maxLength, GUIStyle style) { return Clip(text, maxLength); }

		public static string PasswordField(Rect position, string password, char maskChar) { return Clip(password, -1); }

		public static string PasswordField(Rect position, string password, char maskChar, int maxLength) { return Clip(password, maxLength); }

		public static string PasswordField(Rect position, string password, char maskChar, int maxLength, GUIStyle style) { return Clip(password, maxLength); }

		// Names the next control drawn; nothing takes the focus here.
		public static void SetNextControlName(string name) { _nextControlName = name ?? string.Empty; }

		public static string GetNameOfFocusedControl() { return string.Empty; }
	}

	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options) { }
	}

	public static class Gizmos
	{
		private static Color _color = Color.white;

		public static Color color
		{
			get { return _color; }
			set { _color = value; }
		}

		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}
