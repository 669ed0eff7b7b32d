using System;

/// <summary>
/// Beats each time the foremost player passes the next x position: startPosX, then every
/// intervalX further. Positions are registered as position triggers one at a time, so a beat
/// can never come before the previous one.
/// </summary>
[System.Serializable]
public class RegularDistanceMetronome : BaseMetronome
{
	private float _startPosX;
	private float _intervalX;

	public RegularDistanceMetronome(BaseLevelDesignExt levelDesign, Action callback, float startPosX, float intervalX, int count)
		: base(levelDesign, callback, count)
	{
		_startPosX = startPosX;
		_intervalX = intervalX;
	}

	public virtual float GetNextBeatPosX()
	{
		return _startPosX + _beatCount * _intervalX;
	}

	protected override void ScheduleNextBeat()
	{
		// A position trigger can't be taken back; Beat drops it when the metronome has stopped.
		_levelDesign.AddPositionXTrigger(GetNextBeatPosX(), Beat);
	}
}
