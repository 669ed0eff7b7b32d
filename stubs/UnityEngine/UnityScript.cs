// Stand-in for the UnityScript runtime library (UnityScript.Lang.dll) that UnityScript-compiled game
// code uses: Array, UnityScript's growable list of objects (a CollectionBase, as the original), and
// UnityBuiltins.parseInt/parseFloat.
using System;
using System.Collections;
using System.Globalization;

namespace UnityScript.Lang
{
	public class Array : CollectionBase
	{
		public Array()
		{
		}

		public Array(params object[] items)
		{
			if (items != null)
				InnerList.AddRange(items);
		}

		public static implicit operator Array(System.Array items)
		{
			if (items == null)
				return null;
			Array result = new Array();
			foreach (object o in items)
				result.InnerList.Add(o);
			return result;
		}

		public object this[int index]
		{
			get { return InnerList[index]; }
			set { InnerList[index] = value; }
		}

		/// <summary>Number of elements; setting it truncates or pads with null.</summary>
		public int length
		{
			get { return InnerList.Count; }
			set
			{
				if (value < 0)
					throw new ArgumentOutOfRangeException("value");
				if (value < InnerList.Count)
					InnerList.RemoveRange(value, InnerList.Count - value);
				while (InnerList.Count < value)
					InnerList.Add(null);
			}
		}

		public int Push(object value)
		{
			InnerList.Add(value);
			return InnerList.Count;
		}

		public int push(object value)
		{
			return Push(value);
		}

		public void Add(object value)
		{
			InnerList.Add(value);
		}

		public void Remove(object value)
		{
			InnerList.Remove(value);
		}

		public void Sort()
		{
			InnerList.Sort();
		}

		public void Sort(Comparison<object> comparison)
		{
			InnerList.Sort(new ComparisonComparer(comparison));
		}

		private sealed class ComparisonComparer : IComparer
		{
			private readonly Comparison<object> comparison;
			public ComparisonComparer(Comparison<object> comparison) { this.comparison = comparison; }
			public int Compare(object x, object y) { return comparison(x, y); }
		}

		public override string ToString()
		{
			string[] parts = new string[InnerList.Count];
			for (int i = 0; i < parts.Length; i++)
				parts[i] = InnerList[i] == null ? "null" : InnerList[i].ToString();
			return string.Join(",", parts);
		}
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value)
		{
			return int.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
		}

		public static int parseInt(float value)
		{
			return (int)value;
		}

		public static int parseInt(double value)
		{
			return (int)value;
		}

		public static int parseInt(int value)
		{
			return value;
		}

		public static int parseInt(object value)
		{
			if (value is string)
				return parseInt((string)value);
			return Convert.ToInt32(value, CultureInfo.InvariantCulture);
		}

		public static float parseFloat(string value)
		{
			return float.Parse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture);
		}

		public static float parseFloat(float value)
		{
			return value;
		}

		public static float parseFloat(double value)
		{
			return (float)value;
		}

		public static float parseFloat(int value)
		{
			return value;
		}

		public static float parseFloat(object value)
		{
			if (value is string)
				return parseFloat((string)value);
			return Convert.ToSingle(value, CultureInfo.InvariantCulture);
		}
	}
}
