// Stand-in for PlayerPrefsX, the public "ArrayPrefs" helper script that keeps arrays in PlayerPrefs.
// It does that real work with its own encoding: each array is one PlayerPrefs string under the key
// given (so PlayerPrefs.HasKey(key) sees it): int arrays as "I:" and the numbers joined by ',';
// string arrays as "S:" and each element as its length, ':' and its text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class PlayerPrefsX
{
	private const string IntTag = "I:";
	private const string StringTag = "S:";

	public static bool SetIntArray(string key, int[] intArray)
	{
		if (intArray == null)
			return false;
		StringBuilder sb = new StringBuilder(IntTag);
		for (int i = 0; i < intArray.Length; i++)
		{
			if (i > 0)
				sb.Append(',');
			sb.Append(intArray[i].ToString(CultureInfo.InvariantCulture));
		}
		PlayerPrefs.SetString(key, sb.ToString());
		return true;
	}

	public static int[] GetIntArray(string key)
	{
		if (!PlayerPrefs.HasKey(key))
			return new int[0];
		string s = PlayerPrefs.GetString(key);
		if (s == null || !s.StartsWith(IntTag, StringComparison.Ordinal))
		{
			Debug.LogError("Corrupt preference file for " + key);
			return new int[0];
		}
		s = s.Substring(IntTag.Length);
		if (s.Length == 0)
			return new int[0];
		string[] parts = s.Split(',');
		int[] result = new int[parts.Length];
		for (int i = 0; i < parts.Length; i++)
			result[i] = int.Parse(parts[i], NumberStyles.Integer, CultureInfo.InvariantCulture);
		return result;
	}

	public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
	{
		if (PlayerPrefs.HasKey(key))
			return GetIntArray(key);
		int[] result = new int[defaultSize];
		for (int i = 0; i < defaultSize; i++)
			result[i] = defaultValue;
		return result;
	}

	public static bool SetStringArray(string key, string[] stringArray)
	{
		if (stringArray == null)
			return false;
		StringBuilder sb = new StringBuilder(StringTag);
		foreach (string item in stringArray)
		{
			string text = item ?? string.Empty;
			sb.Append(text.Length.ToString(CultureInfo.InvariantCulture)).Append(':').Append(text);
		}
		PlayerPrefs.SetString(key, sb.ToString());
		return true;
	}

	public static string[] GetStringArray(string key)
	{
		if (!PlayerPrefs.HasKey(key))
			return new string[0];
		string s = PlayerPrefs.GetString(key);
		if (s == null || !s.StartsWith(StringTag, StringComparison.Ordinal))
		{
			Debug.LogError("Corrupt preference file for " + key);
			return new string[0];
		}
		List<string> result = new List<string>();
		int pos = StringTag.Length;
		while (pos < s.Length)
		{
			int colon = s.IndexOf(':', pos);
			int length;
			if (colon < 0 || !int.TryParse(s.Substring(pos, colon - pos), NumberStyles.None, CultureInfo.InvariantCulture, out length) || colon + 1 + length > s.Length)
			{
				Debug.LogError("Corrupt preference file for " + key);
				break;
			}
			result.Add(s.Substring(colon + 1, length));
			pos = colon + 1 + length;
		}
		return result.ToArray();
	}
}
