/*
 * Runs one tab button that swaps between an up graphic and a down graphic by pushing the hidden
 * one's local z out by GlobalVars.CAMERA_INVISIBLE_Z. Core runs each frame: it refreshes the
 * button's screen rectangle and, when a touch begins inside it, reports this tab to
 * TabManagerBase. SetActive and SetInActive switch the graphics and the down state, then call
 * handlers that subclasses must override, because the base versions throw.
 */
using System;
using UnityEngine;

[Serializable]
public class SingleTabBase{

	protected Transform _buttonUp;
	protected Transform _buttonDown;

	protected float _top;
	protected float _bottom;
	protected float _left;
	protected float _right;

	protected float _width;
	protected float _height;

	protected bool _isDown;

	protected float _originalZ;


	protected int _tabID;
	protected TabManagerBase _tabManager;

	public SingleTabBase(Transform btnUp,Transform btnDown,int width,int height,int tabID,TabManagerBase tabManager){
		
		_tabID = tabID;
		_tabManager = tabManager;
		
		_buttonUp = btnUp;
		_buttonDown = btnDown;

		// The tab starts in the up state, with the down graphic hidden.
		_originalZ = 0;
		_buttonUp.localPosition = new Vector3(_buttonUp.localPosition.x,_buttonUp.localPosition.y,_originalZ);
		_buttonDown.localPosition = new Vector3(_buttonDown.localPosition.x,_buttonDown.localPosition.y,_originalZ + GlobalVars.CAMERA_INVISIBLE_Z);

		_width = width;
		_height = height;

		// Bounds are fractions of the screen, assuming world coordinates centred on the screen.
		// Example: screen height 640, button y 100, height 60 gives top = (320+130)/640 ≈ 0.70.
		_top = (GlobalVars.GetScreenHeight()/2 + (_buttonUp.position.y+_height/2))/GlobalVars.GetScreenHeight();
		_bottom = (GlobalVars.GetScreenHeight()/2 + (_buttonUp.position.y-_height/2))/GlobalVars.GetScreenHeight();
		_left = (GlobalVars.GetScreenWidth()/2 + (_buttonUp.position.x - _width/2))/GlobalVars.GetScreenWidth();
		_right = (GlobalVars.GetScreenWidth()/2 + (_buttonUp.position.x +_width/2))/GlobalVars.GetScreenWidth();

		_isDown = false;

	}

	public virtual void Core(){

		// Recomputed every frame so a button that moves keeps an accurate hit area.
		_top = (GlobalVars.GetScreenHeight()/2 + (_buttonUp.position.y+_height/2))/GlobalVars.GetScreenHeight();
		_bottom = (GlobalVars.GetScreenHeight()/2 + (_buttonUp.position.y-_height/2))/GlobalVars.GetScreenHeight();
		_left = (GlobalVars.GetScreenWidth()/2 + (_buttonUp.position.x - _width/2))/GlobalVars.GetScreenWidth();
		_right = (GlobalVars.GetScreenWidth()/2 + (_buttonUp.position.x +_width/2))/GlobalVars.GetScreenWidth();

		if (Input.touchCount!=0){

			Touch touch = Input.GetTouch(Input.touchCount-1);

			// Dividing touch pixels by Screen size gives the same 0..1 fractions as the bounds.
			if (touch.position.x/Screen.width<=_right && touch.position.x/Screen.width >= _left &&
			    touch.position.y/Screen.height<=_top && touch.position.y/Screen.height >= _bottom){

				if (touch.phase==TouchPhase.Began){

					// The manager is notified only if the tab is not already down; OnHit runs on
					// every touch that begins inside the button.
					if (_isDown==false){

						_isDown = true;

						NoticeManagerActive(_tabID);
					}

					OnHit();

				}   

			}
		}

	}

	public virtual void GizmosCore(){
		
	}

	protected virtual void NoticeManagerActive(int tabID){
		_tabManager.SetActive(_tabID);
	}

	protected virtual void OnHit(){

	}

	public virtual void SetActive(){
		
		SetGraphicDown();
		
		_isDown = true;
		
		OnActiveHandler();
		
	}

	public virtual void SetInActive(){
		
		SetGraphicUp();
		
		_isDown = false;
		
		OnUnActiveHandler();
		
	}

	protected virtual void OnActiveHandler(){


		// Subclasses must override this handler; the base version throws.
		throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);


	}

	protected virtual void OnUnActiveHandler(){


		throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);


	}
	
	protected virtual void SetGraphicDown(){
		
		_buttonUp.localPosition = new Vector3(_buttonUp.localPosition.x,_buttonUp.localPosition.y,_originalZ + GlobalVars.CAMERA_INVISIBLE_Z);
		_buttonDown.localPosition = new Vector3(_buttonDown.localPosition.x,_buttonDown.localPosition.y,_originalZ);
		
	}
	
	protected virtual void SetGraphicUp(){
		
		_buttonUp.localPosition = new Vector3(_buttonUp.localPosition.x,_buttonUp.localPosition.y,_originalZ);
		_buttonDown.localPosition = new Vector3(_buttonDown.localPosition.x,_buttonDown.localPosition.y,_originalZ + GlobalVars.CAMERA_INVISIBLE_Z);
		
	}
	

}
