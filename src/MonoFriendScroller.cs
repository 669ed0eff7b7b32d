/*
 * Drives the friend list screen: MonoFriendScroller builds a vertical scroller of
 * FriendFrameButton entries from the friend list, keeps one selected ID in static state, and for
 * that ID rebuilds a detail area of buttons plus a PlayerFigure 3D preview. Selecting an ID
 * destroys the previous detail objects by GameObject name. It then either builds metadata from the
 * local player's serialized data and calls CallBack at once, or starts a metadata query coroutine
 * on the FriendScroller object. PlayerFigure draws a player's costume and weapon and switches
 * weapons when its screen rectangle is tapped. TouchFriendButton shows a loading wheel and sends a
 * touch request for one friend. Scroller state is static, so Awake must run before AddFriend,
 * RemoveFriend or SetSelectID.
 */
using System.Collections.Generic;
using UnityEngine;

public class MonoFriendScroller : MonoBehaviour {
	/// <summary>
	/// Each group has one value per screen mode, and the unsuffixed value covers any mode other
	/// than iPad and iPhone 5. TOP_RESTRICT, TOP_BORDER, BOTTOM_BORDER and RIGHT go to the
	/// VerticalScrollerBase constructor in Awake, and LEFT_BORDER becomes this object's world x.
	/// </summary>
	private static int TOP_RESTRICT = 160;
	private static int TOP_RESTRICT_IPAD = 190;
	private static int TOP_RESTRICT_IPHONE_5 = 160;

	public static float MOVE_RATIO = 0.7f;

	private static int TOP_BORDER = 90;
	private static int TOP_BORDER_IPAD = 100;
	private static int TOP_BORDER_IPHONE_5 = 90;
	private static int BOTTOM_BORDER = 80;
	private static int BOTTOM_BORDER_IPAD = 110;
	private static int BOTTOM_BORDER_IPHONE_5 = 80;
	private static int LEFT_BORDER = -340;
	private static int LEFT_BORDER_IPAD = -340;
	private static int LEFT_BORDER_IPHONE_5 = -340;
	private static int RIGHT = -105;
	private static int RIGHT_IPAD = -105;
	private static int RIGHT_IPHONE_5 = -105;

	/// <summary>
	/// These fields are static, so they outlive this component and serve the static API. OnDestroy
	/// nulls the detail references but leaves _scroller, _friendButtonList and _selectID set.
	/// </summary>
	private static VerticalScrollerBase _scroller;
	private static List<FriendFrameButton> _friendButtonList;

	/// <summary>
	/// Holds the local user's ID, as a string, when the player's own profile is shown.
	/// </summary>
	private static string _selectID;
	private static DeleteFriendButton _deleteFriendButton;
	private static TouchFriendButton _touchFriendButton;
	private static ChangeNameButton _changeNicknameButton;
	
	private static PlayerFigure _playerFigure;

