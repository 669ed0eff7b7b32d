using System;
using System.Text;

/************************************************************************
 * 邀请码: user id (decimal) <-> base-34 code (digits and capitals without I and O)
 */
public static class ParseUID2EncodedID
{
	private static string DIGITS = "0123456789ABCDEFGHJKLMNPQRSTUVWXYZ";
	private static int CODE_LENGTH = 10;

	// fixedLength: the code is left-padded with '0' to CODE_LENGTH characters
	public static string parse_10_34(int value, bool fixedLength)
	{
		long rest = (uint)value;
		StringBuilder code = new StringBuilder();
		do
		{
			code.Insert(0, DIGITS[(int)(rest % 34)]);
			rest /= 34;
		} while (rest > 0);
		while (fixedLength && code.Length < CODE_LENGTH)
			code.Insert(0, '0');
		return code.ToString();
	}

	// 0 for a code that is not a valid one
	public static int parse_34_10(string code, bool fixedLength)
	{
		if (code == null || code.Length == 0 || (fixedLength && code.Length != CODE_LENGTH))
			return 0;
		long value = 0;
		foreach (char c in code.ToUpperInvariant())
		{
			int digit = DIGITS.IndexOf(c);
			if (digit < 0)
				return 0;
			value = value * 34 + digit;
			if (value > int.MaxValue)
				return 0;
		}
		return (int)value;
	}
}
