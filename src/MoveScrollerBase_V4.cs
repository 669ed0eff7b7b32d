/*
 * Pans a tilted Transform by touch drag, then lets it glide to a stop after the finger lifts or
 * after MoveToPos. The constructor works out the allowed x and y position ranges from the visible
 * region and the screen size, then centres the Transform in them. Core must run once per frame: it
 * follows the newest touch, drags the Transform while a gesture is active, and advances any glide.
 * HandleEndMove and MoveToPos share _targetScrollPos, _touchPointInc and _scrollDistance with the
 * glide step in Core. Every position change also sets z to _ZYRatio*y + _ZOffset, so depth follows
 * the tilt.
 */
using System;
using UnityEngine;

[Serializable]
public class MoveScrollerBase_V4{

	protected Transform _overall;
	protected float _overallWidth;
	protected float _overallHeight;

	/// <summary>
	/// Tangent of the Transform's x rotation; z = y*_ZYRatio + _ZOffset keeps the Transform on its
	/// tilted plane as y changes.
	/// </summary>
	protected float _ZYRatio;
	protected float _ZOffset = 1000;

	protected float _windowLeftX;
	protected float _windowRightX;
	protected float _windowTopY;
	protected float _windowBottomY;

	protected float _showingLeftX;
	protected float _showingRightX;
	protected float _showingTopY;
	protected float _showingBottomY;

	/// <summary>
	/// Range the Transform's own position may take so the showing region keeps covering the screen;
	/// a drag in Core may pass it by _buffer, but glide targets and SetToPos may not.
	/// </summary>
	protected float _allowLeftX;
	protected float _allowRightX;
	protected float _allowTopY;
	protected float _allowBottomY;

	protected float _buffer = 10;

	protected Vector2 _touchPointCurrentPosition;
	protected Vector2 _touchPointLastPosition;
	protected Vector2 _touchPointStartPosition;
	/// <summary>
	/// Per-frame drag delta while moving; after release or MoveToPos it is replaced by the first
	/// glide step.
	/// </summary>
	protected Vector2 _touchPointInc;
	
	[NonSerialized]
	protected static Vector2 NULL_VECTOR2 = new Vector2(-99999999,-99999999);
	[NonSerialized]
	protected static float MOVE_START_THRESHOLD = 20;
	[NonSerialized]
	protected static float MOVE_CONTINUE_RATIO = 15.0f;
	
	protected bool _isMoving = false;
	protected bool _isScrolling = false;

	protected Vector2 _targetScrollPos = Vector2.zero;
	protected float _scrollDistance = 0;

	[NonSerialized]
	protected static float STOP_SCROLL_RANGE = 1.0f;
	
	
	protected int _fingerId = -1;

	protected float _moveRatio = 0;

