using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// What one played level looked like, sent with the level-end telemetry event (DCEvent): its type,
/// hard level and playing time, and from the NPC plan the number of ordinary NPCs (cost), the NPC
/// types used and the strong elites. The level design fills levelType, hardLevel and levelTime.
/// </summary>
[System.Serializable]
public class LevelDesignGatheredData
{
	/// <summary>
	/// First byte of SerializeToByteArray, so the receiver can tell layouts apart.
	/// </summary>
	private static byte FORMAT_VERSION = 1;
	
	public int levelType;
	
	public int hardLevel;
	
	/// <summary>
	/// Seconds the level was played.
	/// </summary>
	public int levelTime;
	
	private int _cost;
	
	private List<int> _npcTypeList;
	
	private List<NpcCreateInfo> _strongEliteList;
	
	public LevelDesignGatheredData()
		: this(0, null, null)
	{
	}
	
	/// <summary>
	/// cost counts the ordinary NPCs of the plan, npcTypeList holds the NPC types it uses and
	/// strongEliteList its strong elites.
	/// </summary>
	public LevelDesignGatheredData(int cost, List<int> npcTypeList, List<NpcCreateInfo> strongEliteList)
	{
		_cost = cost;
		_npcTypeList = (npcTypeList != null) ? npcTypeList : new List<int>();
		_strongEliteList = (strongEliteList != null) ? strongEliteList : new List<NpcCreateInfo>();
	}
	
	/// <summary>
	/// A fixed record for testing the telemetry path without playing a level.
	/// </summary>
	public static LevelDesignGatheredData GenTestData()
	{
		LevelDesignGatheredData data = new LevelDesignGatheredData(24, new List<int>(new int[]{1, 2, 3}), null);
		data.levelType = LevelGeneralLogicData_V4.LEVEL_TYPE_A;
		data.hardLevel = 1;
		data.levelTime = 90;
		return data;
	}
	
	/// <summary>
	/// Little-endian layout: version (byte), levelType (byte), hardLevel (short), levelTime (int),
	/// cost (short), strong elite count (short), NPC type count (byte) and each type (byte). Values
	/// outside a field's range are clamped to it.
	/// </summary>
	public virtual byte[] SerializeToByteArray()
	{
		using (MemoryStream stream = new MemoryStream())
		{
			using (BinaryWriter writer = new BinaryWriter(stream))
			{
				writer.Write(FORMAT_VERSION);
				writer.Write((byte)Clamp(levelType, 0, byte.MaxValue));
				writer.Write((short)Clamp(hardLevel, short.MinValue, short.MaxValue));
				writer.Write(levelTime);
				writer.Write((short)Clamp(_cost, 0, short.MaxValue));
				writer.Write((short)Clamp(GetStrongEliteNum(), 0, short.MaxValue));
				int typeNum = Math.Min(_npcTypeList.Count, byte.MaxValue);
				writer.Write((byte)typeNum);
				for (int i = 0; i < typeNum; i++)
					writer.Write((byte)Clamp(_npcTypeList[i], 0, byte.MaxValue));
			}
			return stream.ToArray();
		}
	}
	
	private static int Clamp(int value, int min, int max)
	{
		return value < min ? min : (value > max ? max : value);
	}
	
	private int GetStrongEliteNum()
	{
		int num = 0;
		for (int i = 0; i < _strongEliteList.Count; i++)
			if (_strongEliteList[i] != null && _strongEliteList[i].IsStrongElite())
				num++;
		return num;
	}
	
	public override string ToString()
	{
		return "(type " + levelType + " hard " + hardLevel + " time " + levelTime + " cost " + _cost
			+ " npcTypes " + _npcTypeList.Count + " strongElites " + GetStrongEliteNum() + ")";
	}
}
