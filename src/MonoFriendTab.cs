/*
 * Sets up the friend screen. Awake creates the audio manager, and Start sizes the HUD camera and
 * builds a tab manager with the friend list, notification and add-friend tabs. Update drives the
 * audio every frame and the tabs only while buttons are not frozen.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class MonoFriendTab : MonoBaseState
{
	private		TabManagerBase		_tabManager;
	private		UIAudioManager		_UIAudioManager;
					
	private static int 	TAB_WIDTH							= 120;
	private static int 	TAB_HEIGHT							= 100;
	private static int 	TAB_NUM								= 3;

	public override void Awake()
	{
		// Only debug builds initialize every logic module here.
		if( GlobalVars.DEBUG_BUILD )
			GeneralLogicManager.InitAll();
		_UIAudioManager = new UIAudioManager(AudioData.BGM_SHOP);
	}

	public new IEnumerator Start()
	{
		LoadingWheel.Hide();
		_UIAudioManager.StartBGM();
	//Init Camera
		(GameObject.Find("HUDCamera").GetComponent(typeof(Camera)) as Camera).orthographicSize = GlobalVars.GetScreenHeight()/2;
	//Init StorTab
		CommonMenuUIData.SetupStoreButtonText(GameObject.Find("FriendMapButton").transform.Find("BackText"),CommonMenuUIData.BACK_BUTTON_TEXT_ID);
		_tabManager = new TabManagerBase(TAB_NUM);
		SingleTabBase[] singleTab = new SingleTabBase[TAB_NUM];
	
		// Tab IDs 0, 1 and 2 match the array positions, and GetStartTab picks which tab opens
		// first.
		singleTab[0] = new FriendListTab(transform.Find("FriendListTab/FriendListTabUp"),transform.Find("FriendListTab/FriendListTabDown"),TAB_WIDTH,TAB_HEIGHT,0,_tabManager);
		singleTab[1] = new NotificationTab(transform.Find("NotificationTab/NotificationTabUp"),transform.Find("NotificationTab/NotificationTabDown"),TAB_WIDTH,TAB_HEIGHT,1,_tabManager);
		singleTab[2] = new AddFriendTab(transform.Find("AddFriendTab/AddFriendTabUp"),transform.Find("AddFriendTab/AddFriendTabDown"),TAB_WIDTH,TAB_HEIGHT,2,_tabManager);

		_tabManager.SetTabs(singleTab);
		_tabManager.SetActive(FriendGeneralLogic.GetStartTab());
		return null;
	}
	
	public override void Update()
	{
		_UIAudioManager.Core();
		// Audio keeps running while FriendGeneralLogic._freazeButton is set; only tab handling
		// pauses.
		if( FriendGeneralLogic._freazeButton )
			return;

		if(_tabManager != null)
			_tabManager.Core();	
	}

	/// <summary>
	/// Forwards editor gizmo drawing to the tabs, such as AddFriendTab's touch rectangles. It is
	/// skipped until Start has created the manager.
	/// </summary>
	public override void OnDrawGizmos()
	{
		if( _tabManager != null )
			_tabManager.GizmosCore();
	}

	public override UIAudioManager GetUIAudioManager()
	{
		return _UIAudioManager;
	}

}
