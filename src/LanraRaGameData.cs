using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

/// <summary>
/// The game's save store: int, float and string values by key, kept in memory and written to
/// PlayerPrefs as one string under PLAYERPREFS_KEY by Serialize. The shared store (GetInstance)
/// loads that string from PlayerPrefs the first time it is asked for; CreateIndepedentOne gives an
/// empty store of its own that never touches PlayerPrefs, for reading another save string.
///
/// The arrays the game keeps with PlayerPrefsX (WeaponState, NormalLevelList, FriendList...) are
/// part of the save as well, but PlayerPrefsX writes them straight into PlayerPrefs under their own
/// key. The shared store therefore answers for those keys too: a key it does not hold itself is
/// looked up in PlayerPrefs, and once found there the store remembers it as a PlayerPrefs-held key.
/// Such keys are removed from PlayerPrefs by RemoveKey and ResetData, carried with their current
/// PlayerPrefs text by SerializeToString, and written back into PlayerPrefs by DeserializeFromString,
/// so a save handed over as a string holds the arrays as well.
///
/// Text format: "LRGD1" followed by the entries, each ";Tkey=value", where T is 'i', 'f', 's' or
/// 'p' (a PlayerPrefs-held string); '\', ';' and '=' inside a key or value get a '\' before them and
/// a line break is written "\n". Numbers use the invariant culture. Entries are written in key
/// order.
///
/// A getter answers 0, 0 or "" for a missing key, as PlayerPrefs does, and converts between the
/// three types where the text allows it (a value written by SetString can be read by GetInt).
/// </summary>
[System.Serializable]
public class LanraRaGameData
{
	public static string PLAYERPREFS_KEY = "LanraRaGameData";
	
	private static string FORMAT_HEADER = "LRGD1";
	private static char ENTRY_SPLIT = ';';
	private static char VALUE_SPLIT = '=';
	private static char ESCAPE = '\\';
	
	private static char INT_TYPE = 'i';
	private static char FLOAT_TYPE = 'f';
	private static char STRING_TYPE = 's';
	private static char PLAYERPREFS_TYPE = 'p';
	
	private static LanraRaGameData _instance = null;
	private static object _instanceLock = new object();
	
	/// <summary>
	/// Values held in memory: boxed int, float or string.
	/// </summary>
	private Dictionary<string, object> _valueMap = new Dictionary<string, object>();
	
	/// <summary>
	/// True for the shared store only: it reads and writes PlayerPrefs.
	/// </summary>
	private bool _bindToPlayerPrefs;
	
	/// <summary>
	/// Keys whose value lives in PlayerPrefs under the key's own name.
	/// </summary>
	private HashSet<string> _playerPrefsKeys = new HashSet<string>();
	
	/// <summary>
	/// Keys asked for while neither in memory nor in PlayerPrefs. PlayerPrefsX may write them later,
	/// so they are looked up again before the store is written or cleared.
	/// </summary>
	private HashSet<string> _askedKeys = new HashSet<string>();
	
	private LanraRaGameData(bool bindToPlayerPrefs)
	{
		_bindToPlayerPrefs = bindToPlayerPrefs;
	}
	
	public static LanraRaGameData GetInstance()
	{
		lock (_instanceLock)
		{
			if (_instance == null)
			{
				LanraRaGameData store = new LanraRaGameData(true);
				if (PlayerPrefs.HasKey(PLAYERPREFS_KEY))
					store.Load(PlayerPrefs.GetString(PLAYERPREFS_KEY), true);
				_instance = store;
			}
			return _instance;
		}
	}
	
	public static LanraRaGameData CreateIndepedentOne()
	{
		return new LanraRaGameData(false);
	}
	
	public virtual bool HasKey(string key)
	{
		lock (this)
		{
			return _valueMap.ContainsKey(key) || IsHeldByPlayerPrefs(key);
		}
	}
	
	public virtual void RemoveKey(string key)
	{
		lock (this)
		{
			_valueMap.Remove(key);
			if (IsHeldByPlayerPrefs(key))
			{
				PlayerPrefs.DeleteKey(key);
				_playerPrefsKeys.Remove(key);
			}
		}
	}
	
	public virtual int GetInt(string key)
	{
		lock (this)
		{
			object value;
			if (_valueMap.TryGetValue(key, out value))
				return ToInt(value);
			if (IsHeldByPlayerPrefs(key))
				return ToInt(PlayerPrefs.GetString(key));
			return 0;
		}
	}
	
	public virtual float GetFloat(string key)
	{
		lock (this)
		{
			object value;
			if (_valueMap.TryGetValue(key, out value))
				return ToFloat(value);
			if (IsHeldByPlayerPrefs(key))
				return ToFloat(PlayerPrefs.GetString(key));
			return 0f;
		}
	}
	
