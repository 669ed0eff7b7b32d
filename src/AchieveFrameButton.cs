using UnityEngine;

/// <summary>
/// A row in the achievement list: it handles presses and gives the scroller its ID, view transform
/// and row spacing.
/// </summary>
[System.Serializable]
public class AchieveFrameButton : SimpleRectButtonBase , IVerticalScrollerFrame{
	//装饰条状态数据
	[System.NonSerialized]
	static int _WIDTH = 861;
	[System.NonSerialized]
	static int _HEIGHT = 112;
	
	[System.NonSerialized]
	static int _HEIGHT_INTERVAL = 150;
	
	public override void OnActiveHandler(){

	}

	/// <summary>
	/// Finds the manager by object name on every press, so the scene must hold an object named
	/// "AchieveUIManager" with a MonoAchieveUIManager.
	/// </summary>
	public override void OnDownHandler(){
		((MonoAchieveUIManager)GameObject.Find("AchieveUIManager").GetComponent(typeof(MonoAchieveUIManager))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
	}
	
	public override void Core(){
		base.Core();
	}

	private int _achieveID;

	private Transform _achieveIconTransform;

	private GameObject _frameView;

	/// <summary>
	/// Both the frame view and the icon object must be destroyed.
	/// </summary>
	public virtual void Destroy(){
		Object.Destroy(_frameView);
		Object.Destroy(_achieveIconTransform.gameObject);
	}

	public virtual int GetAchieveID(){
		return _achieveID;
	}

	public virtual Transform GetTransform()
	{
		return _frameView.transform;
	}

	/// <summary>
	/// Rows are 150 units apart, against a frame height of 112.
	/// </summary>
	public virtual int GetHeightInterval()
	{
		return _HEIGHT_INTERVAL;
	}

	protected override void SetGraphicDown(){
	}
	protected override void SetGraphicUp(){
	}

	/// <summary>
	/// The achievement ID as text is this frame's ID in the scroller.
	/// </summary>
	public virtual string GetScrollerFrameID()
	{
		return _achieveID + string.Empty;
	}
}
