// Stand-in for UnityEngine.PlayerPrefs: a real int/float/string store kept in one file, whose path
// comes from the environment variable PLAYERPREFS_FILE (default "playerprefs.txt" in the current
// directory). Loaded on first use, written on Save and when the host quits (EngineHost.Quit).
// File format, one entry a line: <i|f|s> TAB <key> TAB <value>, with \\, \t, \n, \r escaped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public sealed class PlayerPrefs
	{
		/// <summary>
		/// Neither this constant nor Reload exists on Unity's PlayerPrefs. They let the host choose
		/// the store's file and read it again, which the engine's class has no means to do.
		/// </summary>
		public const string FILE_VARIABLE = "PLAYERPREFS_FILE";

		static readonly object s_lock = new object();
		static Dictionary<string, object> s_values;
		static string s_path;

		static string FilePath()
		{
			string p = Environment.GetEnvironmentVariable(FILE_VARIABLE);
			return string.IsNullOrEmpty(p) ? Path.Combine(Directory.GetCurrentDirectory(), "playerprefs.txt") : p;
		}

		static Dictionary<string, object> Values
		{
			get
			{
				if (s_values == null) LoadFile();
				return s_values;
			}
		}

		/// <summary>Drops what is held and reads the store again from the file PLAYERPREFS_FILE now names.</summary>
		public static void Reload()
		{
			lock (s_lock) LoadFile();
		}

		static void LoadFile()
		{
			Dictionary<string, object> values = new Dictionary<string, object>();
			s_path = FilePath();
			if (File.Exists(s_path))
			{
				foreach (string line in File.ReadAllLines(s_path, Encoding.UTF8))
				{
					if (line.Length == 0) continue;
					string[] parts = line.Split('\t');
					if (parts.Length != 3) continue;
					string key = Unescape(parts[1]);
					string raw = Unescape(parts[2]);
					switch (parts[0])
					{
						case "i":
							int i;
							if (int.TryParse(raw, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) values[key] = i;
							break;
						case "f":
							float f;
							if (float.TryParse(raw, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) values[key] = f;
							break;
						case "s":
							values[key] = raw;
							break;
					}
				}
			}
			s_values = values;
		}

		public static void Save()
		{
			lock (s_lock)
			{
				if (s_values == null) return;
				string path = s_path ?? FilePath();
				StringBuilder sb = new StringBuilder();
				foreach (KeyValuePair<string, object> kv in s_values)
				{
					string kind, raw;
					if (kv.Value is int) { kind = "i"; raw = ((int)kv.Value).ToString(CultureInfo.InvariantCulture); }
					else if (kv.Value is float) { kind = "f"; raw = ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture); }
					else { kind = "s"; raw = (string)kv.Value; }
					sb.Append(kind).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(raw)).Append('\n');
				}
				string dir = Path.GetDirectoryName(Path.GetFullPath(path));
				if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
				string tmp = path + ".tmp";
				File.WriteAllText(tmp, sb.ToString(), new UTF8Encoding(false));
				if (File.Exists(path)) File.Delete(path);
				File.Move(tmp, path);
			}
		}

		static string Escape(string s)
		{
			StringBuilder sb = new StringBuilder(s.Length);
			foreach (char c in s)
			{
				switch (c)
				{
					case '\\': sb.Append("\\\\"); break;
					case '\t': sb.Append("\\t"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					default: sb.Append(c); break;
				}
			}
			return sb.ToString();
		}

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					switch (n)
					{
						case 't': sb.Append('\t'); break;
						case 'n': sb.Append('\n'); break;
						case 'r': sb.Append('\r'); break;
						default: sb.Append(n); break;
					}
				}
				else sb.Append(c);
			}
			return sb.ToString();
		}

		public static void SetInt(string key, int value) { lock (s_lock) Values[key] = value; }
		public static void SetFloat(string key, float value) { lock (s_lock) Values[key] = value; }
		public static void SetString(string key, string value) { lock (s_lock) Values[key] = value ?? string.Empty; }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			lock (s_lock)
			{
				object v;
				return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
			}
		}

		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			lock (s_lock)
			{
				object v;
				return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
			}
		}

		public static string GetString(string key) { return GetString(key, string.Empty); }
		public static string GetString(string key, string defaultValue)
		{
			lock (s_lock)
			{
				object v;
				return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
			}
		}

		public static bool HasKey(string key) { lock (s_lock) return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { lock (s_lock) Values.Remove(key); }
		public static void DeleteAll() { lock (s_lock) Values.Clear(); }
	}
}
