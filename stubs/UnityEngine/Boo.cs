// Stand-in for the parts of the Boo runtime (Boo.Lang.dll) that UnityScript-compiled game code uses:
// the ICallable interface (UnityScript's function values) and RuntimeServices, the late-bound
// operators on boxed values: op_Addition (string concatenation when either side is a string, else
// numeric addition keeping the integer type), EqualityOperator (numeric-aware, and a destroyed
// engine object equals null) and UnboxInt32.
using System;
using System.Globalization;

namespace Boo.Lang
{
	public interface ICallable
	{
		object Call(object[] args);
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs)
		{
			return string.Concat(lhs, rhs);
		}

		public static string op_Addition(string lhs, object rhs)
		{
			return string.Concat(lhs, ToText(rhs));
		}

		public static string op_Addition(object lhs, string rhs)
		{
			return string.Concat(ToText(lhs), rhs);
		}

		public static object op_Addition(object lhs, object rhs)
		{
			if (lhs is string || rhs is string)
				return string.Concat(ToText(lhs), ToText(rhs));
			if (IsNumber(lhs) && IsNumber(rhs))
			{
				if (IsIntegral(lhs) && IsIntegral(rhs))
				{
					if (lhs is long || rhs is long || lhs is ulong || rhs is ulong || lhs is uint || rhs is uint)
						return Convert.ToInt64(lhs, CultureInfo.InvariantCulture) + Convert.ToInt64(rhs, CultureInfo.InvariantCulture);
					return Convert.ToInt32(lhs, CultureInfo.InvariantCulture) + Convert.ToInt32(rhs, CultureInfo.InvariantCulture);
				}
				if (lhs is decimal || rhs is decimal)
					return Convert.ToDecimal(lhs, CultureInfo.InvariantCulture) + Convert.ToDecimal(rhs, CultureInfo.InvariantCulture);
				if (lhs is double || rhs is double)
					return Convert.ToDouble(lhs, CultureInfo.InvariantCulture) + Convert.ToDouble(rhs, CultureInfo.InvariantCulture);
				return Convert.ToSingle(lhs, CultureInfo.InvariantCulture) + Convert.ToSingle(rhs, CultureInfo.InvariantCulture);
			}
			if (lhs == null || rhs == null)
				throw new InvalidOperationException("Operator '+' cannot be used with a null operand.");
			throw new InvalidOperationException("Operator '+' cannot be used with operands of type '" + lhs.GetType() + "' and '" + rhs.GetType() + "'.");
		}

		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (ReferenceEquals(lhs, rhs))
				return true;
			if (lhs == null)
				return IsNullLike(rhs);
			if (rhs == null)
				return IsNullLike(lhs);
			if (IsNumber(lhs) && IsNumber(rhs))
			{
				if (IsIntegral(lhs) && IsIntegral(rhs))
					return Convert.ToDecimal(lhs, CultureInfo.InvariantCulture) == Convert.ToDecimal(rhs, CultureInfo.InvariantCulture);
				return Convert.ToDouble(lhs, CultureInfo.InvariantCulture) == Convert.ToDouble(rhs, CultureInfo.InvariantCulture);
			}
			UnityEngine.Object ul = lhs as UnityEngine.Object;
			UnityEngine.Object ur = rhs as UnityEngine.Object;
			if (ul != null || ur != null)
				return (object)ul != null && (object)ur != null ? ul == ur : false;
			return lhs.Equals(rhs);
		}

		public static int UnboxInt32(object value)
		{
			if (value == null)
				return 0;
			if (value is int)
				return (int)value;
			return Convert.ToInt32(value, CultureInfo.InvariantCulture);
		}

		private static bool IsNullLike(object o)
		{
			// An engine object that was destroyed compares equal to null, as with the engine's == operator.
			UnityEngine.Object uo = o as UnityEngine.Object;
			return (object)uo != null && uo == null;
		}

		private static bool IsNumber(object o)
		{
			return o is int || o is long || o is short || o is byte || o is sbyte || o is ushort || o is uint || o is ulong
				|| o is float || o is double || o is decimal;
		}

		private static bool IsIntegral(object o)
		{
			return o is int || o is long || o is short || o is byte || o is sbyte || o is ushort || o is uint || o is ulong;
		}

		private static string ToText(object o)
		{
			if (o == null)
				return string.Empty;
			return Convert.ToString(o, CultureInfo.InvariantCulture);
		}
	}
}