	//CallBack
	public void Awake(){
		// Edges are measured from the screen centre. For example, on a 640-high screen in the
		// default mode the height-based arguments are 320-160=160, 320-90=230 and -320+80=-240.
		if(GlobalVars.GetScreenMode()==GlobalVars.IPAD_SCREEN_MODE){
			_scroller=new VerticalScrollerBase(transform,GlobalVars.GetScreenHeight()/2-TOP_RESTRICT_IPAD,-GlobalVars.GetScreenWidth()/2,
				RIGHT_IPAD,GlobalVars.GetScreenHeight()/2-TOP_BORDER_IPAD,-GlobalVars.GetScreenHeight()/2+BOTTOM_BORDER_IPAD,MOVE_RATIO);
			int x = LEFT_BORDER_IPAD;
			Vector3 position=gameObject.transform.position;
			position.x=x;
			gameObject.transform.position=position;
		}
		else if(GlobalVars.GetScreenMode()==GlobalVars.IPHONE_5_SCREEN_MODE){
			_scroller=new VerticalScrollerBase(transform,GlobalVars.GetScreenHeight()/2-TOP_RESTRICT_IPHONE_5,-GlobalVars.GetScreenWidth()/2,
				RIGHT_IPHONE_5,GlobalVars.GetScreenHeight()/2-TOP_BORDER_IPHONE_5,-GlobalVars.GetScreenHeight()/2+BOTTOM_BORDER_IPHONE_5,MOVE_RATIO);
			int x2 = LEFT_BORDER_IPHONE_5;
			Vector3 position=gameObject.transform.position;
			position.x=x2;
			gameObject.transform.position=position;
		}
		else{			
			_scroller=new VerticalScrollerBase(transform,GlobalVars.GetScreenHeight()/2-TOP_RESTRICT,-GlobalVars.GetScreenWidth()/2,
				RIGHT,GlobalVars.GetScreenHeight()/2-TOP_BORDER,-GlobalVars.GetScreenHeight()/2+BOTTOM_BORDER,MOVE_RATIO);
			int x3 = LEFT_BORDER;
			Vector3 position=gameObject.transform.position;
			position.x=x3;
			gameObject.transform.position=position;
		}

		// SetSelectID scans this list, so it must exist first. The list is still empty here, so
		// nothing is unselected and the local player's profile is shown first.
		_friendButtonList=new List<FriendFrameButton>();		
		SetSelectID(PlayerGeneralLogic.GetUserID().ToString());
	}
	
	/// <summary>
	/// Start runs after Awake, so the scroller and list are ready. A null friend list leaves the
	/// scroller empty.
	/// </summary>
	public void Start(){
		List<FriendItem> friendList=FriendGeneralLogic.GetFriendList();
		if(friendList!=null)
			for(int i=0;i<friendList.Count;i++)AddFriend(friendList[i]);
	}

	public void Update(){
		// While the loading wheel is shown, for example after TouchFriendButton sends a request,
		// no scroller, button or figure input is processed.
		if(LoadingWheel.IsShow())return;
		
		// While the freeze flag is set, only the change-name button keeps updating; scrolling,
		// selection and the figure are paused.
		if(FriendGeneralLogic._freazeButton){
			if(_changeNicknameButton!=null)_changeNicknameButton.Core();
		}
		else{
			if(_scroller!=null)_scroller.Core();
			
			if(_friendButtonList!=null)
				for(int i=0;i<_friendButtonList.Count;i++)_friendButtonList[i].Core();
			
			if(_deleteFriendButton!=null)_deleteFriendButton.Core();
			if(_touchFriendButton!=null)_touchFriendButton.Core();
			
			if(_playerFigure!=null)_playerFigure.Core();
			if(_changeNicknameButton!=null)_changeNicknameButton.Core();
		}
	}
	
	public void OnDrawGizmos(){
		if(_scroller!=null) _scroller.GizmosCore();
		if(_changeNicknameButton!=null)_changeNicknameButton.GizmosCore();
		if(_playerFigure!=null)_playerFigure.OnDrawGizmos();
	}

	public void OnDestroy(){
		// These statics are nulled because otherwise they would still point at destroyed objects
		// in the next instance. The friend buttons are destroyed but the list is not cleared;
		// Awake replaces it.
		for(int i=0;i<_friendButtonList.Count;i++)_friendButtonList[i].Destroy();
		if(GameObject.Find("DeleteFriendButton")){
			_deleteFriendButton=null;
			Destroy(GameObject.Find("DeleteFriendButton"));
		}
		if(GameObject.Find("TouchFriendButton")){
			_touchFriendButton=null;
			Destroy(GameObject.Find("TouchFriendButton"));
		}
		if(GameObject.Find("ChangeNameButton")){
			_changeNicknameButton=null;
			Destroy(GameObject.Find("ChangeNameButton"));
		}
		if(GameObject.Find("ChangeNameDialog")){
			// The freeze flag is global, so closing the dialog also clears it; otherwise the next
			// screen would start frozen.
			FriendGeneralLogic._freazeButton=false;
			Destroy(GameObject.Find("ChangeNameDialog"));
		}
		if(GameObject.Find("NotificationStatusText"))Destroy(GameObject.Find("NotificationStatusText"));
		if(_playerFigure!=null){
			_playerFigure.Destroy();
			_playerFigure=null;
		}
	}
	//CallBack

