using System;

/// <summary>
/// Fires its callback when the number of counted NPCs still alive falls to its count or below.
/// </summary>
[System.Serializable]
public class NpcLeftCountTrigger
{
	private int _count;
	private Action _callback;

	public NpcLeftCountTrigger(int count, Action callback)
	{
		_count = count;
		_callback = callback;
	}

	public virtual int GetCount()
	{
		return _count;
	}

	public virtual Action GetCallback()
	{
		return _callback;
	}
}
