/*
 * Builds one scrollable achievement row from a prefab. The public constructor instantiates the
 * frame prefab, and the private one fills the title, description, points and progress texts from
 * the achievement tables indexed by the id, then attaches a scaled icon. The row is a button that
 * uses the prefab's "BG" child as both its up and its down view. As a scroller frame it reports
 * its transform, row spacing and id string. Pressing plays the click sound through the scene's
 * achievement UI manager; activation does nothing, and the graphic never changes.
 */
using UnityEngine;

[System.Serializable]
public class AchieveFrameButton : SimpleRectButtonBase , IVerticalScrollerFrame{
	//装饰条状态数据
	[System.NonSerialized]
	static int _WIDTH = 861;
	[System.NonSerialized]
	static int _HEIGHT = 112;
	
	[System.NonSerialized]
	static int _HEIGHT_INTERVAL = 150;
	
	[System.NonSerialized]
	static string _FRAME_RESOURCES_PATH = "Menus/Achieve/AchieveFrame";
	
	/// <summary>
	/// One row for an achievement: its icon at the left, its name, description, points and
	/// progress (completed / needed, or the accomplished text once done).
	/// </summary>
	public AchieveFrameButton(int achieveID) : this(achieveID, Object.Instantiate(Resources.Load(_FRAME_RESOURCES_PATH)) as GameObject){
	}
	
	/// <summary>
	/// The same "BG" transform serves as both up and down view, and SetGraphicDown/SetGraphicUp are
	/// empty, so a press changes no graphic.
	/// </summary>
	private AchieveFrameButton(int achieveID, GameObject frameView) : base(frameView.transform.Find("BG"), frameView.transform.Find("BG"), _WIDTH, _HEIGHT){
		_achieveID = achieveID;
		_frameView = frameView;
		_frameView.name = "AchieveFrame" + achieveID;
		
		CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly(_frameView.transform.Find("TitleText"), AchivementGeneralLogicData.NAME_LIST[_achieveID]);
		CommonMenuUIData.SetupSkillDescriptionTextDirectly(_frameView.transform.Find("DescriptionText"), AchivementGeneralLogicData.DESC_LIST[_achieveID]);
		
		string points = LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.ACHIEVEMENT_POINT_TEXT_ID);
		// The localized points text may carry a "#1" slot for the number; with 20 points, "#1 pts"
		// becomes "20 pts", and a template without the slot, such as " pts", gets the number put
		// in front.
		if(points.Contains("#1"))
			points = points.Replace("#1", string.Empty + AchivementGeneralLogicData.POINT_LIST[_achieveID]);
		else
			points = AchivementGeneralLogicData.POINT_LIST[_achieveID] + points;
		CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly(_frameView.transform.Find("PointText"), points);
		
		// A finished achievement shows the localized accomplished text; otherwise progress shows
		// as completed over needed, such as "3/10".
		if(AchivementGeneralLogic.IsAchivementFinished(_achieveID))
			CommonMenuUIData.SetupStoreFrameTitleFrontText(_frameView.transform.Find("ProgressText"), CommonMenuUIData.ACHIEVEMENT_ACOMPLISHED_TEXT_ID);
		else
			CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly(_frameView.transform.Find("ProgressText"), AchivementGeneralLogic.GetAchivementCompleted(_achieveID) + "/" + AchivementGeneralLogicData.FLAG_LIST[_achieveID]);
		
		// The icon is a square of the row's height at its left end, just in front of it, and moves
		// with the row.
		_achieveIconTransform = (Object.Instantiate(Resources.Load(AchivementGeneralLogicData.ACHIEVE_ICON_RESOURCES_PATH[_achieveID])) as GameObject).transform;
		_achieveIconTransform.localScale = Vector3.one * 0.76f;
		// Integer division: 861 / 2 = 430 and 112 / 2 = 56, so the icon sits 374 units left of the
		// frame centre, at the same height, one unit nearer in z.
		_achieveIconTransform.position = new Vector3(_frameView.transform.position.x - _WIDTH / 2 + _HEIGHT / 2, _frameView.transform.position.y, _frameView.transform.position.z - 1);
		_achieveIconTransform.parent = _frameView.transform;
	}
	
	public override void OnActiveHandler(){

	}

	/// <summary>
	/// Finds the manager by the object name "AchieveUIManager" on every press, so that object must
	/// exist and its Awake must have created the audio manager.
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
	/// Both objects were created by the constructor, so the row removes them itself.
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

	public virtual int GetHeightInterval()
	{
		return _HEIGHT_INTERVAL;
	}

	protected override void SetGraphicDown(){
	}
	protected override void SetGraphicUp(){
	}

	/// <summary>
	/// The id as a decimal string, for example 7 gives "7".
	/// </summary>
	public virtual string GetScrollerFrameID()
	{
		return _achieveID + string.Empty;
	}
}