	//Friend button
	public static void AddFriend(FriendItem friend){
		// Each button is registered twice: the scroller lays it out, and the list is driven by
		// Update and searched by frame ID.
		FriendFrameButton friendButton=new FriendFrameButton(friend);
		_scroller.AddFrame(friendButton);
		_friendButtonList.Add(friendButton);
	}

	public static void RemoveFriend(string friendID){
		_scroller.RemoveFramebyID(friendID);
		// Selection moves to a neighbour even if the removed entry was not selected: the next
		// entry, or the previous one when the removed entry is last. For example, removing index 2
		// of 5 selects index 3, and removing index 4 of 5 also selects index 3.
		for(int i=0;i<_friendButtonList.Count;i++)if(_friendButtonList[i].GetScrollerFrameID()==friendID){
			if(i==_friendButtonList.Count-1)SetSelectID(_friendButtonList[i-1].GetScrollerFrameID());
			else SetSelectID(_friendButtonList[i+1].GetScrollerFrameID());
			// SetSelectID has already run while this entry was still in the list, so a selected
			// entry gets SetUnSelect before Destroy.
			_friendButtonList[i].Destroy();
			_friendButtonList.RemoveAt(i);
			break;
		}
	}
	//Friend button

	//Select ID
	public static string GetSelectID() {return _selectID;}

	public static void SetSelectID(string id){
		// Only the previous entry is unselected, found by its frame ID; the scan stops at the
		// first match.
		string lastSelectID=_selectID;
		_selectID=id;
		
		for(int i=0;i<_friendButtonList.Count;i++)if(_friendButtonList[i].GetScrollerFrameID()==lastSelectID){
			_friendButtonList[i].SetUnSelect();
			break;
		}
		
		FriendGeneralLogic.CheckedFriend(id);
		
		// CallBack gives each detail object a fixed name, and here each one is found by that name
		// and destroyed. Its static reference is nulled so Update stops driving it.
		if(GameObject.Find("DeleteFriendButton")){
			_deleteFriendButton=null;
			Destroy(GameObject.Find("DeleteFriendButton"));
		}
		if(GameObject.Find("TouchFriendButton")){
			_touchFriendButton=null;
			Destroy(GameObject.Find("TouchFriendButton"));
		}
		if(GameObject.Find("ChangeNameButton")){
			_changeNicknameButton=null;
			Destroy(GameObject.Find("ChangeNameButton"));
		}
		if(GameObject.Find("ChangeNameDialog")){
			FriendGeneralLogic._freazeButton=false;
			Destroy(GameObject.Find("ChangeNameDialog"));
		}
		if(GameObject.Find("NotificationStatusText"))Destroy(GameObject.Find("NotificationStatusText"));
		// The old figure must be destroyed before a new one is built, because PlayerFigure keeps
		// its icons in a static list that the constructor replaces.
		if(_playerFigure!=null){
			_playerFigure.Destroy();
			_playerFigure=null;
		}
		
		// Static methods cannot call StartCoroutine, so the query runs on the component of the
		// GameObject named FriendScroller, which must exist. Only the local-player branch calls
		// CallBack here.
		if(_selectID==PlayerGeneralLogic.GetUserID().ToString()){
			FriendGeneralLogic.SetPlayerMetaData(new RemotePlayerMetaData(GeneralLogicManager.SerializeAll()));
			CallBack();
		}else (GameObject.Find("FriendScroller").GetComponent(typeof(MonoFriendScroller)) as MonoFriendScroller).StartCoroutine(FriendGeneralLogic.QueryPlayerMetaData(_selectID));	
	}
	//Select ID
	
