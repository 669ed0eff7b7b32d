using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The text table. LoadFromFile reads DATA_FILE_RESOURCES_PATH, a tab-separated file whose first
/// line is a header and whose other lines are "ID&lt;tab&gt;text". In a text the two characters
/// "\n" stand for a line break. GetTextByID answers NULL_TEXT_TOKEN for an ID the table does not
/// hold, and a text written as NULL_TEXT_TOKEN in the file marks an ID that has no text on purpose.
/// </summary>
[Serializable]
public class LocalizationGeneralLogicData
{
	[NonSerialized]
	public static string DATA_FILE_RESOURCES_PATH = "Data/LocalizationData";
	
	// 无文字时返回的标记
	[NonSerialized]
	public static string NULL_TEXT_TOKEN = "NULL";
	
	// 文字编号的前缀, e.g. "TEXT39"
	[NonSerialized]
	public static string TEXT_ID_PREFIX = "TEXT";
	
	[NonSerialized]
	private static Dictionary<int, string> _textTable = new Dictionary<int, string>();
	
	public static void LoadFromFile()
	{
		TextAsset textFile = Resources.Load(DATA_FILE_RESOURCES_PATH) as TextAsset;
		
		Dictionary<int, string> table = new Dictionary<int, string>();
		string[] lineList = textFile.text.Split(GlobalVars.CSV_LINE_TOKEN[0]);
		
		// Line 0 is the header.
		for (int i = 1; i < lineList.Length; i++)
		{
			string line = lineList[i].TrimEnd(GlobalVars.CSV_MAC_LINE_TOKEN[0]);
			if (line.Length < 1)
				continue;
			
			int tab = line.IndexOf(GlobalVars.CSV_WORD_TAB_TOKEN[0]);
			if (tab < 1)
				continue;
			
			int id = 0;
			if (!int.TryParse(line.Substring(0, tab).Trim(), out id))
				continue;
			
			// A later line with the same ID replaces an earlier one.
			table[id] = line.Substring(tab + 1).Replace("\\n", "\n");
		}
		
		_textTable = table;
	}
	
	public static string GetTextByID(int textID)
	{
		string text = null;
		if (_textTable.TryGetValue(textID, out text))
			return text;
		return NULL_TEXT_TOKEN;
	}
	
	/// <summary>
	/// "TEXT39" gives 39. A key without a number after the prefix, such as " " or an empty
	/// string, gives 0, which holds no text.
	/// </summary>
	public static int ParseTextID(string textKey)
	{
		if (textKey == null)
			return 0;
		
		string number = textKey.Trim();
		if (number.StartsWith(TEXT_ID_PREFIX))
			number = number.Substring(TEXT_ID_PREFIX.Length);
		
		int id = 0;
		if (int.TryParse(number, out id))
			return id;
		return 0;
	}
}
