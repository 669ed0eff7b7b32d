using System;

/// <summary>
/// Beats startTime seconds after Start and then every interval seconds. With maxNpcCount zero
/// or more, a beat that is due while more counted NPCs than that are alive waits until enough of
/// them have died; the next interval is counted from the delayed beat.
/// </summary>
[System.Serializable]
public class RegularTimeMetronome : BaseMetronome
{
	private float _startTime;
	private float _interval;
	private int _maxNpcCount;
	private TimeTrigger _timeTrigger;
	private NpcLeftCountTrigger _npcLeftCountTrigger;

	public RegularTimeMetronome(BaseLevelDesignExt levelDesign, Action callback, float startTime, float interval, int count, int maxNpcCount)
		: base(levelDesign, callback, count)
	{
		_startTime = startTime;
		_interval = interval;
		_maxNpcCount = maxNpcCount;
	}

	protected override void ScheduleNextBeat()
	{
		float delay = (_beatCount == 0) ? _startTime : _interval;

		_timeTrigger = _levelDesign.AddTimeTrigger(delay, OnBeatTime);
	}

	protected virtual void OnBeatTime()
	{
		_timeTrigger = null;

		if(!_isRunning)
		{
			return;
		}

		if(_maxNpcCount < 0)
		{
			Beat();
			return;
		}

		// Fires at once (and returns null) when few enough NPCs are left.
		_npcLeftCountTrigger = _levelDesign.AddNpcLeftCountTrigger(_maxNpcCount, OnNpcCountLow);
	}

	protected virtual void OnNpcCountLow()
	{
		// The trigger list drops a fired trigger by itself.
		_npcLeftCountTrigger = null;
		Beat();
	}

	protected override void CancelNextBeat()
	{
		if(_timeTrigger != null)
		{
			_levelDesign.RemoveTimeTrigger(_timeTrigger);
			_timeTrigger = null;
		}

		if(_npcLeftCountTrigger != null)
		{
			_levelDesign.RemoveNpcLeftCountTrigger(_npcLeftCountTrigger);
			_npcLeftCountTrigger = null;
		}
	}
}