	public static void CallBack(){	
		// Uses whatever metadata FriendGeneralLogic holds at this moment. If it is null, the
		// buttons are still built but no player figure is made.
		RemotePlayerMetaData metaData=FriendGeneralLogic.GetPlayerMetaData();
		
		GameObject buttonOb=null;
		
		if(_selectID==PlayerGeneralLogic.GetUserID().ToString()){
			// Instantiate appends "(Clone)" to the name, and teardown looks these objects up by
			// exact name, so each instance is renamed.
			buttonOb=(GameObject)Instantiate(Resources.Load("Menus/Friend/ChangeNameButton",typeof(GameObject)));
			buttonOb.name="ChangeNameButton";
			
			// Offsets are relative to the prefab's own position: 10 left on iPad, 50 left and 30
			// down on iPhone, and 50 left and 60 down in any other mode. The same offsets repeat
			// for each button below.
			if(GlobalVars.GetScreenMode()==GlobalVars.IPAD_SCREEN_MODE){
				buttonOb.transform.position-=new Vector3(10,0,0);
			}else if(GlobalVars.GetScreenMode()==GlobalVars.IPHONE_SCREEN_MODE){
				buttonOb.transform.position-=new Vector3(50,0,0);
				buttonOb.transform.position-=new Vector3(0,30,0);
			}else{
				buttonOb.transform.position-=new Vector3(50,0,0);
				buttonOb.transform.position-=new Vector3(0,60,0);				
			}
			
			// The own profile gets only the change-name button, with no delete or touch button.
			_changeNicknameButton=new ChangeNameButton(buttonOb.transform,_selectID);
		}else{		
			buttonOb=(GameObject)Instantiate(Resources.Load("Menus/Friend/DeleteFriendButton",typeof(GameObject)));
			buttonOb.name="DeleteFriendButton";
			if(GlobalVars.GetScreenMode()==GlobalVars.IPAD_SCREEN_MODE){
				buttonOb.transform.position-=new Vector3(10,0,0);
			}else if(GlobalVars.GetScreenMode()==GlobalVars.IPHONE_SCREEN_MODE){
				buttonOb.transform.position-=new Vector3(50,0,0);
				buttonOb.transform.position-=new Vector3(0,30,0);
			}else{
				buttonOb.transform.position-=new Vector3(50,0,0);
				buttonOb.transform.position-=new Vector3(0,60,0);				
			}
			
			// Another player's profile always gets a delete button, followed by either the touch
			// button or the blacklist notice, never both.
			_deleteFriendButton=new DeleteFriendButton(buttonOb.transform,_selectID);
			
			// When the query returned the blacklist code, a text notice replaces the touch button,
			// so _touchFriendButton stays null.
			if(FriendGeneralLogic.GetPlayerMetaRetCode()==FriendGeneralLogic.PLAYER_META_IN_BLACKLIST){	
				GameObject notificationOb=(GameObject)Instantiate(Resources.Load("Menus/Friend/NotificationStatusText"));
				notificationOb.name="NotificationStatusText";
				CommonMenuUIData.SetupStoreFrameTitleFrontText(notificationOb.transform,CommonMenuUIData.IN_BLACK_LIST_TEXT_ID);
				notificationOb.transform.renderer.material.SetColor("_Color",CommonMenuUIData.WHITE_COLOR_1);
				// The notice is scaled by 10 and moved to world x=120, keeping its prefab y and z.
				notificationOb.transform.localScale=Vector3.one*10;
				int x = 120;
				Vector3 position=notificationOb.transform.position;
				position.x=x;
				notificationOb.transform.position=position;

			}else{
				buttonOb=(GameObject)Instantiate(Resources.Load("Menus/Friend/TouchFriendButton",typeof(GameObject)));
				buttonOb.name="TouchFriendButton";
				if(GlobalVars.GetScreenMode()==GlobalVars.IPAD_SCREEN_MODE){
					buttonOb.transform.position-=new Vector3(10,0,0);
				}else if(GlobalVars.GetScreenMode()==GlobalVars.IPHONE_SCREEN_MODE){
					buttonOb.transform.position-=new Vector3(50,0,0);
					buttonOb.transform.position-=new Vector3(0,30,0);
				}else{
					buttonOb.transform.position-=new Vector3(50,0,0);
					buttonOb.transform.position-=new Vector3(0,60,0);				
				}
				
				_touchFriendButton=new TouchFriendButton(buttonOb.transform,_selectID);
				// CallBack leaves the touch button hidden, with zero scale and inactive.
				buttonOb.transform.localScale=Vector3.zero;
				_touchFriendButton.UnSetActive();
			}			
		}
		
		if(metaData!=null)_playerFigure=new PlayerFigure(metaData);
		else _playerFigure=null;
	}
}

