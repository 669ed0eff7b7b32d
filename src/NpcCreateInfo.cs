using System.Collections.Generic;

/// <summary>
/// One NPC of a wave as LDNpcWaves plans it: its type, its elite attributes (a strong elite has
/// NPCData.STRONG_ELITE among them) and what it drops.
/// </summary>
[System.Serializable]
public class NpcCreateInfo
{
	private int _npcType;
	private List<int> _eliteList;
	private List<int> _dropList;

	public NpcCreateInfo(int npcType, List<int> eliteList, List<int> dropList)
	{
		_npcType = npcType;
		_eliteList = (eliteList != null) ? eliteList : new List<int>();
		_dropList = (dropList != null) ? dropList : new List<int>();
	}

	public virtual int GetNpcType()
	{
		return _npcType;
	}

	public virtual List<int> GetEliteList()
	{
		return _eliteList;
	}

	public virtual List<int> GetDropList()
	{
		return _dropList;
	}

	public virtual bool IsStrongElite()
	{
		return _eliteList.Contains(NPCData.STRONG_ELITE);
	}

	public override string ToString()
	{
		return "(" + _npcType + " e" + LDUtils.IntArrayToString(_eliteList.ToArray()) + " d" + LDUtils.IntArrayToString(_dropList.ToArray()) + ")";
	}
}
