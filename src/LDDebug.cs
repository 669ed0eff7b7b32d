/*
 * Log discards its message, so LDDebug.Log calls have no effect.
 */
using UnityEngine;

[System.Serializable]
public class LDDebug
{
	public static void Log(string str)
	{
	}
}
