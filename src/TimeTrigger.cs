using System;

/// <summary>
/// Fires its callback once the level design clock passes an absolute time.
/// BaseLevelDesignExt.AddTimeTrigger turns a relative delay into that time.
/// </summary>
[System.Serializable]
public class TimeTrigger
{
	private float _time;
	private Action _callback;

	public TimeTrigger(float time, Action callback)
	{
		_time = time;
		_callback = callback;
	}

	public virtual float GetTime()
	{
		return _time;
	}

	public virtual Action GetCallback()
	{
		return _callback;
	}
}