	public MoveScrollerBase_V4(Transform overall,float overallWidth,float overallHeight,float windowLeftX,float windowRightX,float windowTopY,float windowBottomY,float showingLeftX,float showingRightX,float showingTopY,float showingBottomY,float moveRatio){
		
		_overall = overall;
		_overallWidth = overallWidth;

		// The projected height follows the x tilt: at 90 degrees it stays whole, at 30 degrees it
		// halves.
		_overallHeight = overallHeight*Mathf.Sin(overall.localEulerAngles.x*Mathf.Deg2Rad);

		_ZYRatio = Mathf.Tan(overall.localEulerAngles.x*Mathf.Deg2Rad);

		_windowLeftX = windowLeftX;
		_windowRightX = windowRightX;
		_windowTopY = windowTopY;
		_windowBottomY = windowBottomY;

		int w = GlobalVars.GetScreenWidth();
		int h = GlobalVars.GetScreenHeight();

		// Each showing bound is clamped to half the overall size, because the region is centred on
		// the Transform.
		if (showingLeftX<(-_overallWidth/2)) 	_showingLeftX = -_overallWidth/2;
		else 													_showingLeftX = showingLeftX;

		if (showingRightX>(_overallWidth/2))		_showingRightX = _overallWidth/2;
		else 													_showingRightX = showingRightX;

		if (showingTopY>(_overallHeight/2)) 	_showingTopY = _overallHeight/2;
		else 													_showingTopY = showingTopY;

		if (showingBottomY<(-_overallHeight/2))	_showingBottomY = -_overallHeight/2;
		else 													_showingBottomY = showingBottomY;

		// Example with a 960-unit screen, showing -500..500 and buffer 10: allowLeft =
		// -(500-10-480) = -10 and allowRight = -(-500+10+480) = 10. Note that w/2 and h/2 use
		// integer division.
		_allowLeftX = -( _showingRightX - _buffer - w / 2 );
		_allowRightX = -( _showingLeftX + _buffer + w / 2 );
		_allowTopY = -( _showingBottomY + _buffer + h / 2 );
		_allowBottomY = -( _showingTopY - _buffer - h / 2 );
		
		
		// For example, allowLeft 30 and allowRight -30 both become 0, so the Transform cannot move
		// on x.
		if (_allowLeftX > _allowRightX){ // not long enough, use a compromise
			_allowRightX = (_allowLeftX + _allowRightX)/2;
			_allowLeftX = _allowRightX;
		}
		
		// The y range is inverted relative to x: top is the larger bound, so the overlap test is
		// reversed.
		if (_allowTopY < _allowBottomY){ // not long enough, use a compromise
			_allowTopY = (_allowTopY + _allowBottomY)/2;
			_allowBottomY = _allowTopY;
		}
		
		// Start at the centre of the allowed range.
		float x = (_allowLeftX + _allowRightX)/2;
		_overall.position = new Vector3(x,_overall.position.y,_overall.position.z);
		
		float y = (_allowTopY+_allowBottomY)/2;
		_overall.position = new Vector3(_overall.position.x,y,_overall.position.z);
		
		float z = _ZYRatio*_overall.position.y + _ZOffset;
		_overall.position = new Vector3(_overall.position.x,_overall.position.y,z);

		_touchPointCurrentPosition = NULL_VECTOR2;
		_touchPointLastPosition = NULL_VECTOR2;
		_touchPointStartPosition = NULL_VECTOR2;
		_touchPointInc = NULL_VECTOR2;

		_isMoving = false;
		_isScrolling = false;

		// The target starts equal to the position, so no glide has anywhere to go until one is
		// set.
		_targetScrollPos = new Vector2(_overall.position.x,_overall.position.y);
		_fingerId = -1;
		_moveRatio = moveRatio;

	}

	public virtual void SetToPos(float posX,float posY){

		// Positions are clamped with no buffer, and the int casts truncate them to whole units.
		posX =  GetInBoundaryWithBufferX((int)posX,0);
		posY =  GetInBoundaryWithBufferY((int)posY,0);

		float x = posX;
		_overall.position = new Vector3(x,_overall.position.y,_overall.position.z);
		
		float y = posY;
		_overall.position = new Vector3(_overall.position.x,y,_overall.position.z);
		
		float z = _ZYRatio*posY + _ZOffset;
		_overall.position = new Vector3(_overall.position.x,_overall.position.y,z);

	}

	public virtual void MoveToPos(float posX,float posY){

		// Starts a glide toward a given point, clamped the same way HandleEndMove clamps a fling
		// target.
		_targetScrollPos = new Vector2(posX,posY);

		_targetScrollPos.x = GetInBoundaryWithBufferX((int)_targetScrollPos.x,0);
		_targetScrollPos.y = GetInBoundaryWithBufferY((int)_targetScrollPos.y,0);

		// The first glide step is one fifteenth of the way; Core scales it by _moveRatio and
		// shrinks it linearly toward zero as the remaining distance falls.
		_touchPointInc = (_targetScrollPos - new Vector2(_overall.position.x,_overall.position.y))/MOVE_CONTINUE_RATIO;
		_scrollDistance = Vector2.Distance(_targetScrollPos,new Vector2(_overall.position.x,_overall.position.y));
		// A zero distance leaves the glide off, which also keeps Core from dividing by a zero
		// _scrollDistance.
		if (_scrollDistance==0) 	_isScrolling = false;
		else 							_isScrolling = true;

	}