/// <summary>
/// A 3D preview of a player built from RemotePlayerMetaData, with costume texture, current weapon,
/// face animation and a row of icons. Tapping its screen rectangle switches to the next equipped
/// weapon. Core must be called each frame, and Destroy before another figure is built.
/// </summary>
public class PlayerFigure{
	public static int ELEMENT_WIDTH=350;
	public static int ELEMENT_HEIGHT=600;
	
	private GameObject _playerView;
	private RemotePlayerMetaData _remotePlayerMetaData;
	
	private float _top;
	private float _bottom;
	private float _left;
	private float _right;
	private bool _isDown;
	public static int TOUCH_EDGE=-100;
	
	private CharacterFaceManager _faceMgr;
	private int _currentWeaponID;
	
	private RoleTexture _roleTexture;
	
	public static int POSSIVE_START=-23;
	public static int POSSIVE_WIDTH=110;
	public static int POSSIVE_HEIGHT=-243;
	
	/// <summary>
	/// The list is shared by all instances and replaced on each construction, so Destroy reaches
	/// only the icons of the most recently built figure.
	/// </summary>
	private static List<GameObject> _possiveIcons;
	
	public PlayerFigure(RemotePlayerMetaData metaData){
		_remotePlayerMetaData=metaData;
		
		_playerView=UnityEngine.Object.Instantiate(Resources.Load(PlayerGeneralLogicData.PLAYER_RESOURCE_PATH,typeof(GameObject))) as GameObject;
		// The model is rotated 180 degrees about y and starts at zero scale; ImplementPlayerFigure
		// gives it the real scale and a vertical shift.
		_playerView.transform.position=new Vector3(115,-187,0);
		
		int i=180;
		Vector3 r=_playerView.transform.localEulerAngles;
		r.y=i;
		_playerView.transform.localEulerAngles=r;
		
		_playerView.transform.localScale=Vector3.zero;

		float width=ELEMENT_WIDTH;
		float height=ELEMENT_HEIGHT;
		// The tap rectangle is stored as screen fractions to match touch positions divided by
		// Screen size. Centred, it spans x from -100 to 250 and y from -200 to 200. On a 960x640
		// screen: left=380/960≈0.396, right=730/960≈0.760, top=520/640=0.8125,
		// bottom=120/640=0.1875.
		_top=(GlobalVars.GetScreenHeight()/2+(0+height/2+TOUCH_EDGE))/GlobalVars.GetScreenHeight();
		_bottom=(GlobalVars.GetScreenHeight()/2+(0-height/2-TOUCH_EDGE))/GlobalVars.GetScreenHeight();
		_left=(GlobalVars.GetScreenWidth()/2+(0f+TOUCH_EDGE))/GlobalVars.GetScreenWidth();
		_right=(GlobalVars.GetScreenWidth()/2+(width+TOUCH_EDGE))/GlobalVars.GetScreenWidth();
		
		// Picks the first slot from 0 upward, wrapping at GetWeaponCatchNum, whose equipped weapon
		// ID is positive. For example, equipped {0,5,3} starts at slot 1.
		_currentWeaponID=0;
		while(_remotePlayerMetaData.GetWeaponEquipedList()[_currentWeaponID]<=0)
			_currentWeaponID=(_currentWeaponID+1)%WeaponGeneralLogicData.GetWeaponCatchNum();

    	ImplementPlayerFigure();	
    	
    	_possiveIcons=new List<GameObject>();
    	int[] possiveList=_remotePlayerMetaData.GetPossiveStateList();
    	int possiveCount=0;
    	// One icon is added for each state above 3. Icons are laid out by how many were added, not
    	// by i: x = -23 + 110*count, so the third icon sits at x=197. y is -313 on iPad and -270
    	// otherwise, at z=-0.1.
    	for( i=0;i<possiveList.Length;i++) if(possiveList[i]>3){
    		_possiveIcons.Add(UnityEngine.Object.Instantiate(Resources.Load(PossiveGeneralLogicData.POSSIVE_ICON_RESOURCES_PATH[i])) as GameObject);
    		if(GlobalVars.GetScreenMode()==GlobalVars.IPAD_SCREEN_MODE)_possiveIcons[possiveCount].transform.position=
    			new Vector3(POSSIVE_START+POSSIVE_WIDTH*possiveCount,POSSIVE_HEIGHT-70,-0.1f);
    		else if(GlobalVars.GetScreenMode()==GlobalVars.IPHONE_SCREEN_MODE)_possiveIcons[possiveCount].transform.position=
    			new Vector3(POSSIVE_START+POSSIVE_WIDTH*possiveCount,POSSIVE_HEIGHT-27,-0.1f);
    		else _possiveIcons[possiveCount].transform.position=new Vector3(POSSIVE_START+POSSIVE_WIDTH*possiveCount,POSSIVE_HEIGHT-27,-0.1f);
    		_possiveIcons[possiveCount].transform.localScale=new Vector3(0.7f,0.7f,0.7f);
    		possiveCount++;
    	}
    }
	
