// Stand-in for the engine's immediate-mode GUI and editor drawing: GUI, GUILayout, GUILayoutOption,
// GUIStyle and Gizmos. Nothing is drawn and a button is never pressed. The frame loop calls the
// scripts' OnGUI once a frame after LateUpdate, between BeginPass and EndPass; a text or password
// field is known by its place in that pass. At the end of a pass in whose frame a touch began, the
// field whose rect holds it (GUI y counts from the top of the screen, Input y from the bottom) takes
// the focus and opens the on-screen keyboard with its text, or, outside every field, the focus is
// cleared. A field gives back the text it is handed (at most maxLength characters), the focused one
// its keyboard's text while that keyboard is open or after Done (not after Cancel).
// GetNameOfFocusedControl answers the name SetNextControlName gave the focused field.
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
		private static int _drawn;                    // fields drawn so far in this pass
		private static int _focused = -1;             // the focused field's place in the pass
		private static string _focusedName = string.Empty;
		private static TouchScreenKeyboard _keyboard; // opened for the focused field
		private static Vector2? _touch;               // where a touch began this frame, GUI y
		private static int _tapped;                   // the field holding it, -1 none
		private static string _tappedName, _tappedText;

		internal static void BeginPass()
		{
			_drawn = 0;
			_touch = null;
			_tapped = -1;
			foreach (Touch t in Input.touches)
				if (t.phase == TouchPhase.Began) _touch = new Vector2(t.position.x, Screen.height - t.position.y);
		}

		internal static void EndPass()
		{
			if (_touch == null) return;
			_focused = _tapped;
			_focusedName = _tapped < 0 ? string.Empty : _tappedName;
			_keyboard = _tapped < 0 ? null : TouchScreenKeyboard.Open(_tappedText, TouchScreenKeyboardType.Default, false, false, false, false);
		}

		private static string Field(Rect position, string text, int maxLength)
		{
			int index = _drawn++;
			if (index == _focused && _keyboard != null)
			{
				if (_keyboard.active || (_keyboard.done && !_keyboard.wasCanceled)) text = _keyboard.text;
				if (!_keyboard.active) _keyboard = null;
			}
			text = Clip(text, maxLength);
			if (_touch.HasValue && position.Contains(_touch.Value))
			{
				_tapped = index;
				_tappedName = _nextControlName;
				_tappedText = text;
			}
			_nextControlName = string.Empty;
			return text;
		}

		private static string Clip(string text, int maxLength)
		{
			if (text == null) return string.Empty;
			if (maxLength >= 0 && text.Length > maxLength) return text.Substring(0, maxLength);
			return text;
		}

		public static void Label(Rect position, string text) { }

		public static bool Button(Rect position, string text) { return false; }

		public static string TextField(Rect position, string text) { return Field(position, text, -1); }

		public static string TextField(Rect position, string text, int maxLength) { return Field(position, text, maxLength); }

		public static string TextField(Rect position, string text, int maxLength, GUIStyle style) { return Field(position, text, maxLength); }

		public static string PasswordField(Rect position, string password, char maskChar) { return Field(position, password, -1); }

		public static string PasswordField(Rect position, string password, char maskChar, int maxLength) { return Field(position, password, maxLength); }

		public static string PasswordField(Rect position, string password, char maskChar, int maxLength, GUIStyle style) { return Field(position, password, maxLength); }

		// Names the next text or password field drawn.
		public static void SetNextControlName(string name) { _nextControlName = name ?? string.Empty; }

		public static string GetNameOfFocusedControl() { return _focusedName; }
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
