/*
 * Turns the circular button into a joystick with two rings. A touch must first land inside the
 * inner radius to engage the stick. After that, dragging anywhere inside the outer radius keeps it
 * engaged and rotates both graphics toward the finger. While engaged, OnActiveHandler runs each
 * frame and the loop stops at that touch, so later touches are skipped that frame. Lifting the
 * finger in either ring, or moving it beyond the outer radius, releases the stick.
 */
using UnityEngine;

[System.Serializable]
public class SimpleJoyStickBase : SimpleCircleButtonBase
{
    private float _currentAngle;
	/// <summary>
	/// Outer radius of the drag ring. The inner radius is the base class _buttonRadius.
	/// </summary>
	private int _farRadius;
	
	public SimpleJoyStickBase (Transform btnUp, Transform btnDown, int nearRadius, int farRadius) :
	base (btnUp, btnDown, nearRadius)
	{
        _currentAngle = 0.0f;
		_farRadius = farRadius;
    }

    public override void Core(){
        int count = Input.touchCount;
        for(int i = 0;i < count;i++){
            Touch touch = Input.GetTouch(i);
            Vector2 currentTouchPosition = new Vector2(touch.position.x / Screen.width * GlobalVars.GetScreenWidth(),touch.position.y / Screen.height * GlobalVars.GetScreenHeight());
   
            float distance = Vector2.Distance(currentTouchPosition, _buttonCenter);

            //①タップの位置がボタンの範囲内の場合。
            if(distance < _buttonRadius){

                //１－１：タップがタップ開始の場合
                if(touch.phase == TouchPhase.Began ||
                    touch.phase == TouchPhase.Moved ||
                        touch.phase == TouchPhase.Stationary){
					SetGraphicDown();
					SetGraphicRotate(currentTouchPosition);
                    // Any phase other than ending engages the stick at once, and OnActiveHandler
                    // is called on every frame it is held.
                    _fingerId = touch.fingerId;
                    _isDown = true;
                    OnActiveHandler();
                    break;
                }
                //１－２：タップが終わるの場合
                else if(touch.phase == TouchPhase.Ended ||
                    touch.phase == TouchPhase.Canceled){
					SetGraphicUp();
					_fingerId = -1;
					if(_isDown) _isDown = false;
                }
                else throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
                
            }
            //②タップの位置がボタンの範囲外、スティックな内の場合。
            else if(distance < _farRadius){

                //２－１：ダウン状態でのタップ開始の時、
				//なし
				if(touch.phase == TouchPhase.Began){

				}
                //２－２：ドラッグ中の場合
                else if(touch.phase == TouchPhase.Moved ||
                        touch.phase == TouchPhase.Stationary){
							
                    // Dragging in the ring counts only when the stick was first engaged from the
                    // inner circle. A touch that starts in the ring does nothing.
                    if(_isDown){
                        //回転処理
						SetGraphicRotate(currentTouchPosition);
                        _fingerId = touch.fingerId;
                        OnActiveHandler();
						break;
                    }

                }

                //２－３：タップが終わるの場合
                else if(touch.phase == TouchPhase.Ended ||
                    touch.phase == TouchPhase.Canceled){
						
					SetGraphicUp();
					_fingerId = -1;
					if(_isDown) _isDown = false;
                }
                else throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
				
				
            }
            //②タップの位置がボタンの範囲外、スティックの外の場合。
            else{
                //指がボタンを押してる最中ならば
                if(_fingerId == touch.fingerId){
                    SetGraphicUp();
                    _fingerId = -1;
                    _isDown = false;
                }
            }
        }
    }

	protected virtual void OnActiveHandler(){throw new System.Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);}

    /// <summary>
    /// Returns the finger direction as a standard math angle, where 0 points right and 90 points
    /// up.
    /// </summary>
    protected virtual float GetCurrentAngle(){ return _currentAngle + 90;}

    protected virtual void SetGraphicRotate(Vector2 hitPos){
		Vector2 direction = hitPos - _buttonCenter;
        direction = direction.normalized;
		// Takes the Atan2 angle in degrees minus 90, so a graphic drawn pointing up faces the
		// finger. A touch straight above the centre gives 90 from Atan2 and a z rotation of 0, and
		// GetCurrentAngle then returns 90.
		_currentAngle = Mathf.Atan2( direction.y ,direction.x ) * Mathf.Rad2Deg - 90;
        Vector3 upAngles = _buttonUp.localEulerAngles;
        upAngles.z = _currentAngle;
        _buttonUp.localEulerAngles = upAngles;
        Vector3 downAngles = _buttonDown.localEulerAngles;
        downAngles.z = _currentAngle;
        _buttonDown.localEulerAngles = downAngles;
    }
    
    /// <summary>
    /// Empty, so these no longer throw; this class's Core never calls them.
    /// </summary>
    public override void DownActiveHandler(){}
    public override void UpActiveHandler(){}
	public override void LeaveActiveHandler(){}
}
