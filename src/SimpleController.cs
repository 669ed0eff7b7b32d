/*
 * Collects one frame of touch input from three weapon buttons and a move stick. Each Core call
 * first clears the move flag and the button states. It then lets each widget run, and the widgets
 * call back into the handlers here to set fresh values. Reads made after Core in a frame therefore
 * reflect only that frame's input, and a button is polled only when its weapon slot is above 0.
 */
using UnityEngine;
using System;

[System.Serializable]
public class SimpleController : IController
{
	//Different functional button's state
	FunctionButton _button1;
	FunctionButton _button2;
	FunctionButton _button3;
	
	int[] _buttonStates;
	MoveStick _moveStick;
	bool _isMoving;
	int _moveAngle;	//Current move angle
	
	int[] _weaponIDList;
	
	public SimpleController( GameObject inLevelUIView, Transform holder, int[] weaponIDList)
	{
		// There are four slots, so the button ids 1 to 3 can index the array directly; slot 0 is
		// never used.
		_buttonStates = new int[]{ GlobalVars.BUTTON_INACTIVE, GlobalVars.BUTTON_INACTIVE, GlobalVars.BUTTON_INACTIVE, GlobalVars.BUTTON_INACTIVE};
		_weaponIDList = weaponIDList;
		
		
		{
			//IPAD SCREEN MODE
			if( GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
			{
				//Setup Three Function Button
				_button1 = new FunctionButton( inLevelUIView.transform.Find( "Controller/Button1Up"), inLevelUIView.transform.Find( "Controller/Button1Down"), (int)( InLevelUIData.FUNCTION_BUTTON_RADIUS*InLevelUIData.IPAD_UI_SCALE), 1, this, holder);
				_button2 = new FunctionButton( inLevelUIView.transform.Find( "Controller/Button2Up"), inLevelUIView.transform.Find( "Controller/Button2Down"), (int)( InLevelUIData.FUNCTION_BUTTON_RADIUS*InLevelUIData.IPAD_UI_SCALE), 2, this, holder);
				_button3 = new FunctionButton( inLevelUIView.transform.Find( "Controller/Button3Up"), inLevelUIView.transform.Find( "Controller/Button3Down"), (int)( InLevelUIData.FUNCTION_BUTTON_RADIUS*InLevelUIData.IPAD_UI_SCALE), 3, this, holder);
			
				//Setup MoveStick
				_moveStick = new MoveStick( inLevelUIView.transform.Find( "Controller/StickUp"), inLevelUIView.transform.Find( "Controller/StickDown"), (int)( InLevelUIData.STICK_BUTTON_DOWN_RADIUS * InLevelUIData.IPAD_UI_SCALE), (int)( InLevelUIData.STICK_BUTTON_LEAVE_RADIUS * InLevelUIData.IPAD_UI_SCALE), this);
			}
			//OTHER PHONE SCREEN MODE
			else
			{
				//Setup Three Function Button
				_button1 = new FunctionButton( inLevelUIView.transform.Find( "Controller/Button1Up"), inLevelUIView.transform.Find( "Controller/Button1Down"), InLevelUIData.FUNCTION_BUTTON_RADIUS, 1, this, holder);
				_button2 = new FunctionButton( inLevelUIView.transform.Find( "Controller/Button2Up"), inLevelUIView.transform.Find( "Controller/Button2Down"), InLevelUIData.FUNCTION_BUTTON_RADIUS, 2, this, holder);
				_button3 = new FunctionButton( inLevelUIView.transform.Find( "Controller/Button3Up"), inLevelUIView.transform.Find( "Controller/Button3Down"), InLevelUIData.FUNCTION_BUTTON_RADIUS, 3, this, holder);
			
				//Setup MoveStick
				_moveStick = new MoveStick( inLevelUIView.transform.Find( "Controller/StickUp"), inLevelUIView.transform.Find( "Controller/StickDown"), InLevelUIData.STICK_BUTTON_DOWN_RADIUS, InLevelUIData.STICK_BUTTON_LEAVE_RADIUS, this);
			}
		}

		Init();
	}
	
	void Init()
	{
		_isMoving = false; 
		_moveAngle= 0;
	}
	
	public virtual void Core()
	{
		_isMoving = false;
		ClearFunctionButtonStates();
		
		// The weapon list must have at least three entries. A button whose entry is 0 or less is
		// never polled, so its state stays inactive.
		if( _weaponIDList[ 0] > 0)
		{
			_button1.Core();
		}
		if( _weaponIDList[ 1] > 0)
		{
			_button2.Core();
		}
		if( _weaponIDList[ 2] > 0)
		{
			_button3.Core();
		}
		_moveStick.Core();
	}
	
	void ClearFunctionButtonStates()
	{
		// Only slots 1 to 3 are reset, which matches the ids handed to the three buttons.
		for( int i=1; i<=3; ++i)
			_buttonStates[ i] = GlobalVars.BUTTON_INACTIVE;
	}
	
	public virtual void FunctionButtonDownHandler(int id)
	{
		_buttonStates[ id] = GlobalVars.BUTTON_DOWN;
	}
	
	public virtual void FunctionButtonUpHandler(int id)
	{
		_buttonStates[ id] = GlobalVars.BUTTON_UP;
	}
	
	public virtual void FunctionButtonLeaveHandler(int id)
	{
		_buttonStates[ id] = GlobalVars.BUTTON_LEAVE;
	}
	
	public virtual void MoveStickActiveHander( int angle)
	{
		_isMoving = true;
		_moveAngle = angle;
	}
	
	public virtual int GetButtonStateByID( int btnID)
	{
		if( btnID<1 ||btnID>3){
			// Ids outside 1 to 3 throw rather than reading the unused slot 0 or going past the end
			// of the array.
			throw new Exception( MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		
		return _buttonStates[ btnID];
	}
	
	//Interface
	public virtual int GetMoveAngle()
	{
		//if the role is under chaos, we set the controller to be opposite to the move direction
		return (MonoBasicLevel.levelManager.GetPlayer().IsUnderChaos())?(_moveAngle+180):_moveAngle;
	}
	
	public virtual bool IsMoving()
	{
 		return _isMoving;
	}
	
}
