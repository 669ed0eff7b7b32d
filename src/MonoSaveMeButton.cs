using UnityEngine;
using System;

[Serializable]
public class MonoSaveMeButton : MonoBehaviour
{
	[NonSerialized]
	private static int START_Y_POS = -750;
	
	[NonSerialized]
	private static int END_Y_POS_IPHONE = -185;
	
	[NonSerialized]
	private static int END_Y_POS_IPAD = -121;
	
	[NonSerialized]
	private static float ANI_TIME = 0.5f;
	
	[NonSerialized]
	private static float HOLD_TIME = 4f;
	
	[NonSerialized]
	private static int UP_STATUS = 1;
	
	[NonSerialized]
	private static int HOLD_STATUS = 2;
	
	[NonSerialized]
	private static int DOWN_STATUS = 3;
	
	private int _endYPos;
	
	private float _timeLeft;
	
	private int _status;
	
	private SaveMeButton _saveMeButton;
	
	public virtual  void Start()
	{
		_saveMeButton = new SaveMeButton(transform);
		_status = UP_STATUS;
		_timeLeft = ANI_TIME;
		// Both screen modes start at the same y; only the resting height differs.
		if (GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
		{
			int tmpYPos = START_Y_POS;
			Vector3 tmpPos7;
			tmpPos7 = transform.position;
			tmpPos7.y = tmpYPos;
			transform.position = tmpPos7;
			_endYPos = END_Y_POS_IPAD;
		}
		else
		{
			int tmpYPos = START_Y_POS;
			Vector3 tmpPos8;
			tmpPos8 = transform.position;
			tmpPos8.y = tmpYPos;
			transform.position = tmpPos8;
			_endYPos = END_Y_POS_IPHONE;
		}
	}
	
	public virtual  void Update()
	{
		// Returning before the time is reduced freezes every timer while the level is paused.
		if (MonoBasicLevel.levelManager.IsPause())
		{
			return ;
		}
		if (_status == HOLD_STATUS)
		{
			_saveMeButton.Core();
		}
		_timeLeft -= Time.deltaTime;
		if (_status == UP_STATUS)
		{
			if (_timeLeft > 0)
			{
				// Lerping from the current position rather than the start gives an ease-out: with
				// 0.25 s left, t is 0.5, so the button covers half the remaining distance that
				// frame.
				float tmpyPos = Mathf.Lerp(transform.position.y, _endYPos, 1 - _timeLeft / ANI_TIME);
				Vector3 tmpPos9;
				tmpPos9 = transform.position;
				tmpPos9.y = tmpyPos;
				transform.position = tmpPos9;
			}
			else
			{
				int tmpYPos = _endYPos;
				Vector3 tmpPos10;
				tmpPos10 = transform.position;
				tmpPos10.y = tmpYPos;
				transform.position = tmpPos10;
				_timeLeft = HOLD_TIME;
				_status = HOLD_STATUS;
			}
		}
		else if (_status == HOLD_STATUS)
		{
			if (_timeLeft <= 0)
			{
				ToDownStatus();
				// Letting the hold expire counts as declining the revive.
				MonoBasicLevel.levelManager.GetPlayer().SkipRevive();
			}
		}
		else if (_status == DOWN_STATUS)
		{
			if (_timeLeft > 0)
			{
				float tmpyPos = Mathf.Lerp(transform.position.y, START_Y_POS, 1 - _timeLeft / ANI_TIME);
				Vector3 tmpPos9;
				tmpPos9 = transform.position;
				tmpPos9.y = tmpyPos;
				transform.position = tmpPos9;
			}
			else
			{
				Destroy();
			}
		}
	}
	
	public virtual  void ToDownStatus()
	{
		_timeLeft = ANI_TIME;
		_status = DOWN_STATUS;
	}
	
	private  void Destroy()
	{
		GameObject.Destroy(gameObject);
	}
	
	public virtual  SaveMeButton GetSaveMeButton()
	{
		return _saveMeButton;
	}
}
