/*
 * Accumulates integer time totals per category and logs them periodically. Each Core call
 * subtracts Time.deltaTime from a countdown. When the countdown reaches zero, Core prints all
 * totals, zeroes them and restarts the countdown at PRINT_CYCLE seconds.
 */
using UnityEngine;
using System;

[Serializable]
public class TimeProfiler
{
	/// <summary>
	/// Must exceed the largest category ID (10), since the IDs index _timeData directly.
	/// </summary>
	static private int PROFILE_NUM = 11;
	
	static public int PATTERN_CREATE = 1;
	static public int LEVEL_SCROLL = 2;
	static public int IN_LEVEL_UI = 3;
	
	static public int LEVEL_DESIGN = 0;
	
	static public int PLAYER = 4;
	static public int NPC = 5;
	static public int DYNAMIC_OBJ = 6;
	static public int STATIC_OBJ = 7;
	static public int CAMERA = 8;
	static public int PARTICLE = 9;
	static public int SCENE = 10;
	
	static public float PRINT_CYCLE = 1.0f;
	
	float _timeLeft;
	
	int[] _timeData;
	
	public TimeProfiler()
	{
		_timeData = new int[PROFILE_NUM];
		
		for(int i = 0; i < PROFILE_NUM; i++)
			_timeData[i] = 0;
		
		_timeLeft = PRINT_CYCLE;
	}
	
	virtual public void AddTime(int profileID, int timef)
	{
		// A profileID outside 0..10 throws an IndexOutOfRangeException.
		_timeData[profileID] = (_timeData[profileID] + timef);
	}
	
	virtual public void PrintProfile()
	{
		Debug.Log("Design\t:" + _timeData[LEVEL_DESIGN]);
		Debug.Log("Pattern\t:" + _timeData[PATTERN_CREATE]);
		Debug.Log("Scroll\t:" + _timeData[LEVEL_SCROLL]);
		Debug.Log("UI\t\t:" + _timeData[IN_LEVEL_UI]);
		Debug.Log("Player\t:" + _timeData[PLAYER]);
		Debug.Log("NPC\t\t:" + _timeData[NPC]);
		Debug.Log("Dynamic\t:" + _timeData[DYNAMIC_OBJ]);
		Debug.Log("Static:" + _timeData[STATIC_OBJ]);
		Debug.Log("Camera:" + _timeData[CAMERA]);
		Debug.Log("Particle:" + _timeData[PARTICLE]);
		Debug.Log("Scene:" + _timeData[SCENE]);
		Debug.Log("*****************************");
	}

	virtual public void Core()
	{
		_timeLeft -= Time.deltaTime;
		
		if(_timeLeft <= 0)
		{
			PrintProfile();
			
			for(int i = 0; i < PROFILE_NUM; i++)
				_timeData[i] = 0;
			// Restarts at the full cycle, discarding any overshoot past zero.
			_timeLeft = PRINT_CYCLE;
		}
	}
}
