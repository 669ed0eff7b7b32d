using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

/// <summary>
/// A string-keyed map of int, float and string values that turns into one line of text and back,
/// used for the key list of a version-1 save (GeneralLogicManager.SerializationToData_V1).
/// Serialize writes the entries in the order they were added as "Tkey=value" joined by ';', where T
/// is 'i', 'f' or 's'; a '\', ';' or '=' inside a key or value is written with a '\' before it, and
/// a line break as "\n". Numbers use the invariant culture. Adding a key again replaces its value
/// and keeps its place. A getter answers 0, 0 or "" for a missing key, and converts between the
/// three types where the text allows it.
/// </summary>
[System.Serializable]
public class SerializableMap
{
	private static char ENTRY_SPLIT = ';';
	private static char VALUE_SPLIT = '=';
	
	private List<string> _keyList = new List<string>();
	private Dictionary<string, object> _valueMap = new Dictionary<string, object>();
	
	public virtual void Add(string key, int value)
	{
		Put(key, value);
	}
	
	public virtual void Add(string key, float value)
	{
		Put(key, value);
	}
	
	public virtual void Add(string key, string value)
	{
		Put(key, value == null ? string.Empty : value);
	}
	
	public virtual int GetInt(string key)
	{
		object value;
		if (!_valueMap.TryGetValue(key, out value))
			return 0;
		if (value is int)
			return (int)value;
		if (value is float)
			return (int)(float)value;
		int result;
		if (int.TryParse((string)value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
			return result;
		float floatResult;
		if (float.TryParse((string)value, NumberStyles.Float, CultureInfo.InvariantCulture, out floatResult))
			return (int)floatResult;
		return 0;
	}
	
	public virtual float GetFloat(string key)
	{
		object value;
		if (!_valueMap.TryGetValue(key, out value))
			return 0f;
		if (value is float)
			return (float)value;
		if (value is int)
			return (int)value;
		float result;
		if (float.TryParse((string)value, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
			return result;
		return 0f;
	}
	
	public virtual string GetString(string key)
	{
		object value;
		if (!_valueMap.TryGetValue(key, out value))
			return string.Empty;
		return LanraRaGameData.ToText(value);
	}
	
	public virtual string Serialize()
	{
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < _keyList.Count; i++)
		{
			object value = _valueMap[_keyList[i]];
			if (i > 0)
				sb.Append(ENTRY_SPLIT);
			if (value is int)
				sb.Append('i');
			else if (value is float)
				sb.Append('f');
			else
				sb.Append('s');
			LanraRaGameData.AppendEscaped(sb, _keyList[i]);
			sb.Append(VALUE_SPLIT);
			LanraRaGameData.AppendEscaped(sb, LanraRaGameData.ToText(value));
		}
		return sb.ToString();
	}
	
	/// <summary>
	/// Reads text written by Serialize. An empty or null text gives an empty map; an entry that does
	/// not parse is skipped.
	/// </summary>
	public static SerializableMap FromString(string data)
	{
		SerializableMap map = new SerializableMap();
		if (string.IsNullOrEmpty(data))
			return map;
		List<string> entryList = LanraRaGameData.SplitEscaped(data, ENTRY_SPLIT);
		for (int i = 0; i < entryList.Count; i++)
		{
			string entry = entryList[i];
			if (entry.Length < 2)
				continue;
			List<string> parts = LanraRaGameData.SplitEscaped(entry.Substring(1), VALUE_SPLIT);
			if (parts.Count != 2)
				continue;
			string key = LanraRaGameData.Unescape(parts[0]);
			string text = LanraRaGameData.Unescape(parts[1]);
			switch (entry[0])
			{
			case 'i':
				int intValue;
				if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out intValue))
					map.Put(key, intValue);
				break;
			case 'f':
				float floatValue;
				if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out floatValue))
					map.Put(key, floatValue);
				break;
			case 's':
				map.Put(key, text);
				break;
			}
		}
		return map;
	}
	
	private void Put(string key, object value)
	{
		if (key == null)
			throw new ArgumentNullException("key");
		if (!_valueMap.ContainsKey(key))
			_keyList.Add(key);
		_valueMap[key] = value;
	}
}
