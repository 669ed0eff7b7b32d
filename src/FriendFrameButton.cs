/*
 * One row of the scrolling friend list. The public constructor instantiates the frame prefab and
 * hands it to the private one, which uses the prefab's BG child as both button graphics; the empty
 * SetGraphicUp and SetGraphicDown overrides leave that graphic unchanged on press. Core adds or
 * removes the new-friend mark, colours text white when MonoFriendScroller's selected ID is this
 * friend and black otherwise, and shows either the self label or the level. Activation makes this
 * row the selected one.
 */
using System;
using UnityEngine;

[Serializable]
public class FriendFrameButton : SimpleRectButtonBase, IVerticalScrollerFrame
{
	[NonSerialized]
	private static int _WIDTH = 367;
	[NonSerialized]
	private static int _HEIGHT = 100;
	
	/// <summary>
	/// Row spacing returned by GetHeightInterval, 20 more than the frame height.
	/// </summary>
	[NonSerialized]
	private static int _HEIGHT_INTERVAL = 120;
	
	private FriendItem _friend;
	
	private GameObject _frameView;
	
	private GameObject _newFrameMark;
		
	[NonSerialized]
	private static string _FRAME_RESOURCES_PATH = "Menus/Friend/FriendFrame";
	
	/// <summary>
	/// One row of the friend list; its texts are filled in by Core on every frame.
	/// </summary>
	public FriendFrameButton(FriendItem friend) : this(friend, UnityEngine.Object.Instantiate(Resources.Load(_FRAME_RESOURCES_PATH)) as GameObject)
	{
	}
	
	/// <summary>
	/// A separate constructor lets the instantiated prefab reach the base call, which needs its
	/// children; a friend with ID "57" gets the object name FriendFrame57.
	/// </summary>
	private FriendFrameButton(FriendItem friend, GameObject frameView) : base(frameView.transform.Find("BG"), frameView.transform.Find("BG"), _WIDTH, _HEIGHT)
	{
		_friend = friend;
		_frameView = frameView;
		_frameView.name = "FriendFrame" + friend.GetPlayerID();
		_newFrameMark = null;
	}
	
	public override void OnActiveHandler ()
	{
		MonoFriendScroller.SetSelectID(_friend.GetPlayerID());
	}
	
	public override void OnDownHandler ()
	{		
    	((MonoFriendTab)GameObject.Find ("FriendTab").GetComponent (typeof(MonoFriendTab))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
	}
	
		
	public override void Core ()
	{
		base.Core();
		
		if (_friend.GetNew())
		{
			// The mark is made once per row and parented to the frame, so it moves and is
			// destroyed with it.
			if (_newFrameMark == null)
			{
				_newFrameMark = UnityEngine.Object.Instantiate(Resources.Load(CommonMenuUIData.FRAME_MARK_RESOURCES_PATH)) as GameObject;
				_newFrameMark.name = "NewFrameMark";
				
				_newFrameMark.transform.position = _frameView.transform.position
				+ CommonMenuUIData.FRAME_MARK_RECT_VECTOR + new Vector3(70, -25, -0.01f);
				
				_newFrameMark.transform.localScale = new Vector3(0.80f, 0.80f, 0.80f);
				
				_newFrameMark.transform.parent = _frameView.transform;
				
				CommonMenuUIData.SetupSpeedTextDirectly(_newFrameMark.transform.Find("MarkText"), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.FRAME_NEW_TEXT_ID));
			}
		}
		else
		{
			// Unity treats a destroyed mark as null, so if the friend is flagged new again the
			// mark is rebuilt.
			if (_newFrameMark) UnityEngine.Object.Destroy(_newFrameMark);
		}
		
		
		
		Color textColor = new Color();
		
		if (MonoFriendScroller.GetSelectID() == _friend.GetPlayerID())
		{
			textColor = CommonMenuUIData.WHITE_COLOR_1;
		}
		
		else
		{
			textColor = CommonMenuUIData.BLACK_COLOR_1;
		}
		
		CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly(_frameView.transform.Find("IDText"), "ID." + _friend.GetPlayerID());
		_frameView.transform.Find("IDText").renderer.material.SetColor("_Color", textColor);
		
		
		// The row for the player's own ID shows the self label and hides the level by zero scale;
		// other rows hide the self label instead.
		if (_friend.GetPlayerID() == FriendGeneralLogic.GetPlayerID())
		{
			CommonMenuUIData.SetupStoreFrameTitleFrontText(_frameView.transform.Find("MeText"), CommonMenuUIData.MYSELF_TEXT_ID);
			_frameView.transform.Find("MeText").renderer.material.SetColor("_Color", textColor);
			
			_frameView.transform.Find("LevelText").localScale = Vector3.zero;
		}
		
		else
		{
			_frameView.transform.Find("MeText").localScale = Vector3.zero;
			
			CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly(_frameView.transform.Find("LevelText"), "LV." + _friend.GetPlayerLv());
			_frameView.transform.Find("LevelText").renderer.material.SetColor("_Color", textColor);
		}
		
		
		CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly(_frameView.transform.Find("NameText"), _friend.GetPlayerName());
		_frameView.transform.Find("NameText").renderer.material.SetColor("_Color", textColor);
		
		
	}
	
	public virtual void Destroy()
	{
		UnityEngine.Object.Destroy(_frameView);
	}
	
	public virtual Transform GetTransform () 
	{
		return _frameView.transform;
	}
	
	public virtual int GetHeightInterval ()
	{
		return _HEIGHT_INTERVAL;
	}
	
	protected override void SetGraphicDown ()
	{
	}

	protected override void SetGraphicUp ()
	{
	}
	
	public virtual string GetScrollerFrameID ()
	{
		// Concatenation turns a null ID into an empty string.
		return string.Empty + _friend.GetPlayerID();
	}
	
	/// <summary>
	/// Repaints the row's texts black at once, without waiting for Core.
	/// </summary>
	public virtual void SetUnSelect ()
	{
		Color textColor = CommonMenuUIData.BLACK_COLOR_1;
		
		_frameView.transform.Find("IDText").renderer.material.SetColor("_Color", textColor);
		
		if (_friend.GetPlayerID() == FriendGeneralLogic.GetPlayerID())
		{	
			_frameView.transform.Find("MeText").renderer.material.SetColor("_Color", textColor);
		}
		
		else
		{
			_frameView.transform.Find("LevelText").renderer.material.SetColor("_Color", textColor);
		}
		
		
		_frameView.transform.Find("NameText").renderer.material.SetColor("_Color", textColor);
	}
}
