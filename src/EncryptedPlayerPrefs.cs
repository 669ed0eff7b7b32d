using UnityEngine;
using System;
using System.Text;
using System.Security.Cryptography;
using System.Globalization;

/// <summary>
/// PlayerPrefs with hidden key names and tamper-checked values. The scheme is chosen by the prefs
/// version through SetEncryptionMethod, so data written under an older version can still be read
/// while it is migrated (see GeneralLogicManager). A key K is stored in PlayerPrefs as
/// Md5(K + KEY_SALT) under every method, so HasKey finds data of any version (InitAll tells an old
/// store from a fresh install by it); under method v its value is the string
/// "type:base64(value):check", where check is Md5(type + value + secret(v)). A value whose check fails, whose type differs from the one asked
/// for, or that was written under another method reads as missing, and the getter returns its
/// default.
/// </summary>
public static class EncryptedPlayerPrefs
{
	private static string[] SECRET_LIST = {"lr-pp-v0:7f3a91", "lr-pp-v1:c2e85d", "lr-pp-v2:4b19e0"};
	
	private static string KEY_SALT = "lr-pp-key";
	
	private static string INT_TYPE = "i";
	private static string FLOAT_TYPE = "f";
	private static string STRING_TYPE = "s";
	
	private static char FIELD_SPLIT = ':';
	
	private static string _secret = SECRET_LIST[0];
	
	public static void SetEncryptionMethod(int version)
	{
		if (version >= 0 && version < SECRET_LIST.Length)
			_secret = SECRET_LIST[version];
		else
			_secret = "lr-pp-v" + version + ":" + Md5("method" + version).Substring(0, 6);
	}
	
	/// <summary>
	/// Lowercase hex MD5 of the UTF-8 bytes of text, e.g. Md5("") = "d41d8cd98f00b204e9800998ecf8427e".
	/// </summary>
	public static string Md5(string text)
	{
		if (text == null)
			text = string.Empty;
		using (MD5 md5 = MD5.Create())
		{
			byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
			StringBuilder sb = new StringBuilder(hash.Length * 2);
			for (int i = 0; i < hash.Length; i++)
				sb.Append(hash[i].ToString("x2"));
			return sb.ToString();
		}
	}
	
	public static bool HasKey(string key)
	{
		return PlayerPrefs.HasKey(HideKey(key));
	}
	
	public static void SetInt(string key, int value)
	{
		Write(key, INT_TYPE, value.ToString(CultureInfo.InvariantCulture));
	}
	
	public static void SetFloat(string key, float value)
	{
		Write(key, FLOAT_TYPE, value.ToString("R", CultureInfo.InvariantCulture));
	}
	
	public static void SetString(string key, string value)
	{
		Write(key, STRING_TYPE, value == null ? string.Empty : value);
	}
	
	public static int GetInt(string key)
	{
		return GetInt(key, 0);
	}
	
	public static int GetInt(string key, int defaultValue)
	{
		string text = Read(key, INT_TYPE);
		int value;
		if (text != null && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
			return value;
		return defaultValue;
	}
	
	public static float GetFloat(string key)
	{
		string text = Read(key, FLOAT_TYPE);
		float value;
		if (text != null && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
			return value;
		return 0f;
	}
	
	public static string GetString(string key)
	{
		string text = Read(key, STRING_TYPE);
		return text != null ? text : string.Empty;
	}
	
	private static string HideKey(string key)
	{
		return Md5(key + KEY_SALT);
	}
	
	private static void Write(string key, string type, string value)
	{
		string payload = Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
		string check = Md5(type + value + _secret);
		PlayerPrefs.SetString(HideKey(key), type + FIELD_SPLIT + payload + FIELD_SPLIT + check);
	}
	
	/// <summary>
	/// The stored value as text, or null when the key is missing, holds another type or fails its
	/// check.
	/// </summary>
	private static string Read(string key, string type)
	{
		string hidden = HideKey(key);
		if (!PlayerPrefs.HasKey(hidden))
			return null;
		string[] fields = PlayerPrefs.GetString(hidden).Split(FIELD_SPLIT);
		if (fields.Length != 3 || fields[0] != type)
			return null;
		string value;
		try
		{
			value = Encoding.UTF8.GetString(Convert.FromBase64String(fields[1]));
		}
		catch (FormatException)
		{
			return null;
		}
		if (Md5(type + value + _secret) != fields[2])
			return null;
		return value;
	}
}
