/*
 * Wraps the mt19937 generator behind static seeding and range helpers, and makes fresh seeds from
 * Unity's Random.
 */
using UnityEngine;

[System.Serializable]
public class LDRandom
{
	public static int GenerateRandomSeed()
	{
		int seed = 0;
		
		// Retries until the product is nonzero, so a seed of 0 is never returned.
		for (; seed == 0 ; seed = (int)(Random.value * int.MaxValue)){}
		
		return seed;
	}
	
	// Interval: [0, UINT_MAX)
	public static void SetSeed(int value)
	{
		// A negative seed is reinterpreted as a large unsigned value by the cast.
		mt19937.sgenrand((uint)value);
	}
	
	// Value: Float, Interval: [0.0f, 1.0f]
	public static float Value()
	{
		return (float)mt19937.genrand();
	}
		
	public static float Range(float min, float max)
	{
		return (float)(mt19937.genrand() * (max - min) + min);
	}

	public static int Range(int min, int max)
	{
		// The scaled value is truncated toward zero, e.g. a draw of 0.75 with min 0 and max 10
		// gives 7.
		return (int)(mt19937.genrand() * (max - min) + min);
	}
	
	public static void Test()
	{
		int i;
		int len = 10;
		
		for(i = 0; i < len; i++)
		{
			Debug.Log(string.Empty + Range(0, 10));
		}
		
		for(i = 0; i < len; i++)
		{
			Debug.Log(string.Empty + Range((float)0, 10.0f));
		}
		
		Debug.Log(string.Empty + len + "values with seed 4379!!!!!!!!!!!");
		// Reseeding with the same value shows the sequence repeating.
		SetSeed(4379);
		for(i = 0; i < len; i++)
		{
			Debug.Log(string.Empty + Value());
		}

		Debug.Log(string.Empty + len + "values!!!!!!!!!!!!!!!!");
		for(i = 0; i < len; i++)
		{
			Debug.Log(string.Empty + Value());
		}

		Debug.Log(string.Empty + len + "values with seed 4379!!!!!!!!!!!!!!!");
		SetSeed(4379);
		for(i = 0; i < len; i++)
		{
			Debug.Log(string.Empty + Value());
		}
		
		Debug.Log(string.Empty + len + "values with seed 1!!!!!!!!!!!!!!!!");
		SetSeed(1);
		for(i = 0; i < len; i++)
		{
			Debug.Log(string.Empty + Value());
		}
	}
}
