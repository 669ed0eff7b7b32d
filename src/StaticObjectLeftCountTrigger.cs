using System;

/// <summary>
/// Fires its callback when the number of counted static objects still standing falls to its
/// count or below.
/// </summary>
[System.Serializable]
public class StaticObjectLeftCountTrigger
{
	private int _count;
	private Action _callback;

	public StaticObjectLeftCountTrigger(int count, Action callback)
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
