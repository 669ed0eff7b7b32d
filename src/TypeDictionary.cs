using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Typed dictionaries handed out through the non-generic IDictionary that engine APIs take.
/// </summary>
public static class TypeDictionary
{
	public static IDictionary StrIntDict()
	{
		return new Dictionary<string, int>();
	}
}
