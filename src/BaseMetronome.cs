using System;

/// <summary>
/// Base of the level design's periodic spawners. A metronome beats its callback a given number
/// of times (a negative count beats until Stop). It drives itself with the level design's own
/// triggers: Start registers it in the design's metronome list and schedules the first beat,
/// each beat schedules the next, and after the last beat (or on Stop) it removes itself again.
/// </summary>
[System.Serializable]
public class BaseMetronome
{
	protected BaseLevelDesignExt _levelDesign;
	protected Action _callback;
	/// <summary>
	/// Beats still to come; negative for an endless metronome.
	/// </summary>
	protected int _count;
	protected int _beatCount;
	protected bool _isRunning;

	public BaseMetronome(BaseLevelDesignExt levelDesign, Action callback, int count)
	{
		_levelDesign = levelDesign;
		_callback = callback;
		_count = count;
		_beatCount = 0;
		_isRunning = false;
	}

	public virtual void Start()
	{
		if(_isRunning)
		{
			return;
		}

		_isRunning = true;
		_levelDesign.AddMetronome(this);

		if(_count == 0)
		{
			Stop();
			return;
		}

		ScheduleNextBeat();
	}

	public virtual void Stop()
	{
		if(!_isRunning)
		{
			return;
		}

		_isRunning = false;
		CancelNextBeat();
		_levelDesign.RemoveMetronome(this);
	}

	public virtual bool IsRunning()
	{
		return _isRunning;
	}

	/// <summary>
	/// Beats already given, so inside the callback the first beat reads 1.
	/// </summary>
	public virtual int GetBeatCount()
	{
		return _beatCount;
	}

	/// <summary>
	/// Runs one beat: the callback first, then either the next beat is scheduled or, after the
	/// last one, the metronome stops.
	/// </summary>
	protected virtual void Beat()
	{
		// A beat that was already scheduled when Stop ran is dropped.
		if(!_isRunning)
		{
			return;
		}

		_beatCount++;

		if(_count > 0)
		{
			_count--;
		}

		_callback();

		if(!_isRunning)
		{
			return;
		}

		if(_count == 0)
		{
			Stop();
		}
		else
		{
			ScheduleNextBeat();
		}
	}

	protected virtual void ScheduleNextBeat()
	{
		// Every metronome decides for itself what the next beat waits for.
		throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
	}

	protected virtual void CancelNextBeat()
	{
	}
}