	/// <summary>
	/// Taps are checked before the face animation updates.
	/// </summary>
	public virtual void Core(){
		CheckHit();
		_faceMgr.Core();
	}
	
	public virtual void Destroy(){ 
		UnityEngine.Object.Destroy(_playerView);
		for(int i=0;i<_possiveIcons.Count;i++)UnityEngine.Object.Destroy(_possiveIcons[i]);
	}
	
	private void ImplementPlayerFigure(){		
		//Make mesh unique for future UV manipulation
		Mesh originalMesh=((_playerView.transform.Find("Player_Skin").renderer as SkinnedMeshRenderer).sharedMesh);
		// Editing the prefab's sharedMesh would change the mesh asset used by every instance. The
		// clone is assigned back so the UV and face edits below affect only this figure.
		Mesh uniqueMesh=(Mesh)(UnityEngine.Object.Instantiate(originalMesh));
		
		(_playerView.transform.Find("Player_Skin").renderer as SkinnedMeshRenderer).sharedMesh=uniqueMesh;
		
		//Equip Costume
		_roleTexture=RoleUVGeneralLogic.GenerateTextureForPlayer(_remotePlayerMetaData.GetWeaponEquipedList()[0],
			_remotePlayerMetaData.GetWeaponEquipedList()[1],
			_remotePlayerMetaData.GetWeaponEquipedList()[2],
			_remotePlayerMetaData.GetCostumeEqupied()[CostumeGeneralLogicData.CLOTH_TYPE],
			(_remotePlayerMetaData.GetCostumeEqupied()[CostumeGeneralLogicData.HAIR_TYPE]!=0)?_remotePlayerMetaData.GetCostumeEqupied()[CostumeGeneralLogicData.HAIR_TYPE]:RoleUVGeneralLogic.NULL_ID,
			_remotePlayerMetaData.GetCostumeEqupied()[CostumeGeneralLogicData.SHOE_TYPE],
			(_remotePlayerMetaData.GetCostumeEqupied()[CostumeGeneralLogicData.STOCK_TYPE]!=0)?_remotePlayerMetaData.GetCostumeEqupied()[CostumeGeneralLogicData.STOCK_TYPE]:RoleUVGeneralLogic.NULL_ID,
			true,false);
		// Hair and stock IDs of 0 were passed as NULL_ID. Apply(false,true) uploads the texture
		// without mipmaps and discards the CPU copy, so scripts cannot read or write its pixels
		// afterwards.
		_roleTexture.GetTexture().Apply(false,true);

    	RoleUVGeneralLogic.UpdatePlayerFigure(_roleTexture,_playerView);

		//Update Weapon
		WeaponGeneralLogic.UpdateWeaponUV(_remotePlayerMetaData.GetWeaponEquipedList()[_currentWeaponID],_playerView,_roleTexture);
		// The animation is indexed by the weapon ID in the current slot, not by the slot index.
		_playerView.animation.Play(WeaponGeneralLogicData.STANDBY_ANI[_remotePlayerMetaData.GetWeaponEquipedList()[_currentWeaponID]]);

		// The face manager edits the cloned mesh, so its changes stay on this figure.
		BaseCharacterFace[] faceArray=new BaseCharacterFace[]{new PlayerNormalFace()};
    	_faceMgr=new CharacterFaceManager(faceArray,CharacterFaceData.PLAYER_NORMAL_FACE_ID,((_playerView.transform.Find("Player_Skin").renderer as SkinnedMeshRenderer).sharedMesh));
		_faceMgr.PlayFace(CharacterFaceData.PLAYER_NORMAL_FACE_ID);
		
		// This makes the figure visible after its zero-scale start: 2.4x and 70 down on iPad, 2x
		// and 36 down in both other branches.
		if(GlobalVars.GetScreenMode()==GlobalVars.IPAD_SCREEN_MODE){
			_playerView.transform.localScale=Vector3.one*2.4f;
			_playerView.transform.position-=new Vector3(0,70,0);
		}else if(GlobalVars.GetScreenMode()==GlobalVars.IPHONE_5_SCREEN_MODE){
			_playerView.transform.localScale=Vector3.one*2;
			_playerView.transform.position-=new Vector3(0,36,0);
		}else{
			_playerView.transform.localScale=Vector3.one*2;
			_playerView.transform.position-=new Vector3(0,36,0);
		}
	}
	
