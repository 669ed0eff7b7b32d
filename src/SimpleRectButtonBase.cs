/*
 * Rectangular button that fires OnActiveHandler on a tap that starts and ends inside it. Core,
 * called each frame, recomputes the bounds as screen fractions so they follow the button's
 * Transform. It then examines only the newest touch. A Began touch inside presses the button, an
 * Ended touch inside while pressed activates it, and leaving the rectangle releases it without
 * activating. UnSetActive turns all of this off and forces the up graphic.
 */
using UnityEngine;

/* ###################################
 * SimpleButton が実装するべきメソッド
 * 押された時  ： OnActiveHandler()
 * 上がった時  ： OnUpHandler()          //OPTIONAL
 * 下がった時  ： OnDownHandler()        //OPTIONAL
 */

[System.Serializable]
public class SimpleRectButtonBase
{
    protected Transform _buttonUp;
    protected Transform _buttonDown;
	protected float _top;
	protected float _bottom;
	protected float _left;
	protected float _right;
	protected float _width;
	protected float _height;
	protected bool _isDown;
	protected bool _isActive;
	protected Vector3 _originalScale;
	
	public SimpleRectButtonBase (Transform btnUp, Transform btnDown, int width , int height)
	{
		_buttonUp = btnUp;
		_buttonDown = btnDown;
        _originalScale = _buttonUp.localScale;
        SetGraphicUp();
		_width = width;
        _height = height;
		CalibrateRange();
		_isDown = false;
		_isActive = true;
    }

	protected virtual void CalibrateRange(){
		// Bounds are fractions of the screen measured from the bottom-left: the centre-origin
		// position plus half the screen, divided by the screen size. Example: on a 640-wide
		// screen, a 200-wide button at x 0 gives left (320-100)/640 = 0.34375 and right 0.65625.
		_top = (GlobalVars.GetScreenHeight() / 2 + (_buttonUp.position.y + _height / 2)) / GlobalVars.GetScreenHeight();
		_bottom = (GlobalVars.GetScreenHeight() / 2 + (_buttonUp.position.y - _height / 2)) / GlobalVars.GetScreenHeight();
		_left = (GlobalVars.GetScreenWidth() / 2 + (_buttonUp.position.x - _width / 2)) / GlobalVars.GetScreenWidth();
		_right = (GlobalVars.GetScreenWidth() / 2 + (_buttonUp.position.x + _width / 2)) / GlobalVars.GetScreenWidth();
	}

	public virtual bool TestInRange(){
		if(!_isActive) return false;
		if(Input.touchCount != 0){
			Touch touch = Input.GetTouch(Input.touchCount - 1);
			// Raw pixels divided by the screen size, the same 0-to-1 space as the bounds.
			float x = touch.position.x / Screen.width;
			float y = touch.position.y / Screen.height;
			if(x <= _right && x >= _left && y <= _top && y >= _bottom ) return true;
			return false;
		}
		
		return false;
	}
	
    public virtual void Core(){
		if(!_isActive) return;
		CalibrateRange();
		if(Input.touchCount != 0){
			Touch touch = Input.GetTouch(Input.touchCount - 1);
			
            float x = touch.position.x / Screen.width;
            float y = touch.position.y / Screen.height;
            
            //１：タップの位置がボタンの範囲内の場合。
            if(x <= _right && x >= _left && y <= _top && y >= _bottom ){

				
				//１a：タップした指を離れたの場合
				if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled){
					SetGraphicUp();
					// Only a press that began here and ends normally activates the button.
					// OnUpHandler runs before OnActiveHandler.
					if(_isDown && touch.phase == TouchPhase.Ended){
						OnUpHandler();
						OnActiveHandler();
						_isDown = false;
					}
				}
				//１b-i：タップ直下の場合
				else if(touch.phase == TouchPhase.Began && !_isDown){
					OnDownHandler();
					SetGraphicDown();
					_isDown = true;
					
				}
				
            }
            //２：タップの場所がボタンの外の場合
            else{
				// Sliding off while pressed fires OnUpHandler but never OnActiveHandler.
				if(_isDown){
					OnUpHandler();
					SetGraphicUp();
					_isDown = false;
				}
            }
            
        }else{
			// With no touches, the state resets silently, without calling OnUpHandler.
			SetGraphicUp();
			_isDown = false;
		}
    }
	
    /// <summary>
    /// OnActiveHandler must be overridden, while the up and down hooks are optional and empty.
    /// </summary>
    public virtual void OnActiveHandler(){throw new System.Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);}
    public virtual void OnUpHandler(){}
    public virtual void OnDownHandler(){}
    
    protected virtual void SetGraphicDown(){
		_buttonDown.localScale = _originalScale;
		_buttonUp.localScale = Vector3.zero;
    }
    
    protected virtual void SetGraphicUp(){
		_buttonUp.localScale = _originalScale;
		_buttonDown.localScale = Vector3.zero;
    }
    
    public virtual void SetActive(){
		_isActive = true;
	}
	
	public virtual void UnSetActive(){
		_isActive = false;
		SetGraphicUp();
		_isDown = false;
	}
}
