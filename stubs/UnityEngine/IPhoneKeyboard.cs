// Stand-in for the on-screen keyboards of Unity's iOS player: the Unity 3 iPhoneKeyboard and its
// Unity 4 successor TouchScreenKeyboard. A keyboard keeps the text it was opened with; the host or a
// test types into the open keyboards and presses Done with TouchScreenKeyboard.HostType (acting on
// open keyboards of both kinds).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum iPhoneKeyboardType
	{
		Default = 0,
		ASCIICapable = 1,
		NumbersAndPunctuation = 2,
		URL = 3,
		NumberPad = 4,
		PhonePad = 5,
		NamePhonePad = 6,
		EmailAddress = 7
	}

	public enum TouchScreenKeyboardType
	{
		Default = 0,
		ASCIICapable = 1,
		NumbersAndPunctuation = 2,
		URL = 3,
		NumberPad = 4,
		PhonePad = 5,
		NamePhonePad = 6,
		EmailAddress = 7
	}

	/// <summary>State shared by both keyboard kinds.</summary>
	public abstract class HostKeyboard
	{
		private static readonly List<HostKeyboard> open = new List<HostKeyboard>();

		private string _text;
		private bool _active;
		private bool _done;
		private bool _wasCanceled;

		protected void OpenWith(string text)
		{
			_text = text ?? string.Empty;
			_active = true;
			_done = false;
			_wasCanceled = false;
			// One keyboard shows at a time: opening a new one closes the others.
			foreach (HostKeyboard k in open.ToArray())
				k.Close();
			open.Add(this);
		}

		public string text
		{
			get { return _text; }
			set { _text = value ?? string.Empty; }
		}

		public bool active
		{
			get { return _active; }
			set
			{
				if (!value)
					Close();
				else if (!_active)
				{
					_active = true;
					_done = false;
					_wasCanceled = false;
					if (!open.Contains(this))
						open.Add(this);
				}
			}
		}

		public bool done { get { return _done; } }
		public bool wasCanceled { get { return _wasCanceled; } }

		private void Close()
		{
			_active = false;
			open.Remove(this);
		}

		internal static void Type(string text, bool pressDone)
		{
			foreach (HostKeyboard k in open.ToArray())
			{
				k._text = text ?? string.Empty;
				if (pressDone)
				{
					k._done = true;
					k.Close();
				}
			}
		}

		internal static void CloseAll()
		{
			foreach (HostKeyboard k in open.ToArray())
				k.Close();
		}
	}

	public class iPhoneKeyboard : HostKeyboard
	{
		public static iPhoneKeyboard Open(string text, iPhoneKeyboardType keyboardType, bool autocorrection)
		{
			return Open(text, keyboardType, autocorrection, false, false, false);
		}

		public static iPhoneKeyboard Open(string text, iPhoneKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert)
		{
			iPhoneKeyboard k = new iPhoneKeyboard();
			k.OpenWith(text);
			return k;
		}
	}

	public class TouchScreenKeyboard : HostKeyboard
	{
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert)
		{
			TouchScreenKeyboard k = new TouchScreenKeyboard();
			k.OpenWith(text);
			return k;
		}

		/// <summary>
		/// Host/test hook: sets the text of every open keyboard (of both kinds); with done, presses
		/// Done (the keyboard closes: active false, done true). Type without done and step a frame
		/// first where the game reads the text only while the keyboard is active.
		/// </summary>
		public static void HostType(string text, bool done = true)
		{
			Type(text, done);
		}
	}
}