	public virtual void Core(){

		float x = 0;
		float y = 0;

		if (Input.touchCount!=0){

			// Only the newest touch is followed; a different finger id restarts gesture detection.
			Touch touch = Input.GetTouch(Input.touchCount-1);

			if (_fingerId!=touch.fingerId){
				_fingerId = touch.fingerId;
				_isMoving = false;
				_touchPointStartPosition = NULL_VECTOR2;
			}

			// Converts pixels into GlobalVars screen units centred on 0. For example, a touch at
			// half of Screen.width gives x = 0.
			x = touch.position.x/Screen.width * GlobalVars.GetScreenWidth()-GlobalVars.GetScreenWidth()/2;
			y = touch.position.y/Screen.height * GlobalVars.GetScreenHeight()-GlobalVars.GetScreenHeight()/2;
			

			// Touches outside the window rectangle never start a drag, and they end any drag in
			// progress.
			if (x<=_windowRightX && x>=_windowLeftX && y<=_windowTopY && y>=_windowBottomY){

				_touchPointCurrentPosition = new Vector2(x,y);

				if (touch.phase==TouchPhase.Began){

					// A fresh touch inside the window stops any running glide.
					_isScrolling = false;

					if (_isMoving==false && _touchPointStartPosition==NULL_VECTOR2)
						_touchPointStartPosition = _touchPointCurrentPosition;


				}else if (touch.phase==TouchPhase.Moved || touch.phase==TouchPhase.Stationary){


					// A drag starts only after the touch has moved more than MOVE_START_THRESHOLD
					// units from its start, so taps don't move the content. Setting the last
					// position here makes the first drag frame's delta zero.
					if (_isMoving==false && 
					    _touchPointStartPosition!=NULL_VECTOR2 && 
					    Vector2.Distance(_touchPointCurrentPosition,_touchPointStartPosition)>MOVE_START_THRESHOLD){

						_isMoving = true;
						_touchPointLastPosition = _touchPointCurrentPosition;
					
					}

				}else if (touch.phase==TouchPhase.Canceled || touch.phase==TouchPhase.Ended){

					if (_isMoving==true){

						_isMoving = false;
						HandleEndMove();

					}

					_touchPointStartPosition = NULL_VECTOR2;

				}

			}else{

				// Leaving the window ends a drag exactly as lifting the finger does, so a fling
				// glide still starts.
				if (_isMoving==true){

					_isMoving = false;
					HandleEndMove();

				}
				
				_touchPointStartPosition = NULL_VECTOR2;
				
			}

		}


		if (_isMoving==true){

			_touchPointCurrentPosition = new Vector2(x,y);

			// The touch delta is scaled by _moveRatio.
			float posX = _overall.position.x + (_touchPointCurrentPosition.x - _touchPointLastPosition.x)*_moveRatio;
			_overall.position = new Vector3(posX,_overall.position.y,_overall.position.z);

			float posY = _overall.position.y + (_touchPointCurrentPosition.y - _touchPointLastPosition.y)*_moveRatio;
			_overall.position = new Vector3(_overall.position.x,posY,_overall.position.z);

			// Clamping allows _buffer units of overshoot past the allowed range while dragging.
			posX = GetInBoundaryWithBufferX((int)_overall.position.x,(int)_buffer);
			_overall.position = new Vector3(posX,_overall.position.y,_overall.position.z);
			
			posY = GetInBoundaryWithBufferY((int)_overall.position.y,(int)_buffer);
			_overall.position = new Vector3(_overall.position.x,posY,_overall.position.z);

			float posZ = _overall.position.y*_ZYRatio + _ZOffset;
			_overall.position = new Vector3(_overall.position.x,_overall.position.y,posZ);
			
			// Keeps this frame's delta; HandleEndMove uses it as the fling velocity.
			_touchPointInc = _touchPointCurrentPosition - _touchPointLastPosition;
			_touchPointLastPosition = _touchPointCurrentPosition;

		}

		if (_isScrolling==true){

			float scrollDistance = Vector2.Distance(_targetScrollPos,new Vector2(_overall.position.x,_overall.position.y));
			// The Lerp factor is the fraction of the glide already covered. Example: with
			// _scrollDistance 150 and 75 left, the factor is 0.5, so the step is half of
			// _touchPointInc times _moveRatio; near the target the step approaches zero.
			Vector2 scrollInc = Vector2.Lerp(_touchPointInc,new Vector2(0,0),1-scrollDistance/_scrollDistance) * _moveRatio;
			
			float posX = _overall.position.x + scrollInc.x;
			_overall.position = new Vector3(posX,_overall.position.y,_overall.position.z);
			
			float posY = _overall.position.y + scrollInc.y;
			_overall.position = new Vector3(_overall.position.x,posY,_overall.position.z);

			// Z moves by the same tilt ratio as the y step, which preserves z = _ZYRatio*y +
			// _ZOffset.
			float posZ = _overall.position.z + _ZYRatio*scrollInc.y;
			_overall.position = new Vector3(_overall.position.x,_overall.position.y,posZ);

			// Once within STOP_SCROLL_RANGE*_moveRatio, the Transform snaps exactly to the target
			// instead of taking ever smaller steps.
			if (scrollDistance < STOP_SCROLL_RANGE*_moveRatio){
				
				posX = _targetScrollPos.x;
				_overall.position = new Vector3(posX,_overall.position.y,_overall.position.z);
				
				posY = _targetScrollPos.y;
				_overall.position = new Vector3(_overall.position.x,posY,_overall.position.z);

				posZ = _ZYRatio*_targetScrollPos.y + _ZOffset;
				_overall.position = new Vector3(_overall.position.x,_overall.position.y,posZ);

				_isScrolling = false;

			}

		}

	}

