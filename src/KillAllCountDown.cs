/*
 * Runs a countdown that the player wins by bringing the counted NPCs, or the counted static
 * objects, down to zero before time runs out. Start registers it with the level and adds a
 * left-count trigger with target 0, and each Update from the level's Core lowers the time and
 * refreshes the display. Either the trigger, through KilledAllCallback with result true, or
 * TimeUp, with result false, calls the callback and then End. End stores the unused seconds in the
 * level for the next countdown and unregisters this one.
 */
using UnityEngine;
using System;

[System.Serializable]
public class KillAllCountDown
{
	[System.NonSerialized]
	public const int TYPE_STATIC_OBJECT = 2;
	
	/* const variables */
	[System.NonSerialized]
	private const int STATE_INIT = 0;
	[System.NonSerialized]
	private const int STATE_START = 1;
	[System.NonSerialized]
	private const int STATE_END_WIN = 2;
	[System.NonSerialized]
	private const int STATE_END_FAIL = 3;

	/* variables */
	protected BaseLevelDesignExt _levelDesign;
	private float _timeLength;
	private Action<bool> _callback;
	private float _timeLeft;
	private float _timeLeftRaw;
	private NpcLeftCountTrigger _npcLeftCountTrigger;
	private StaticObjectLeftCountTrigger _staticObjectLeftCountTrigger;
	private int _state;
	private bool _isTypeStaticObject;

	public KillAllCountDown(BaseLevelDesignExt levelDesign, float time, Action<bool> callback)
	{
		_levelDesign = levelDesign;
		_timeLength = time;
		_callback = callback;
		_state = KillAllCountDown.STATE_INIT;
	}
	
	public KillAllCountDown(BaseLevelDesignExt levelDesign, float time, Action<bool> callback, int type)
	{
		_levelDesign = levelDesign;
		_timeLength = time;
		_callback = callback;
		_state = KillAllCountDown.STATE_INIT;
		if(type == KillAllCountDown.TYPE_STATIC_OBJECT)
		{
			_isTypeStaticObject = true;
		}
	}

	protected virtual void AddLeftCountTrigger()
	{
		if(_isTypeStaticObject)
		{
			_staticObjectLeftCountTrigger = _levelDesign.AddStaticObjectLeftCountTrigger(0, KilledAllCallback);
		}
		else
		{
			_npcLeftCountTrigger = _levelDesign.AddNpcLeftCountTrigger(0, KilledAllCallback);
		}
	}

	protected virtual void RemoveLeftCountTrigger()
	{
		if(_npcLeftCountTrigger != null) _levelDesign.RemoveNpcLeftCountTrigger(_npcLeftCountTrigger);
		_npcLeftCountTrigger = null;
		if(_staticObjectLeftCountTrigger != null) _levelDesign.RemoveStaticObjectLeftCountTrigger(_staticObjectLeftCountTrigger);
		_staticObjectLeftCountTrigger = null;
	}

	protected virtual void SetNullLeftCountTrigger()
	{
		_npcLeftCountTrigger = null;
		_staticObjectLeftCountTrigger = null;
	}

	public virtual void Start()
	{
		LDDebug.Log("KillAllCountDown..Start.");
		// Registered and set before the trigger is added, because the trigger can fire at once
		// when nothing is left. Its End then removes this countdown, which must already be in the
		// list, and hands on the whole time.
		_levelDesign.AddCountdown(this);

		_timeLeft = _timeLength;
		_timeLeftRaw = _timeLength;
		_state = STATE_START;

		AddLeftCountTrigger();
	}

	public virtual void End()
	{
		LDDebug.Log("KillAllCountDown..End.");
		RemoveLeftCountTrigger();
		
		_levelDesign.ExtSetCountdownDisplayTime(_timeLeft);
		
		// Whatever remains, at most 0 after a time-up, carries into the next kill-all countdown.
		_levelDesign.SetCountdownTimeLeft(_timeLeft);
		_levelDesign.RemoveCountdown(this);
	}

	public virtual void TimeUp()
	{
		LDDebug.Log("KillAllCountDown..TimeCallback.");
		_state = STATE_END_FAIL;
		
		RemoveLeftCountTrigger();
		_callback(false);
		
		End();
	}
	
	public virtual void KilledAllCallback()
	{
		LDDebug.Log("KillAllCountDown..KilledAllCallback.");
		_state = STATE_END_WIN;
		
		// Only the references are dropped, not the trigger: the level removes the fired trigger
		// itself, so End must not remove it again.
		SetNullLeftCountTrigger();
		_callback(true);
		
		End();
	}
	
	public virtual void Update(float dt)
	{
		float tmp;

		_timeLeftRaw -= dt;
		// The shown time is rounded to tenths and pushed only when it changes: a raw 4.96 shows as
		// 5.
		tmp = Mathf.Round(_timeLeftRaw * 10) / 10;

		if(tmp != _timeLeft)
		{
			_timeLeft = tmp;
			_levelDesign.ExtSetCountdownDisplayTime(_timeLeft);
		}

		// Time is up once the rounded value reaches 0, so a raw 0.04 already ends the countdown.
		if(_timeLeft <= 0)
		{
			TimeUp();
		}
	}
}
