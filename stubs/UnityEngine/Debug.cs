// Stand-in for UnityEngine.Debug: log lines go to standard output.
using System;

namespace UnityEngine
{
	public sealed class Debug
	{
		static readonly object s_lock = new object();

		static void Write(string prefix, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			lock (s_lock)
			{
				Console.Out.WriteLine(prefix + text);
				Console.Out.Flush();
			}
		}

		public static void Log(object message) { Write(string.Empty, message); }
		/// <summary>
		/// The context is ignored here, unlike Unity, which links the console entry to that object.
		/// </summary>
		public static void Log(object message, Object context) { Write(string.Empty, message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogError(object message, Object context) { Write("Error: ", message); }
		public static void LogException(Exception exception) { Write("Exception: ", exception); }
	}
}