	public virtual void OnActiveHandler(){
		// The slot always advances at least once, then skips non-positive IDs. For example,
		// equipped {4,0,7} goes from slot 0 to slot 2, then wraps back to slot 0. With one
		// equipped weapon it returns to the same slot.
		_currentWeaponID=(_currentWeaponID+1)%WeaponGeneralLogicData.GetWeaponCatchNum();
		while(_remotePlayerMetaData.GetWeaponEquipedList()[_currentWeaponID]<=0)_currentWeaponID=(_currentWeaponID+1)%WeaponGeneralLogicData.GetWeaponCatchNum();

		//Update Weapon
		WeaponGeneralLogic.UpdateWeaponUV(_remotePlayerMetaData.GetWeaponEquipedList()[_currentWeaponID],_playerView,_roleTexture);
		// The ready animation plays first and the standby animation is queued after it.
		_playerView.animation.Play(WeaponGeneralLogicData.STANDBY_READY_ANI[_remotePlayerMetaData.GetWeaponEquipedList()[_currentWeaponID]]);
		_playerView.animation.PlayQueued(WeaponGeneralLogicData.STANDBY_ANI[_remotePlayerMetaData.GetWeaponEquipedList()[_currentWeaponID]]);
		
		//Play swap sound
		(GameObject.Find("FriendTab").GetComponent(typeof(MonoFriendTab)) as MonoFriendTab).GetUIAudioManager().PlaySoundByID(AudioData.UI_WEAPON_SWITCH_SOUND_ID);
	}
	
