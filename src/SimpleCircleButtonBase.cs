/*
 * Tracks a finger on a circular button and swaps the up and down graphics by scaling the inactive
 * one to zero. Core runs each frame over every touch and tests each one's distance from the
 * centre. It then calls handlers that a subclass must override, since the base versions throw.
 * _fingerId records which finger holds the button, so a press fires once per finger.
 */
using UnityEngine;

/* ###################################
 * SimpleButton が実装するべきメソッド
 * 押された時  ： DownActiveHandler()
 * 離された時  ： UpActiveHandler()
 * 離れた時 ： LeaveActiveHandler()
 */

[System.Serializable]
public class SimpleCircleButtonBase
{
	protected Transform _buttonUp;
	protected Transform _buttonDown;
	protected Vector2 _buttonCenter;
	protected int _buttonRadius;
	protected bool _isDown;
    protected int _fingerId;
    protected Vector3 _originalScale; 
	
	public SimpleCircleButtonBase (Transform btnUp, Transform btnDown, int radius)
	{
		_buttonUp = btnUp;
		_buttonDown = btnDown;
        _originalScale = _buttonUp.localScale;
        _buttonDown.localScale = Vector3.zero;
        // Shifts the button's centre-origin world position by half the screen, into the
        // bottom-left-origin units that Core uses for touches.
        _buttonCenter = new Vector2(_buttonUp.position.x + GlobalVars.GetScreenWidth() / 2, _buttonUp.position.y + GlobalVars.GetScreenHeight() / 2);
		_buttonRadius = radius;
        _isDown = false;
        _fingerId = -1;
    }

    public virtual void Core(){
        int count = Input.touchCount;
        for(int i = 0;i < count;i++){
            Touch touch = Input.GetTouch(i);
            // Converts the touch to GlobalVars screen units with the origin at the bottom-left,
            // matching _buttonCenter.
            Vector2 currentTouchPosition = new Vector2(touch.position.x / Screen.width * GlobalVars.GetScreenWidth(),touch.position.y / Screen.height * GlobalVars.GetScreenHeight());
            
            float distance = Vector2.Distance(currentTouchPosition, _buttonCenter);
            
            //１：タップの位置がボタンの範囲内の場合。
            if(distance < _buttonRadius){

                //１－１：タップした指を離れたの場合
                if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled){
                    // Any touch ending inside the circle releases the button. Ended counts as a
                    // completed press and Canceled as leaving.
                    _fingerId = -1;
                    SetGraphicUp();
                    if(touch.phase == TouchPhase.Ended)	UpActiveHandler();
                    else LeaveActiveHandler();
                    
                }
                //１－２：指がタップ状態の場合
				else if(touch.phase == TouchPhase.Began
				        || touch.phase == TouchPhase.Moved
				        || touch.phase == TouchPhase.Stationary ){
					SetGraphicDown();
					// DownActiveHandler fires only when a new finger takes the button, not on
					// every frame it is held.
					if(_fingerId != touch.fingerId){
						_fingerId = touch.fingerId;
						DownActiveHandler();
					}
				}
				else throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
				
            }
            //２：タップはボタンの外の場合
            else{
                //指がボタンを押してる最中ならば
                if(_fingerId == touch.fingerId){
                    _fingerId = -1;
					SetGraphicUp();
					LeaveActiveHandler();
                }
            }
            
        }
    }

    /// <summary>
    /// These handlers must be overridden. Calling a base version throws.
    /// </summary>
    public virtual void DownActiveHandler(){throw new System.Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);}
    public virtual void UpActiveHandler(){throw new System.Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);}
	public virtual void LeaveActiveHandler(){throw new System.Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);}

    protected virtual void SetGraphicDown(){
		_buttonDown.localScale = _originalScale;
		_buttonUp.localScale = Vector3.zero;
    }
    
    protected virtual void SetGraphicUp(){
		_buttonUp.localScale = _originalScale;
		_buttonDown.localScale = Vector3.zero;
    }
}
