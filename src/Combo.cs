/*
 * Tracks kill combos by polling the level scorer's count of local NPC kills once per frame. Core
 * compares that count with the last one it saw. New kills start a combo or extend the current one,
 * and each kill refills a three-second timer; when the timer runs out, Reset clears the combo.
 * Reset must run before Core, because it records the starting kill count that later frames compare
 * against. The combo label is hidden by moving it to an invisible Z, and ShowCombo brings it back
 * to Z = 0.
 */
using UnityEngine;
using System;
using Boo.Lang;

[System.Serializable]
public class Combo
{
	[System.NonSerialized]
	static int KILL_X;
	[System.NonSerialized]
	static int KILL_Y;
	[System.NonSerialized]
	static int KILL_X_IPHONE=340;
	[System.NonSerialized]
	static int KILL_Y_IPHONE=200;
	[System.NonSerialized]
	static int KILL_X_IPAD=380;
	[System.NonSerialized]
	static int KILL_Y_IPAD=264;
	[System.NonSerialized]
	static int KILL_X_IPHONE_5=428;
	[System.NonSerialized]
	static int KILL_Y_IPHONE_5=200;
	
	[System.NonSerialized]
	static float COMBO_TIME = 3.0f; //3s for each combo
	
	Transform _killView;
	TextMesh _killText;
	/// <summary>
	/// This is the number of seconds left in the current combo. Each new kill refills it to
	/// COMBO_TIME.
	/// </summary>
	float _comboTimeLeft;
	/// <summary>
	/// This holds the scorer's kill count at the last check. The difference from the current count
	/// is the number of new kills.
	/// </summary>
	int _lastKilledNum;
	int _comboNum; //Could last COMBO_TIME
	/// <summary>
	/// This caches the number last written to the label, so the text is rebuilt only when the combo
	/// changes.
	/// </summary>
	int _lastComboNum;
	int _maxCombo;
	
	public Combo( GameObject comboView)
	{
		_killView = comboView.transform;
		_killText = (_killView.transform.Find( "KillText")).GetComponent( "TextMesh") as TextMesh;
					_killText.renderer.material.SetColor( "_Color", CommonMenuUIData.BLACK_COLOR_1);
		
		if( GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
		{
			KILL_X = KILL_X_IPAD;
			KILL_Y = KILL_Y_IPAD;
		}
		else if( GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE)
		{
			KILL_X = KILL_X_IPHONE_5;
			KILL_Y = KILL_Y_IPHONE_5;
		}
		else
		{
			KILL_X = KILL_X_IPHONE;
			KILL_Y = KILL_Y_IPHONE;
		}
		
		// The best combo is set only here and in SetMaxComboNumber, so it survives Reset and
		// carries across combos.
		_maxCombo = 0; //Init resource
	}
	
	public virtual void Reset()
	{
		// Moving the view to the invisible Z hides the label. Re-reading the kill count here means
		// kills made before the reset never count toward the next combo.
		_killView.position = new Vector3( KILL_X, KILL_Y, GlobalVars.CAMERA_INVISIBLE_Z);
		_lastKilledNum = MonoBasicLevel.levelManager.GetLevelScorer().GetLocalNPCKilled();
		_comboNum = 0;
	}
	
	public virtual void Core()
	{
		//If Not Active
		if( _comboNum==0)
		{
			//If Previous No Kill but now Kill
			if( _lastKilledNum != MonoBasicLevel.levelManager.GetLevelScorer().GetLocalNPCKilled())
			{
				// For example, a recorded count of 5 and a current count of 7 start a combo of 2.
				// That first batch plays no sound and does not update the best combo.
				_comboNum = MonoBasicLevel.levelManager.GetLevelScorer().GetLocalNPCKilled() - _lastKilledNum ;
				_lastKilledNum = MonoBasicLevel.levelManager.GetLevelScorer().GetLocalNPCKilled();
				_comboTimeLeft = COMBO_TIME;
			}
		}
		else
		{
			//If Combo times up
			if( _comboTimeLeft <= 0)
			{
				Reset();
			}
			else
			{
				//If Previous is not equal to Now
				if( _lastKilledNum != MonoBasicLevel.levelManager.GetLevelScorer().GetLocalNPCKilled())
				{
					_comboNum += MonoBasicLevel.levelManager.GetLevelScorer().GetLocalNPCKilled() - _lastKilledNum;
					_lastKilledNum = MonoBasicLevel.levelManager.GetLevelScorer().GetLocalNPCKilled();
					_comboTimeLeft = COMBO_TIME;
					// The sound and the best-combo check run only when kills extend a combo that
					// is already active. For example, a combo of 2 followed by one more kill plays
					// the sound for 3.
					MonoBasicLevel.levelManager.GetPlayer().GetCVManager().PlayComboSound(_comboNum);
					
					//Refresh MaxComboNum
					if( _maxCombo < _comboNum)
					{
						_maxCombo = _comboNum;
						
						// The new best value is passed to all three combo achievements, and the
						// result is then saved.
						AchivementGeneralLogic.SetValueTriggerAchivement( _maxCombo, AchivementGeneralLogicData.MAX_COMBO_A, false);
						AchivementGeneralLogic.SetValueTriggerAchivement( _maxCombo, AchivementGeneralLogicData.MAX_COMBO_B, false);
						AchivementGeneralLogic.SetValueTriggerAchivement( _maxCombo, AchivementGeneralLogicData.MAX_COMBO_C, false);
						
						AchivementGeneralLogic.Save();
					}
				}
				else
				{
					// The timer drains only on frames without a new kill.
					_comboTimeLeft -= Time.deltaTime;
				}
			}
		}
		
		
		//Finaly showCombo
		if( _comboNum!=0)
		{
			ShowCombo();
		}
	}
	
	//Fix Position at the normal position, and Update Text depend on the current combo number
	public virtual void ShowCombo()
	{
		// X and Y stay where Reset placed them; only the hiding Z is undone.
		_killView.position = new Vector3(_killView.position.x, _killView.position.y, 0);
		if( _lastComboNum != _comboNum)
		{
			// This produces text such as "3KILLS", with no space between the number and the word.
			_killText.text = (_comboNum + "KILLS");
			_lastComboNum = _comboNum;
		}
	}
	
	public virtual int GetComboNumber()
	{
		return _comboNum;
	}
	
	public virtual int GetMaxComboNumber()
	{
		return _maxCombo;
	}
	
	public virtual void SetMaxComboNumber( int maxCombo)
	{
		_maxCombo = maxCombo;
	}
	
}
