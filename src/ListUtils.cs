using System.Collections.Generic;
using System.Text;

/// <summary>
/// Int lists to and from comma-separated text, the form they take in RPC arguments.
/// </summary>
public static class ListUtils
{
	/// <summary>
	/// {3, 7, 12} gives "3,7,12"; an empty or null list gives "".
	/// </summary>
	public static string ConvertIntListToString(List<int> list)
	{
		if (list == null)
			return string.Empty;
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < list.Count; i++)
		{
			if (i > 0)
				sb.Append(',');
			sb.Append(list[i]);
		}
		return sb.ToString();
	}

	/// <summary>
	/// "3,7,12" gives {3, 7, 12}; "" gives an empty list and null gives null. Empty items are
	/// skipped.
	/// </summary>
	public static List<int> ConvertStringToIntList(string str)
	{
		if (str == null)
			return null;
		List<int> list = new List<int>();
		string[] items = str.Split(',');
		for (int i = 0; i < items.Length; i++)
		{
			string item = items[i].Trim();
			if (item.Length == 0)
				continue;
			list.Add(int.Parse(item));
		}
		return list;
	}
}
