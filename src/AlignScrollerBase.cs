/*
 * Pages a horizontal strip of equal-width elements through a fixed rectangular window, one
 * window-full at a time. The constructor works out how many whole elements fit, the centring
 * margin and the page count, then places the strip at page 1. Core must be called every frame. It
 * advances any running snap animation and reads the newest touch in screen-centred coordinates. A
 * horizontal drag past a threshold moves the strip directly, and on release HandleEndMove picks
 * the next, previous or same page. The scroll helpers only set a target and start time, and Core
 * does the animating.
 */
using UnityEngine;

/* 説明
 * コンストラクター引数
 * overall ： これを移動させる
 * overallWidth ： overall の全体幅のピクセル数
 * elementWidth ： 一枠の幅
 * windowLeftX   ：　窓の左上の座標
 * windowRightX  ：　窓の右上の点
 * windowTopY	::
 * windowBottomY	::
 * 
 */


[System.Serializable]
public class AlignScrollerBase
{
	protected Transform _overall;
	protected float _overallWidth;
	protected float _elementWidth;
	protected float _windowLeftX;
	protected float _windowRightX;
	protected float _windowTopY;
	protected float _windowBottomY;
	/// <summary>
	/// Derived in the constructor: the window width, the count of whole elements that fit, the
	/// margin that centres them on each side, and the page count.
	/// </summary>
	protected float _windowWidth;
	protected float _edge;
	protected float _inWindowRightElementLine;
	protected int _elementNumPerWindow;
	protected int _windowNum;
	/// <summary>
	/// 1-based page index. The scroll helpers keep it between 1 and _windowNum, but
	/// SetCurrentWindow writes it unchecked.
	/// </summary>
	protected int _currentWindow;
	

	/// <summary>
	/// Sentinel meaning no touch point is recorded. It is compared with == against the touch
	/// fields.
	/// </summary>
	[System.NonSerialized]
	protected static Vector2 NULL_VECTOR2 = new Vector2(-99999999,-99999999);
	

	//タッチした位置
	protected Vector2 _touchPointCurrentPosition;
	/// <summary>
	/// Point from the previous frame of a drag. Its difference from the current point is both the
	/// per-frame drag amount and the release speed that HandleEndMove reads.
	/// </summary>
	protected Vector2 _touchPointLastPosition;
	protected Vector2 _touchPointStartPosition;
	
	//ドラッグ開始位置との差がスロショールドを超えるまはドラッグしない。
	[System.NonSerialized]
	protected static float MOVE_START_THRESHOLD = 12f;
	protected bool _isMoving;
	

	//ドラッグしてから指が離されて、さらにSCROLL_VELOCITY_THRESHOLD以内にスクロールの手が止まったら
	//自動でスクロールする
	[System.NonSerialized]
	protected static float SCROLL_SPEED_THRESHOLD = 0.75f;
	//スクロールにかかる時間
	[System.NonSerialized]
	protected static float SCROLL_TIME = 1f;
	[System.NonSerialized]
	protected static float STOP_SCROLL_RANGE = 1f;
	/// <summary>
	/// _targetScrollX and _startScrollTime drive the snap animation that Core runs while this is
	/// true.
	/// </summary>
	protected bool _isScrolling;
	protected float _targetScrollX;
	protected float _startScrollTime;

	

	public AlignScrollerBase (Transform overall, float overallWidth, float elementWidth, float windowLeftX , float windowRightX , float windowTopY , float windowBottomY)
	{
		
		_overall = overall;
		_overallWidth = overallWidth;
		_elementWidth = elementWidth;
		_windowLeftX = windowLeftX;
		_windowRightX = windowRightX;
		_windowTopY = windowTopY;
		_windowBottomY = windowBottomY;
		_windowWidth = _windowRightX - _windowLeftX;
		// Example: a window from -300 to 300 (600 wide) with 110-wide elements holds 5 elements,
		// using 550, so _edge is 25.
		_elementNumPerWindow = (int)(_windowWidth / elementWidth);
		_edge = (_windowWidth - _elementNumPerWindow * _elementWidth) / 2;
		// Page count is the strip width divided by the used span, rounded up. With the numbers
		// above, 1650 gives 3 pages, while 1700 gives 3 and then 4, because 3*550 falls short.
		_windowNum = (int)(_overallWidth / (_windowWidth -_edge*2));
		if((_windowNum) * (_windowWidth -_edge*2) != _overallWidth) _windowNum++;
		_currentWindow = 1;
		// Starts on page 1, with the strip's left end at the first element slot.
		_overall.position = new Vector3(_windowLeftX + _edge,_overall.position.y,_overall.position.z);
		
		_touchPointCurrentPosition = NULL_VECTOR2;
		_touchPointLastPosition = NULL_VECTOR2;
		_touchPointStartPosition = NULL_VECTOR2;
		
		_isMoving = false;
		
		_isScrolling = false;
		_targetScrollX = 0;
		
    }

