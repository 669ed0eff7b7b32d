using UnityEngine;

/// <summary>
/// Text keys shared by the weapon data tables. A key is "TEXT" followed by its localization ID, so
/// LocalizationGeneralLogicData.ParseTextID turns TEXT_43 into 43 and GetTextByID gives the text.
/// </summary>
[System.Serializable]
public class TextManager
{
	// 单个空格，作为没有说明文字的武器的描述
	[System.NonSerialized]
	public static string TEXT_SPACE = " ";
	
	// 武器名称
	[System.NonSerialized]
	public static string TEXT_43 = "TEXT43";
	[System.NonSerialized]
	public static string TEXT_44 = "TEXT44";
	[System.NonSerialized]
	public static string TEXT_45 = "TEXT45";
	[System.NonSerialized]
	public static string TEXT_52 = "TEXT52";
	[System.NonSerialized]
	public static string TEXT_53 = "TEXT53";
	[System.NonSerialized]
	public static string TEXT_54 = "TEXT54";
	[System.NonSerialized]
	public static string TEXT_55 = "TEXT55";
	[System.NonSerialized]
	public static string TEXT_56 = "TEXT56";
}