	public virtual void OnDrawGizmos(){
		if(GlobalVars.DEBUG_BUILD){
			Gizmos.color=Color.red;
			// Debug builds only: converts the fractions back to centre-origin coordinates
			// (0.396*960-480≈-100) and outlines the tap rectangle.
			Gizmos.DrawLine(new Vector3(_left*GlobalVars.GetScreenWidth()-GlobalVars.GetScreenWidth()/2,
				_top*GlobalVars.GetScreenHeight()-GlobalVars.GetScreenHeight()/2,0),
				new Vector3(_right*GlobalVars.GetScreenWidth()-GlobalVars.GetScreenWidth()/2,
				_top*GlobalVars.GetScreenHeight()-GlobalVars.GetScreenHeight()/2,0));
			Gizmos.DrawLine(new Vector3(_left*GlobalVars.GetScreenWidth()-GlobalVars.GetScreenWidth()/2,
				_bottom*GlobalVars.GetScreenHeight()-GlobalVars.GetScreenHeight()/2,0),
				new Vector3(_right*GlobalVars.GetScreenWidth()-GlobalVars.GetScreenWidth()/2,
				_bottom*GlobalVars.GetScreenHeight()-GlobalVars.GetScreenHeight()/2,0));
			Gizmos.DrawLine(new Vector3(_left*GlobalVars.GetScreenWidth()-GlobalVars.GetScreenWidth()/2,
				_top*GlobalVars.GetScreenHeight()-GlobalVars.GetScreenHeight()/2,0),
				new Vector3(_left*GlobalVars.GetScreenWidth()-GlobalVars.GetScreenWidth()/2,
				_bottom*GlobalVars.GetScreenHeight()-GlobalVars.GetScreenHeight()/2,0));
			Gizmos.DrawLine(new Vector3(_right*GlobalVars.GetScreenWidth()-GlobalVars.GetScreenWidth()/2,
				_top*GlobalVars.GetScreenHeight()-GlobalVars.GetScreenHeight()/2,0),
				new Vector3(_right*GlobalVars.GetScreenWidth()-GlobalVars.GetScreenWidth()/2,
				_bottom*GlobalVars.GetScreenHeight()-GlobalVars.GetScreenHeight()/2,0));
		}
	}
	
	private void CheckHit(){
		if(Input.touchCount==0)return;
		
		// Only the most recent touch is tested, normalised by Screen size to compare with the
		// stored fractions.
		Touch touch=Input.GetTouch(Input.touchCount-1);
		float checkX=touch.position.x/Screen.width;
		float checkY=touch.position.y/Screen.height;
		
		// _isDown makes each press fire OnActiveHandler once. It is set on Began inside the
		// rectangle, and cleared on Ended or Canceled inside it or on any touch outside. A finger
		// that slides out and back needs a new Began.
		if(checkX<=_right && checkX>=_left && checkY<=_top && checkY>=_bottom){
			if(touch.phase==TouchPhase.Began){
				if(!_isDown){
					_isDown=true;
					OnActiveHandler();
				}
			}else if(touch.phase==TouchPhase.Ended || touch.phase==TouchPhase.Canceled){
				if(_isDown)_isDown=false;
			}
		}else{
			_isDown=false;
		}
	}
}


//Touch Friend Button
public class TouchFriendButton : SimpleRectButtonBase{
	private static int _WIDTH  =180;
	private static int _HEIGHT =80;
	
	private string _friendID;

	/// <summary>
	/// The prefab must have TouchFriendButtonUp, TouchFriendButtonDown and TouchFriendButtonText
	/// children; the label is set from TOUCH_FRIEND_TEXT_ID and tinted grey.
	/// </summary>
	public TouchFriendButton(Transform buttonView,string friendID)
		: base(buttonView.Find("TouchFriendButtonUp"),buttonView.Find("TouchFriendButtonDown"),_WIDTH,_HEIGHT){
		CommonMenuUIData.SetupStoreButtonText(buttonView.Find("TouchFriendButtonText"),CommonMenuUIData.TOUCH_FRIEND_TEXT_ID);
		buttonView.Find("TouchFriendButtonText").renderer.material.SetColor("_Color",CommonMenuUIData.GREY_COLOR_1);
		
		_friendID=friendID;
	}
	
	public override void Core(){base.Core();}	
	public override void OnActiveHandler(){
		// Presses are ignored while a level loads. The loading wheel is shown before the request,
		// which also makes MonoFriendScroller.Update skip all input until the wheel hides.
		if(Application.isLoadingLevel)return;
		LoadingWheel.Show();
		FriendGeneralLogic.TouchFriend(_friendID);
	}
	
	/// <summary>
	/// The press sound requires a FriendTab object carrying MonoFriendTab in the scene.
	/// </summary>
	public override void OnDownHandler(){(GameObject.Find("FriendTab").GetComponent(typeof(MonoFriendTab)) as MonoFriendTab).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);}	
	public virtual string GetFriendID() {return _friendID;}
}
