using System;

/// <summary>
/// Fires its callback when the NPC with the given runtime ID is dead (or dying, or gone).
/// </summary>
[System.Serializable]
public class NpcDieTrigger
{
	private int _npcID;
	private Action _callback;

	public NpcDieTrigger(int npcID, Action callback)
	{
		_npcID = npcID;
		_callback = callback;
	}

	public virtual int GetNpcID()
	{
		return _npcID;
	}

	public virtual Action GetCallback()
	{
		return _callback;
	}
}