	public virtual void Core(){

		float x = 0;
		float y = 0;

		if(_isScrolling){
			// Interpolates from the current position rather than the start, so each frame covers a
			// growing share of the remaining gap and the motion slows near the target.
			_overall.position = new Vector3(Vector2.Lerp(new Vector2(_overall.position.x,_overall.position.y), new Vector2(_targetScrollX,_overall.position.y),(Time.time - _startScrollTime) / SCROLL_TIME).x,_overall.position.y,_overall.position.z);
			// Ends after SCROLL_TIME seconds or once within STOP_SCROLL_RANGE, then snaps exactly
			// onto the target.
			if(Time.time - _startScrollTime >= SCROLL_TIME || Mathf.Abs(_targetScrollX - _overall.position.x) < STOP_SCROLL_RANGE){
				_overall.position = new Vector3(_targetScrollX,_overall.position.y,_overall.position.z);
				_isScrolling = false;				
				_startScrollTime = 0;
			}
		}

		//タツチの処理
		if(Input.touchCount != 0){
			
			
			// Only the most recently listed touch is considered.
			Touch touch = Input.GetTouch(Input.touchCount - 1);
			
			// Maps pixels to GlobalVars screen units with the origin at the screen centre, the
			// same space as the window bounds.
			x = touch.position.x / Screen.width * GlobalVars.GetScreenWidth() - GlobalVars.GetScreenWidth() / 2;
			y = touch.position.y / Screen.height * GlobalVars.GetScreenHeight() - GlobalVars.GetScreenHeight() / 2;
			
			//ウィンドウの中ならば
			if(x <= _windowRightX && x >= _windowLeftX && y <= _windowTopY && y >= _windowBottomY ){
				_touchPointCurrentPosition = new Vector2(x,y);
				
				//タッチした
				if(touch.phase == TouchPhase.Began){
					
					// Records the drag origin once. Later Began touches are ignored until the
					// point is cleared on release.
					if(!_isMoving && _touchPointStartPosition == NULL_VECTOR2)_touchPointStartPosition = _touchPointCurrentPosition;
					
				}
				//ドラッグ中
				else if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary){
					
					// Only horizontal travel beyond MOVE_START_THRESHOLD counts, so a tap or
					// vertical motion never starts a drag. Starting one cancels any running snap
					// and seeds the last point, so the first frame moves nothing.
					if(!_isMoving && _touchPointStartPosition != NULL_VECTOR2 &&
						( Mathf.Abs(_touchPointCurrentPosition.x - _touchPointStartPosition.x) > MOVE_START_THRESHOLD)){
							_isMoving = true;
							_isScrolling = false;
							_touchPointLastPosition = _touchPointCurrentPosition;
					}
					
				}
				//ドラッグ終了
				else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled){
					if(_isMoving){
						_isMoving = false;
						HandleEndMove();
					}
					_touchPointStartPosition = NULL_VECTOR2;
				}
				
				
			}else{
				//ドラッグしてたらやめる
				if(_isMoving){
					_isMoving = false;
					// Leaving the window ends the drag as if the finger were lifted, and the
					// outside point is used for the release speed.
					_touchPointCurrentPosition = new Vector2(x,y);
					HandleEndMove();
				}
				
				//タッチ開始座標を初期化する
				_touchPointStartPosition = NULL_VECTOR2;
						
			}
		}

		//ドラッグ時の動きをする。
		if(_isMoving){
			_touchPointCurrentPosition = new Vector2(x,y);
			//コの差によってスクロールする
			_overall.position = new Vector3(_overall.position.x + (_touchPointCurrentPosition.x - _touchPointLastPosition.x) ,_overall.position.y,_overall.position.z);
			_touchPointLastPosition = _touchPointCurrentPosition;
		}
    }
	
	/// <summary>
	/// Decides the page after a drag. A last-frame movement over SCROLL_SPEED_THRESHOLD is a flick:
	/// a rightward finger shows the previous page and a leftward one the next. Otherwise the offset
	/// from the current page's resting X decides: more than half the used span either way changes
	/// page, anything less returns. Example, with the constructor numbers on page 2: resting X is
	/// -825, so an X below -1100 goes to page 3 and one above -550 goes to page 1.
	/// </summary>
	private void HandleEndMove(){
		//移動速度が速かったら、指が離れてもスクロールを続ける
		if(Mathf.Abs(_touchPointCurrentPosition.x - _touchPointLastPosition.x) > SCROLL_SPEED_THRESHOLD){
			//右スクロール
			if((_touchPointCurrentPosition.x - _touchPointLastPosition.x )> 0) SetScrollToRight();
			//左スクロール
			else SetScrollToLeft(); 
		}else{
			//ウィンドウぼ初期X
			float _scrollBasePos = _windowLeftX + _edge - (_currentWindow-1) * _elementNumPerWindow * _elementWidth;
			//左閾値を越えたら左スクロール
			if(_overall.position.x < _scrollBasePos - (_windowWidth - _edge *2) / 2 ) SetScrollToLeft();
			//右閾値を越えたら右スクロール
			else if(_overall.position.x > _scrollBasePos + (_windowWidth - _edge *2) / 2 ) SetScrollToRight();
			//戻る
			else ScrollBack();
		}
		
	}
	
	
	/// <summary>
	/// Moves to the previous page, never below 1, and targets that page's resting X.
	/// </summary>
	private void SetScrollToRight(){
		_isScrolling = true;
		_startScrollTime = Time.time;
		if(_currentWindow > 1) _currentWindow--;
		_targetScrollX = _windowLeftX + _edge - (_currentWindow-1) * _elementNumPerWindow * _elementWidth;
	}
	
	/// <summary>
	/// Moves to the next page, never past _windowNum.
	/// </summary>
	private void SetScrollToLeft(){
		_isScrolling = true;
		_startScrollTime = Time.time;
		if(_currentWindow < _windowNum) _currentWindow++;
		// Written from the right side, but _windowRightX - _edge equals _windowLeftX + _edge plus
		// one page span, so this gives the same resting X formula that SetScrollToRight uses.
		_targetScrollX = _windowRightX - _edge - _currentWindow*_elementNumPerWindow * _elementWidth;
	}
	
	/// <summary>
	/// Animates back to the current page's resting X without changing page.
	/// </summary>
	private void ScrollBack(){
		
		_isScrolling = true;
		_startScrollTime = Time.time;
		_targetScrollX = _windowRightX - _edge - _currentWindow*_elementNumPerWindow * _elementWidth;
	}
	
	public virtual bool isActivting(){
		return _isScrolling || _isMoving;
	}
	
	/// <summary>
	/// Tests only the newest touch against the window rectangle, using the same mapping as Core.
	/// </summary>
	public virtual bool IsInActiveRange(){
		if(Input.touchCount != 0){
			
			Touch touch = Input.GetTouch(Input.touchCount - 1);
			
			float x = touch.position.x / Screen.width * GlobalVars.GetScreenWidth() - GlobalVars.GetScreenWidth() / 2;
			float y = touch.position.y / Screen.height * GlobalVars.GetScreenHeight() - GlobalVars.GetScreenHeight() / 2;
			
			//ウィンドウの中ならば
			if(x <= _windowRightX && x >= _windowLeftX && y <= _windowTopY && y >= _windowBottomY ){
				return true;
			}
		}
		return false;
	}
	
	public virtual int GetCurrentWindow(){
		return _currentWindow;
	}
	
	/// <summary>
	/// Jumps straight to a page, with no animation and no range check.
	/// </summary>
	public virtual void SetCurrentWindow(int window){
		_currentWindow = window;
		_overall.position = new Vector3(_windowRightX - _edge - _currentWindow * _elementNumPerWindow * _elementWidth,
										_overall.position.y, _overall.position.z);
	}
	
	public virtual void GizmoCore(){
		// Draws the window's outline in green, in debug builds only.
		if(GlobalVars.DEBUG_BUILD){
			Gizmos.color = Color.green;
			Gizmos.DrawLine(new Vector3(_windowLeftX, _windowTopY, 0), new Vector3(_windowLeftX, _windowBottomY, 0));
			Gizmos.DrawLine(new Vector3(_windowRightX, _windowTopY, 0), new Vector3(_windowRightX, _windowBottomY, 0));
			Gizmos.DrawLine(new Vector3(_windowLeftX, _windowTopY, 0), new Vector3(_windowRightX, _windowTopY, 0));
			Gizmos.DrawLine(new Vector3(_windowLeftX, _windowBottomY, 0), new Vector3(_windowRightX, _windowBottomY, 0));
		}
	}
}