	public virtual string GetString(string key)
	{
		lock (this)
		{
			object value;
			if (_valueMap.TryGetValue(key, out value))
				return ToText(value);
			if (IsHeldByPlayerPrefs(key))
				return PlayerPrefs.GetString(key);
			return string.Empty;
		}
	}
	
	public virtual void SetInt(string key, int value)
	{
		lock (this)
		{
			PutInMemory(key, value);
		}
	}
	
	public virtual void SetFloat(string key, float value)
	{
		lock (this)
		{
			PutInMemory(key, value);
		}
	}
	
	/// <summary>
	/// A key already held by PlayerPrefs stays there, so PlayerPrefsX reads the new text.
	/// </summary>
	public virtual void SetString(string key, string value)
	{
		if (value == null)
			value = string.Empty;
		lock (this)
		{
			if (!_valueMap.ContainsKey(key) && IsHeldByPlayerPrefs(key))
				PlayerPrefs.SetString(key, value);
			else
				PutInMemory(key, value);
		}
	}
	
	/// <summary>
	/// Forgets every value, the PlayerPrefs-held ones included. The string under PLAYERPREFS_KEY is
	/// left as it is until the next Serialize.
	/// </summary>
	public virtual void ResetData()
	{
		lock (this)
		{
			_valueMap.Clear();
			if (_bindToPlayerPrefs)
			{
				FindPlayerPrefsKeys();
				foreach (string key in _playerPrefsKeys)
					PlayerPrefs.DeleteKey(key);
			}
			_playerPrefsKeys.Clear();
			_askedKeys.Clear();
		}
	}
	
	/// <summary>
	/// Writes the whole store into PlayerPrefs under PLAYERPREFS_KEY and saves PlayerPrefs. A store
	/// from CreateIndepedentOne has no place in PlayerPrefs, so for it this does nothing.
	/// </summary>
	public virtual void Serialize()
	{
		if (!_bindToPlayerPrefs)
			return;
		string data = SerializeToString();
		PlayerPrefs.SetString(PLAYERPREFS_KEY, data);
		PlayerPrefs.Save();
	}
	
	public virtual string SerializeToString()
	{
		lock (this)
		{
			if (_bindToPlayerPrefs)
				FindPlayerPrefsKeys();
			
			List<string> keyList = new List<string>(_valueMap.Keys);
			foreach (string key in _playerPrefsKeys)
				if (!_valueMap.ContainsKey(key))
					keyList.Add(key);
			keyList.Sort(StringComparer.Ordinal);
			
			StringBuilder sb = new StringBuilder(FORMAT_HEADER);
			for (int i = 0; i < keyList.Count; i++)
			{
				string key = keyList[i];
				object value;
				char type;
				string text;
				if (_valueMap.TryGetValue(key, out value))
				{
					type = (value is int) ? INT_TYPE : ((value is float) ? FLOAT_TYPE : STRING_TYPE);
					text = ToText(value);
				}
				else
				{
					type = PLAYERPREFS_TYPE;
					text = PlayerPrefs.GetString(key);
				}
				sb.Append(ENTRY_SPLIT);
				sb.Append(type);
				AppendEscaped(sb, key);
				sb.Append(VALUE_SPLIT);
				AppendEscaped(sb, text);
			}
			return sb.ToString();
		}
	}
	
	/// <summary>
	/// Replaces the whole store with the one in data, a string from SerializeToString. For the shared
	/// store the PlayerPrefs-held values are written into PlayerPrefs; a store of its own keeps them
	/// as strings. Entries that do not parse are skipped.
	/// </summary>
	public virtual void DeserializeFromString(string data)
	{
		lock (this)
		{
			ResetData();
			Load(data, false);
		}
	}
	
