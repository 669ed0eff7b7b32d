/*
 * Scrolls a vertical stack of frames, all parented to one Transform, by touch drag, with a glide
 * after release. Frames sit at local y = -index * height interval; the add and remove methods
 * shift neighbouring frames to keep that spacing and recompute _overallHeight. Core runs once per
 * frame: it follows the newest touch inside the active rectangle, moves the parent on y only, and
 * advances the glide. HandleEndMove clamps the glide target to a y range derived from _topY,
 * _overallHeight and the active rectangle's height.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class VerticalScrollerBase{
	
	private int _topY;

	private int _activeLeftX;
	private int _activeRightX;
	private int _activeTopY;
	private int _activeBottomY;

	/// <summary>
	/// Frame count times one frame's interval, so it matches the stack only when every interval is
	/// equal.
	/// </summary>
	private int _overallHeight;

	private List<IVerticalScrollerFrame> _frameList;
	private Transform _parentTransform;

	protected Vector2 _touchPointCurrentPosition;
	protected Vector2 _touchPointLastPosition;
	protected Vector2 _touchPointStartPosition;
	protected Vector2 _touchPointInc;
	
	[NonSerialized]
	protected static Vector2 NULL_VECTOR2 = new Vector2(-99999999,-99999999);
	[NonSerialized]
	protected static float MOVE_START_THRESHOLD = 20;
	[NonSerialized]
	protected static float MOVE_CONTINUE_RATIO = 10.0f;
	
	protected bool _isMoving = false;
	protected bool _isScrolling = false;

	protected Vector2 _targetScrollPos = Vector2.zero;
	protected float _scrollDistance = 0;

	[NonSerialized]
	protected static float STOP_SCROLL_RANGE = 1.0f;
	
	
	protected int _fingerId = -1;

	protected float _moveRatio = 0;
	
	/// <summary>
	/// Whether the newest touch lay inside the active rectangle; it keeps its last value while no
	/// finger is down.
	/// </summary>
	protected bool _inRange;


	public VerticalScrollerBase(Transform parentTramsform,int topY,int activeLeftX,int activeRightX,int activeTopY,int activeBottomY,float moveRatio){

		_parentTransform = parentTramsform;

		_topY = topY;

		_activeLeftX = activeLeftX;
		_activeRightX = activeRightX;
		_activeTopY = activeTopY;
		_activeBottomY = activeBottomY;

		_frameList = new List<IVerticalScrollerFrame>();

		// The parent starts at x 0 and y _topY, and that is where the first frame appears.
		_parentTransform.position = new Vector3(0,_topY,0);

		_touchPointCurrentPosition = NULL_VECTOR2;
		_touchPointLastPosition = NULL_VECTOR2;
		_touchPointStartPosition = NULL_VECTOR2;
		_touchPointInc = NULL_VECTOR2;

		_isMoving = false;
		_isScrolling = false;

		_targetScrollPos = new Vector2(_parentTransform.position.x,_parentTransform.position.y);
		_fingerId = -1;
		_moveRatio = moveRatio;
		
		_inRange = false;

	}

	public virtual void Core(){

		float x = 0;
		float y = 0;
		
		if (Input.touchCount!=0){

			// Only the newest touch is followed; a new finger id restarts gesture detection.
			Touch touch = Input.GetTouch(Input.touchCount-1);

			if (_fingerId!=touch.fingerId){
				_fingerId = touch.fingerId;
				_isMoving = false;
				_touchPointStartPosition = NULL_VECTOR2;
			}

			// Converts pixels into GlobalVars screen units centred on 0.
			x = touch.position.x/Screen.width * GlobalVars.GetScreenWidth()-GlobalVars.GetScreenWidth()/2;
			y = touch.position.y/Screen.height * GlobalVars.GetScreenHeight()-GlobalVars.GetScreenHeight()/2;

			if (x<=_activeRightX && x>=_activeLeftX && y<=_activeTopY && y>=_activeBottomY){
				
				_inRange = true; 

				_touchPointCurrentPosition = new Vector2(x,y);

				if (touch.phase==TouchPhase.Began){

					_isScrolling = false;

					if (_isMoving==false && _touchPointStartPosition==NULL_VECTOR2)
						_touchPointStartPosition = _touchPointCurrentPosition;

				}else if (touch.phase==TouchPhase.Moved || touch.phase==TouchPhase.Stationary){

					// A drag starts only after the touch has moved more than MOVE_START_THRESHOLD
					// units from its start point.
					if (_isMoving==false && _touchPointStartPosition!=NULL_VECTOR2 && Vector2.Distance(_touchPointCurrentPosition,_touchPointStartPosition)>MOVE_START_THRESHOLD){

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
				
				_inRange = false;

				if (_isMoving==true){

					_isMoving = false;
					HandleEndMove();

				}
				
				_touchPointStartPosition = NULL_VECTOR2;
				
			}

		}


		// The drag itself is not clamped; only the glide target is limited, so the list can be
		// pulled past its ends and then glides back.
		if (_isMoving==true){

			_touchPointCurrentPosition = new Vector2(x,y);

			// Only the y part of the delta is used, scaled by _moveRatio.
			float posY = _parentTransform.position.y + (_touchPointCurrentPosition.y - _touchPointLastPosition.y)*_moveRatio;
			_parentTransform.position = new Vector3(_parentTransform.position.x,posY,_parentTransform.position.z);

			_touchPointInc = _touchPointCurrentPosition - _touchPointLastPosition;
			_touchPointLastPosition = _touchPointCurrentPosition;



		}

		
		if (_isScrolling==true){


			float scrollDistance = Vector2.Distance(_targetScrollPos,new Vector2(_parentTransform.position.x,_parentTransform.position.y));
			// The step shrinks linearly with the fraction of the glide covered, from
			// _touchPointInc*_moveRatio down to zero.
			Vector2 scrollInc = Vector2.Lerp(_touchPointInc,new Vector2(0,0),1-scrollDistance/_scrollDistance) * _moveRatio;

			float posY = _parentTransform.position.y + scrollInc.y;
			_parentTransform.position = new Vector3(_parentTransform.position.x,posY,_parentTransform.position.z);


			// Within STOP_SCROLL_RANGE*_moveRatio, the parent snaps exactly to the target y.
			if (scrollDistance < STOP_SCROLL_RANGE*_moveRatio){
			

				posY = _targetScrollPos.y;
				_parentTransform.position = new Vector3(_parentTransform.position.x,posY,_parentTransform.position.z);

				_isScrolling = false;

			}

		}

	}

	private void HandleEndMove(){

		// The fling target projects the last frame's y delta MOVE_CONTINUE_RATIO (10) times
		// forward.
		_targetScrollPos = new Vector2(_parentTransform.position.x,_parentTransform.position.y + _touchPointInc.y*MOVE_CONTINUE_RATIO);

		// Example: active top 300 and bottom -300 give a range of 600. With ten 100-high frames
		// and _topY 200, the cap is 200+1000-600 = 600, so the target stays within [200, 600].
		// With four frames, 400 is not above 600, so y is capped at -200 and the next check forces
		// 200; short lists always glide back to _topY.
		int scrollableRange = _activeTopY - _activeBottomY;
		if (_overallHeight>scrollableRange){

			if (_targetScrollPos.y>=(_topY + _overallHeight - scrollableRange)) _targetScrollPos.y = _topY + _overallHeight - scrollableRange;

		}else{
			if (_targetScrollPos.y>=(_topY - _overallHeight)) _targetScrollPos.y = _topY - _overallHeight;
		}

		if (_targetScrollPos.y<=_topY) _targetScrollPos.y = _topY;
		// bottom issue: if the screen is too small, scroller's range limit is fixed and overall height can be bigger than the min height
		// so we can't just simple stop at some point fixed
		// we have to calculate based on difference between overall height with WINDOW height

		_touchPointInc = (_targetScrollPos - new Vector2(_parentTransform.position.x,_parentTransform.position.y))/MOVE_CONTINUE_RATIO;
		// A zero distance leaves the glide off and avoids dividing by zero in Core.
		_scrollDistance = Vector2.Distance(_targetScrollPos,new Vector2(_parentTransform.position.x,_parentTransform.position.y));
		if (_scrollDistance==0) 	_isScrolling = false;
		else 							_isScrolling = true;

	}

	public virtual bool isActivting(){
		return _isScrolling || _isMoving;
	}
	
	/// <summary>
	/// Adding an ID that is already present does nothing; otherwise every existing frame shifts
	/// down by the new frame's interval, and the new frame takes local (0, 0).
	/// </summary>
	public virtual void AddFrameAtTop(IVerticalScrollerFrame frame){
		
		for (int i=0;i<_frameList.Count;i++) if (frame.GetScrollerFrameID()==_frameList[i].GetScrollerFrameID()) return;
			
		int intervalHeight = frame.GetHeightInterval();
		
		for (int i=0;i<_frameList.Count;i++){
			float y = _frameList[i].GetTransform().localPosition.y - intervalHeight;
			_frameList[i].GetTransform().localPosition = new Vector3(_frameList[i].GetTransform().localPosition.x,y,_frameList[i].GetTransform().localPosition.z);
		}
		
		// The frame is parented first, so the positions set next are relative to the scroller.
		frame.GetTransform().parent = _parentTransform;
		
		frame.GetTransform().localPosition = new Vector3(0,frame.GetTransform().localPosition.y,frame.GetTransform().localPosition.z);
		
		frame.GetTransform().localPosition = new Vector3(frame.GetTransform().localPosition.x,0,frame.GetTransform().localPosition.z);
		
		_frameList.Insert(0,frame);
		_overallHeight = _frameList.Count*frame.GetHeightInterval();
		
	}
	
	public virtual void AddFrame(IVerticalScrollerFrame frame){
		
		for (int i=0;i<_frameList.Count;i++) if (frame.GetScrollerFrameID()==_frameList[i].GetScrollerFrameID()) return;
		
		frame.GetTransform().parent = _parentTransform;	
		
		int x = 0;
		frame.GetTransform().localPosition = new Vector3(x,frame.GetTransform().localPosition.y,frame.GetTransform().localPosition.z);

		// The frame goes into the next slot below the last one; for example, 3 frames with
		// interval 100 put it at y -300.
		int y = -_frameList.Count*frame.GetHeightInterval();
		frame.GetTransform().localPosition = new Vector3(frame.GetTransform().localPosition.x,y,frame.GetTransform().localPosition.z);
		
		_frameList.Add(frame);
		_overallHeight = _frameList.Count*frame.GetHeightInterval();

	}
	
	
	/// <summary>
	/// No duplicate check is made here; index must be between 0 and Count, or List.Insert throws
	/// ArgumentOutOfRangeException. Later frames shift down by their own intervals.
	/// </summary>
	public virtual void AddFrameAtIndex(int index,IVerticalScrollerFrame frame){
		
		frame.GetTransform().parent = _parentTransform;
		
		int x = 0;
		frame.GetTransform().localPosition = new Vector3(x,frame.GetTransform().localPosition.y,frame.GetTransform().localPosition.z);
		
		float y = -index * frame.GetHeightInterval();
		frame.GetTransform().localPosition = new Vector3(frame.GetTransform().localPosition.x,y,frame.GetTransform().localPosition.z);
			
		_frameList.Insert(index,frame);

		for (int i=index+1;i<_frameList.Count;i++){
			
			y = _frameList[i].GetTransform().localPosition.y - _frameList[i].GetHeightInterval();
			_frameList[i].GetTransform().localPosition = new Vector3(_frameList[i].GetTransform().localPosition.x,y,_frameList[i].GetTransform().localPosition.z);
			
		}

		_overallHeight = _frameList.Count*frame.GetHeightInterval();

	}
	
	
	public virtual void RemoveFramebyID(string frameID){
		
		int i;
		// If no frame has the ID, i ends at Count and the shift loop below does nothing.
		for (i=0;i<_frameList.Count;i++){
			if (frameID==_frameList[i].GetScrollerFrameID()){
				
				_frameList.RemoveAt(i);
				break;
				
			}
			
		}
		
		// Continues from the removed slot, moving each later frame up by its own interval to close
		// the gap.
		for (;i<_frameList.Count;i++){
			
			float y = _frameList[i].GetTransform().localPosition.y + _frameList[i].GetHeightInterval();
			_frameList[i].GetTransform().localPosition = new Vector3(_frameList[i].GetTransform().localPosition.x,y,_frameList[i].GetTransform().localPosition.z);
			
		}

		// An empty list has zero height; otherwise the height uses the first frame's interval.
		if (_frameList.Count<=0) _overallHeight = 0;
		else _overallHeight = _frameList.Count*_frameList[0].GetHeightInterval();

	}

	public virtual bool InRange(){
		return _inRange;
	}

	public virtual void GizmosCore(){
		
		// In debug builds only, draws the _topY line in red and the active rectangle in green.
		if (GlobalVars.DEBUG_BUILD){

			Gizmos.color = Color.red;
			Gizmos.DrawLine(new Vector3(-GlobalVars.GetScreenWidth()/2,_topY,0),new Vector3(GlobalVars.GetScreenWidth()/2,_topY,0));

			Gizmos.color = Color.green;
			Gizmos.DrawLine(new Vector3(_activeLeftX,_activeTopY,0),new Vector3(_activeLeftX,_activeBottomY,0));
			Gizmos.DrawLine(new Vector3(_activeRightX,_activeTopY,0),new Vector3(_activeRightX,_activeBottomY,0));
			Gizmos.DrawLine(new Vector3(_activeLeftX,_activeTopY,0),new Vector3(_activeRightX,_activeTopY,0));
			Gizmos.DrawLine(new Vector3(_activeLeftX,_activeBottomY,0),new Vector3(_activeRightX,_activeBottomY,0));

		}

	}


}
