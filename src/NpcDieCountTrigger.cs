using System;

/// <summary>
/// Counts counted NPC deaths down from a start value and is triggered when it reaches 0.
/// </summary>
[System.Serializable]
public class NpcDieCountTrigger
{
	private int _count;
	private Action _callback;

	public NpcDieCountTrigger(int count, Action callback)
	{
		_count = count;
		_callback = callback;
	}

	public virtual void DecreaseCount()
	{
		_count--;
	}

	public virtual bool IsTriggered()
	{
		return _count <= 0;
	}

	public virtual Action GetCallback()
	{
		return _callback;
	}
}
