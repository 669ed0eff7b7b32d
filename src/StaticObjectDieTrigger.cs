using System;

/// <summary>
/// Fires its callback when the static object (a container) with the given runtime ID is
/// destroyed.
/// </summary>
[System.Serializable]
public class StaticObjectDieTrigger
{
	private int _staticObjectID;
	private Action _callback;

	public StaticObjectDieTrigger(int staticObjectID, Action callback)
	{
		_staticObjectID = staticObjectID;
		_callback = callback;
	}

	public virtual int GetStaticObjectID()
	{
		return _staticObjectID;
	}

	public virtual Action GetCallback()
	{
		return _callback;
	}
}