	/// <summary>
	/// Adds the entries of data. With fromOwnSave the data is this store's own string from
	/// PlayerPrefs, whose PlayerPrefs-held values are already in place and may be newer.
	/// </summary>
	private void Load(string data, bool fromOwnSave)
	{
		if (string.IsNullOrEmpty(data))
			return;
		List<string> entryList = SplitEscaped(data, ENTRY_SPLIT);
		// The first part is the header. Text without one is read as entries all the same.
		int first = (entryList[0] == FORMAT_HEADER) ? 1 : 0;
		for (int i = first; i < entryList.Count; i++)
		{
			string entry = entryList[i];
			if (entry.Length < 2)
				continue;
			List<string> parts = SplitEscaped(entry.Substring(1), VALUE_SPLIT);
			if (parts.Count != 2)
				continue;
			string key = Unescape(parts[0]);
			string text = Unescape(parts[1]);
			char type = entry[0];
			if (type == INT_TYPE)
			{
				int intValue;
				if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out intValue))
					_valueMap[key] = intValue;
			}
			else if (type == FLOAT_TYPE)
			{
				float floatValue;
				if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out floatValue))
					_valueMap[key] = floatValue;
			}
			else if (type == STRING_TYPE)
			{
				_valueMap[key] = text;
			}
			else if (type == PLAYERPREFS_TYPE)
			{
				if (!_bindToPlayerPrefs)
				{
					_valueMap[key] = text;
				}
				else if (!IsReserved(key))
				{
					if (!fromOwnSave)
						PlayerPrefs.SetString(key, text);
					// A key removed from PlayerPrefs since the last save stays removed.
					if (PlayerPrefs.HasKey(key))
						_playerPrefsKeys.Add(key);
				}
			}
		}
	}
	
	/// <summary>
	/// Whether the value of key, not held in memory, lives in PlayerPrefs. A key found missing is
	/// noted so that it is looked for again later.
	/// </summary>
	private bool IsHeldByPlayerPrefs(string key)
	{
		if (!_bindToPlayerPrefs || IsReserved(key))
			return false;
		if (PlayerPrefs.HasKey(key))
		{
			_playerPrefsKeys.Add(key);
			_askedKeys.Remove(key);
			return true;
		}
		_playerPrefsKeys.Remove(key);
		_askedKeys.Add(key);
		return false;
	}
	
	private void FindPlayerPrefsKeys()
	{
		List<string> askedList = new List<string>(_askedKeys);
		for (int i = 0; i < askedList.Count; i++)
			if (!_valueMap.ContainsKey(askedList[i]))
				IsHeldByPlayerPrefs(askedList[i]);
		List<string> heldList = new List<string>(_playerPrefsKeys);
		for (int i = 0; i < heldList.Count; i++)
			if (!PlayerPrefs.HasKey(heldList[i]))
				_playerPrefsKeys.Remove(heldList[i]);
	}
	
	/// <summary>
	/// The string of the store itself and the prefs version are plain PlayerPrefs entries, never
	/// values of the store.
	/// </summary>
	private static bool IsReserved(string key)
	{
		return key == PLAYERPREFS_KEY || key == GeneralLogicManager.PLAYER_PREFS_VERSION_KEY;
	}
	
	private void PutInMemory(string key, object value)
	{
		if (key == null)
			throw new ArgumentNullException("key");
		if (_playerPrefsKeys.Contains(key))
		{
			// The value moves into memory; the old PlayerPrefs copy would shadow nothing but
			// would come back after a RemoveKey.
			PlayerPrefs.DeleteKey(key);
			_playerPrefsKeys.Remove(key);
		}
		_askedKeys.Remove(key);
		_valueMap[key] = value;
	}
	
	private static int ToInt(object value)
	{
		if (value is int)
			return (int)value;
		if (value is float)
			return (int)(float)value;
		string text = value as string;
		if (text == null)
			return 0;
		int intValue;
		if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out intValue))
			return intValue;
		float floatValue;
		if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out floatValue))
			return (int)floatValue;
		return 0;
	}
	
	private static float ToFloat(object value)
	{
		if (value is float)
			return (float)value;
		if (value is int)
			return (int)value;
		string text = value as string;
		float floatValue;
		if (text != null && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out floatValue))
			return floatValue;
		return 0f;
	}
	
	internal static string ToText(object value)
	{
		if (value is int)
			return ((int)value).ToString(CultureInfo.InvariantCulture);
		if (value is float)
			return ((float)value).ToString("R", CultureInfo.InvariantCulture);
		return (string)value;
	}
	
	internal static void AppendEscaped(StringBuilder sb, string text)
	{
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (c == ESCAPE || c == ENTRY_SPLIT || c == VALUE_SPLIT)
			{
				sb.Append(ESCAPE);
				sb.Append(c);
			}
			else if (c == '\n')
			{
				sb.Append(ESCAPE);
				sb.Append('n');
			}
			else if (c == '\r')
			{
				sb.Append(ESCAPE);
				sb.Append('r');
			}
			else
				sb.Append(c);
		}
	}
	
	/// <summary>
	/// Splits at every separator without an escape before it. The parts stay escaped.
	/// </summary>
	internal static List<string> SplitEscaped(string text, char separator)
	{
		List<string> parts = new List<string>();
		int start = 0;
		for (int i = 0; i < text.Length; i++)
		{
			if (text[i] == ESCAPE)
				i++;
			else if (text[i] == separator)
			{
				parts.Add(text.Substring(start, i - start));
				start = i + 1;
			}
		}
		parts.Add(text.Substring(start));
		return parts;
	}
	
	internal static string Unescape(string text)
	{
		StringBuilder sb = new StringBuilder(text.Length);
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (c == ESCAPE && i + 1 < text.Length)
			{
				i++;
				c = text[i];
				if (c == 'n')
					c = '\n';
				else if (c == 'r')
					c = '\r';
			}
			sb.Append(c);
		}
		return sb.ToString();
	}
}