	private void HandleEndMove(){

		// The fling target projects the last frame's delta MOVE_CONTINUE_RATIO (15) times forward
		// from the current position.
		_targetScrollPos = new Vector2(_overall.position.x + _touchPointInc.x*MOVE_CONTINUE_RATIO,_overall.position.y + _touchPointInc.y*MOVE_CONTINUE_RATIO);

		_targetScrollPos.x = GetInBoundaryWithBufferX((int)_targetScrollPos.x,0);
		_targetScrollPos.y = GetInBoundaryWithBufferY((int)_targetScrollPos.y,0);

		// The step is recomputed from the clamped target, so the glide ends at the boundary rather
		// than past it.
		_touchPointInc = (_targetScrollPos - new Vector2(_overall.position.x,_overall.position.y))/MOVE_CONTINUE_RATIO;
		_scrollDistance = Vector2.Distance(_targetScrollPos,new Vector2(_overall.position.x,_overall.position.y));
		if (_scrollDistance==0) 	_isScrolling = false;
		else 							_isScrolling = true;

	}

	public virtual float GetInBoundaryWithBufferX(int x,int buffer){

		// Clamps to [_allowLeftX - buffer, _allowRightX + buffer]; the int parameter and casts
		// truncate fractions toward zero.
		if (x>_allowRightX+buffer) x = (int)(_allowRightX+buffer);
		else if (x<_allowLeftX-buffer) x = (int)(_allowLeftX-buffer);

		return x;

	}

	public virtual float GetInBoundaryWithBufferY(int y,int buffer){

		if (y>_allowTopY+buffer) y = (int)(_allowTopY+buffer);
		else if (y<_allowBottomY-buffer) y = (int)(_allowBottomY-buffer);

		return y;

	}

	/// <summary>
	/// True while a drag or a glide is in progress.
	/// </summary>
	public virtual bool isActivting(){
		return _isScrolling || _isMoving;
	}

	public virtual Vector2 GetPosition(){
		return new Vector2(_overall.position.x,_overall.position.y);
	}

}
