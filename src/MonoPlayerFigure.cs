/*
 * Shows the player's 3D figure on the store screen, keeps its costume texture and held weapon
 * matched to equipment data, and cycles the weapon tab when the figure is tapped. Start spawns the
 * figure at scale zero and computes a screen-fraction hit rectangle. It then either reuses a
 * cached player texture or flags one for generation. Update compares the equipped weapon and
 * costume arrays with the copies it holds. A change shows the loading wheel and sets _needUpdate;
 * a later Update then rebuilds the texture, reapplies the weapon UV and animations, shows the
 * figure at scale 2 and hides the wheel.
 */
using UnityEngine;

public class MonoPlayerFigure : MonoBehaviour
{

	private GameObject			_figure;
	private int					_curWeaponID;
	
	private int[]				_curCostumeState;
	private int[]				_curWeaponList;
	
	
	//玩家纹理
	protected CharacterFaceManager	_faceMgr;
	protected RoleTexture			_roleTextue;
	protected bool					_needUpdate;
	
	/// <summary>
	/// Hit rectangle as fractions of the screen from the bottom-left, set once in Start. For
	/// example, on a 960 by 640 screen with x=-320, y=0 and a 300 by 420 size, left =
	/// (480-320-150)/960 ≈ 0.010, right = 310/960 ≈ 0.323, top = (320+210)/640 ≈ 0.828 and bottom ≈
	/// 0.172.
	/// </summary>
	private float				_top, _bottom, _left, _right, _width, _height;
	/// <summary>
	/// Set by a Began touch inside the rectangle so one touch fires OnActiveHandler once; cleared
	/// on end, on cancel or by a touch outside the rectangle.
	/// </summary>
	private bool 				_isDown;
	
	public virtual void Start()
	{
		//初始化状态
		_curWeaponID	= 0;
		// Temporary; Start replaces it with the array from GetCostumeEqupied further down.
		_curCostumeState= new int[5];
		_curWeaponList	= GetWeaponEquipedList();
		
		//初始场景坐标
		float			x, y;
		if( GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE )
		{
			x		= -320;
			y		=  0;
			
			_width	= 360f;
			_height	= 504f;
		}
		else if( GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE )
		{
			// iPhone 5 mode shifts the figure 88 units further left.
			x		= -320 - 88;
			y		=  0;
			
			_width	= 300;
			_height	= 420;
		}
		else
		{
			x		= -320;
			y		=  0;
			
			_width	= 300;
			_height	= 420;
		}
		
		_top	= ( GlobalVars.GetScreenHeight()/2 + (y + _height/2) ) / GlobalVars.GetScreenHeight();
		_bottom	= ( GlobalVars.GetScreenHeight()/2 + (y - _height/2) ) / GlobalVars.GetScreenHeight();
		_left	= ( GlobalVars.GetScreenWidth()/2 + (x - _width/2) ) / GlobalVars.GetScreenWidth();
		_right	= ( GlobalVars.GetScreenWidth()/2 + (x + _width/2) ) / GlobalVars.GetScreenWidth();
		
		//加载本体
		_figure				= (GameObject)Object.Instantiate( (GameObject)Resources.Load( PlayerGeneralLogicData.PLAYER_RESOURCE_PATH, typeof(GameObject) ) ) as GameObject;
		_figure.transform.parent	= transform;
		_figure.transform.localPosition	= new Vector3( 0, 0, 0 );
		Vector3	figureAngles		= _figure.transform.localEulerAngles;
		figureAngles.y				= 180;
		_figure.transform.localEulerAngles	= figureAngles;
		// Scale zero keeps the figure invisible until a texture is applied, after which it is set
		// to 2.
		_figure.transform.localScale	= Vector3.one*0f;
		
		( _figure.GetComponentInChildren( typeof(Renderer) ) as Renderer ).material.shader	= Shader.Find("Unlit/Transparent");
		// Only descendants are relabeled; the transform passed in keeps its own layer.
		ChangeLayersRecursively( _figure.transform, "HUDLayer" );
		
		//角色表情，不会变化
		BaseCharacterFace[]	faces	= new BaseCharacterFace[1];
		faces[0]			= new PlayerNormalFace();
		
		_faceMgr			= new CharacterFaceManager( 
			faces,
			CharacterFaceData.PLAYER_NORMAL_FACE_ID,
			( _figure.transform.Find("Player_Skin").GetComponent<Renderer>() as SkinnedMeshRenderer ).sharedMesh
		);
		
		//默认显示表情
		_faceMgr.PlayFace( CharacterFaceData.PLAYER_NORMAL_FACE_ID );
		
		//初始化表现为未进行状态刷新
		_curCostumeState	= CostumeGeneralLogic.GetCostumeEqupied();
		// Snapshots that Update compares against; taken here, so no change is flagged on the first
		// Update.
		_curWeaponList		= GetWeaponEquipedList();
		
		//装备本地的纹理
		if( RoleUVGeneralLogic.CACHE_LOCAL_PLAYER_TEXTURE == null )
		{
			//之前没有缓存过，准备建立本地的
			_needUpdate		= true;
		}
		else
		{
			//使用之前缓存过的本地形象模型
			_roleTextue		= RoleUVGeneralLogic.CACHE_LOCAL_PLAYER_TEXTURE;
			// A cached texture lets the figure appear at full scale at once, with no rebuild.
			RoleUVGeneralLogic.UpdatePlayerFigure( _roleTextue, _figure );
			_figure.transform.localScale	= Vector3.one * 2;
			
			_needUpdate		= false;
		}
		
		//初始化焦点位置
		int		curWeaponTabID		= ( GameObject.Find( "WeaponSlotTabs" ).GetComponent( typeof(MonoWeaponSlotTabs) ) as MonoWeaponSlotTabs ).GetActiveTabID();
		// Walks forward from the active tab, wrapping, to the first slot whose value is above
		// zero. This needs at least one such slot, otherwise the loop does not end.
		for( ; GetWeaponEquipedList()[curWeaponTabID] <= 0; curWeaponTabID = ( curWeaponTabID + 1 ) % WeaponGeneralLogicData.GetWeaponCatchNum() )
		{
		}
		( GameObject.Find( "WeaponSlotTabs" ).GetComponent( typeof(MonoWeaponSlotTabs) ) as MonoWeaponSlotTabs ).SetActiveTabID( curWeaponTabID );
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		//LoadingWheel中，不允许操作角色
		if( GameObject.Find( "LoadingWheel" ) )
		{
			// While a loading wheel object exists, input, change detection and the texture rebuild
			// are all skipped.
			return;
		}
		
		//获取当前武器ID
		int			weaponTabID		= -1;
		// -1 means no tagged weapon tab object was found, so weapon selection below is skipped.
		if( GameObject.FindWithTag( "WeaponSlotTabs" ) )
		{
			weaponTabID		= ( GameObject.FindWithTag( "WeaponSlotTabs" ).GetComponent( typeof(MonoWeaponSlotTabs) ) as MonoWeaponSlotTabs ).GetActiveTabID();
		}
		
		//处于剧情教学期间，强制只能显示小刀
		int		storeTutorialStatus	= MonoStoreTab.TUTORIAL_STATUS;
		// Before tutorial step 5, unless the tutorial is passed, tab 0 is forced.
		if( storeTutorialStatus < MonoStoreTab.TUTORIAL_STEP_5 && storeTutorialStatus != MonoStoreTab.TUTORIAL_PASS )
		{
			weaponTabID		= 0;
		}
		
		//服装、武器变化状态
		int			curWeaponID			= 0;
		int[]		curWeaponList		= GetWeaponEquipedList();
		int[]		curCostumeList		= CostumeGeneralLogic.GetCostumeEqupied();
		int[]		weaponStateList		= WeaponGeneralLogic.GetWeaponStateList();
		
		int			i;
		
		//确定武器组是否变化
		bool		needUpdateTexture	= false;
		for( i = 0; i < WeaponGeneralLogicData.GetWeaponCatchNum(); i ++ )
		{
			if( _curWeaponList[i] != curWeaponList[i] )
			{
				// The whole new array is taken, so the loop can stop at the first difference.
				_curWeaponList		= curWeaponList;
				needUpdateTexture	= true;
				
				break;
			}
		}
		
		//确定服装组是否变化
		for( i = 1; i <= CostumeGeneralLogicData.COSTUME_TYPE_NUM; i ++ )
		{
			// Compares indices 1 to COSTUME_TYPE_NUM; element 0 is not checked.
			if( _curCostumeState[i] != curCostumeList[i] )
			{
				_curCostumeState	= curCostumeList;
				needUpdateTexture	= true;
				
				break;
			}
		}
		
		//是否选中武器
		if( weaponTabID != -1 )
		{
			//小刀只可能激活第一个
			if( weaponTabID == 0 )
			{
				// Tab 0 looks for EQUIPED_AT_1, tab 1 for EQUIPED_AT_2 and any other tab for
				// EQUIPED_AT_3. The lowest matching weapon ID wins, and curWeaponID stays 0 when
				// none matches.
				for( i = 1; i <= WeaponGeneralLogicData.WEAPON_NUM; i ++ )
				{
					if( weaponStateList[i] == WeaponGeneralLogicData.EQUIPED_AT_1 )
					{
						curWeaponID	= i;
						break;
					}
				}
	
			}
			else if( weaponTabID == 1 )
			{
				for( i = 1; i <= WeaponGeneralLogicData.WEAPON_NUM; i ++ )
				{
					if( weaponStateList[i] == WeaponGeneralLogicData.EQUIPED_AT_2 )
					{
						curWeaponID	= i;
						break;
					}
				}
			}
			else
			{
				for( i = 1; i <= WeaponGeneralLogicData.WEAPON_NUM; i ++ )
				{
					if( weaponStateList[i] == WeaponGeneralLogicData.EQUIPED_AT_3 )
					{
						curWeaponID	= i;
						break;
					}
				}
			}
			
			//武器出现变化
			if( _curWeaponID != curWeaponID && curWeaponID > 0 )
			{
				if( curWeaponID > 0 )
				{
					_curWeaponID	= curWeaponID;
				}
				
				// Applied now only when no rebuild is flagged this frame and a texture exists;
				// otherwise the rebuild path later uses the new _curWeaponID.
				if( _curWeaponID != 0 && needUpdateTexture == false && _roleTextue != null )
				{
					//改变外表
					WeaponGeneralLogic.UpdateWeaponUV( _curWeaponID, _figure, _roleTextue );
					
					//播手持动画
					_figure.GetComponent<Animation>().Play( WeaponGeneralLogicData.STANDBY_READY_ANI[_curWeaponID] );
					// CompleteOthers starts the standby loop only after the ready animation
					// finishes.
					_figure.GetComponent<Animation>().PlayQueued( WeaponGeneralLogicData.STANDBY_ANI[_curWeaponID], QueueMode.CompleteOthers );
				}
			}
		}
		
		//需要更新纹理
		if( _needUpdate )
		{
			_roleTextue	= RoleUVGeneralLogic.GenerateTextureForPlayer( true );
			// Texture2D.Apply(false, true) uploads without mipmaps and makes the texture no longer
			// readable.
			_roleTextue.GetTexture().Apply( false, true );
			RoleUVGeneralLogic.UpdatePlayerFigure( _roleTextue, _figure );
			
			//播手持动画
			_faceMgr.PlayFace( CharacterFaceData.PLAYER_NORMAL_FACE_ID );
			WeaponGeneralLogic.UpdateWeaponUV( _curWeaponID, _figure, _roleTextue );
			_figure.GetComponent<Animation>().Play( WeaponGeneralLogicData.STANDBY_READY_ANI[_curWeaponID] );
			_figure.GetComponent<Animation>().PlayQueued( WeaponGeneralLogicData.STANDBY_ANI[_curWeaponID], QueueMode.CompleteOthers );
			_figure.transform.localScale	= Vector3.one * 2;
			
			_needUpdate		= false;
			
			//隐藏加载界面
			LoadingWheel.Hide();
		}
		
		//服饰动作逻辑
		if( needUpdateTexture )
		{
			// The rebuild happens on a later Update; this frame only flags it and shows the wheel.
			_needUpdate		= true;
			
			//显示加载界面
			LoadingWheel.Show();
		}
		
		//鼠标操作逻辑
		CheckHit();
		
		//游戏体表情逻辑
		_faceMgr.Core();
	}
	
	//画辅助线，调试用
	public virtual void OnDrawGizmos()
	{
		// Maps the fraction rectangle back to centered coordinates and draws it, in debug builds
		// only.
		if( GlobalVars.DEBUG_BUILD )
		{
			Gizmos.color	= Color.red;
			
			Gizmos.DrawLine( new Vector3( _left*GlobalVars.GetScreenWidth() - GlobalVars.GetScreenWidth()/2, _top*GlobalVars.GetScreenHeight() - GlobalVars.GetScreenHeight()/2, 0 ), new Vector3( _right*GlobalVars.GetScreenWidth() - GlobalVars.GetScreenWidth()/2, _top*GlobalVars.GetScreenHeight() - GlobalVars.GetScreenHeight()/2, 0 ) );
			Gizmos.DrawLine( new Vector3( _left*GlobalVars.GetScreenWidth() - GlobalVars.GetScreenWidth()/2, _bottom*GlobalVars.GetScreenHeight() - GlobalVars.GetScreenHeight()/2, 0 ), new Vector3( _right*GlobalVars.GetScreenWidth() - GlobalVars.GetScreenWidth()/2, _bottom*GlobalVars.GetScreenHeight() - GlobalVars.GetScreenHeight()/2, 0 ) );
			Gizmos.DrawLine( new Vector3( _left*GlobalVars.GetScreenWidth() - GlobalVars.GetScreenWidth()/2, _top*GlobalVars.GetScreenHeight() - GlobalVars.GetScreenHeight()/2, 0 ), new Vector3( _left*GlobalVars.GetScreenWidth() - GlobalVars.GetScreenWidth()/2, _bottom*GlobalVars.GetScreenHeight() - GlobalVars.GetScreenHeight()/2, 0 ) );
			Gizmos.DrawLine( new Vector3( _right*GlobalVars.GetScreenWidth() - GlobalVars.GetScreenWidth()/2, _top*GlobalVars.GetScreenHeight() - GlobalVars.GetScreenHeight()/2, 0 ), new Vector3( _right*GlobalVars.GetScreenWidth() - GlobalVars.GetScreenWidth()/2, _bottom*GlobalVars.GetScreenHeight() - GlobalVars.GetScreenHeight()/2, 0 ) );
		}
	}
	
	public virtual void ChangeLayersRecursively( Transform trans, string name )
	{
		foreach( Transform child in trans )
		{
			child.gameObject.layer = LayerMask.NameToLayer( name );
			ChangeLayersRecursively( child, name );
		}
	}
	
	//点击检测
	public virtual void CheckHit()
	{
		//过滤含有Dialog的情况
		if( GameObject.FindWithTag( "ChargeDialog" ) != null || GameObject.FindWithTag( "ChargeIAPDialog" ) != null || GameObject.FindWithTag( "FreeCoinDialog" ) != null )
		{
			// No tap handling while a charge or free-coin dialog is open.
			return;
		}
		
		if( Input.touchCount != 0 )
		{
			// Only the most recent touch, the last index, is tested.
			var touch = Input.GetTouch( Input.touchCount-1 );
			
			float touchX, touchY;
			// Dividing by the pixel size gives the same 0 to 1 fractions as the rectangle from
			// Start.
			touchX      = touch.position.x / Screen.width;
			touchY      = touch.position.y / Screen.height;
			
			if( touchX <= _right && touchX >= _left && touchY <= _top && touchY >= _bottom )
			{
				if( touch.phase == TouchPhase.Began )
				{
					if( _isDown == false )
					{
						_isDown = true;
						OnActiveHandler();
					}
				}else if( touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled )
				{
					if( _isDown )
					{
						_isDown = false;
					}
				}
			}else{
				// Any touch outside clears the flag, so a new Began inside fires again.
				_isDown = false;
			}
		}
	}
	
	//游戏体触发事件
	public virtual void OnActiveHandler()
	{
		if( GameObject.FindWithTag( "WeaponSlotTabs" ) )
		{
			( GameObject.Find("StoreTab").GetComponent( typeof(MonoStoreTab) ) as MonoStoreTab ).GetUIAudioManager().PlaySoundByID( AudioData.UI_WEAPON_SWITCH_SOUND_ID );
			
			int			curWeaponTabID		= ( GameObject.Find( "WeaponSlotTabs" ).GetComponent( typeof(MonoWeaponSlotTabs) ) as MonoWeaponSlotTabs ).GetActiveTabID();
			// Advances to the next tab, wrapping and skipping empty slots. For example, with 3
			// slots, the current tab 2, slot 0 empty and slot 1 equipped: (2+1)%3 = 0 is empty, so
			// tab 1 is chosen.
			int			newTabID			= ( curWeaponTabID + 1 ) % WeaponGeneralLogicData.GetWeaponCatchNum();
			for( ; GetWeaponEquipedList()[newTabID] <= 0; newTabID = ( newTabID + 1 ) % WeaponGeneralLogicData.GetWeaponCatchNum() )
			{
			}
			( GameObject.Find( "WeaponSlotTabs" ).GetComponent( typeof(MonoWeaponSlotTabs) ) as MonoWeaponSlotTabs ).SetActiveTabID( newTabID );
		}
	}
	
	private int[] GetWeaponEquipedList()
	{
		int[]		result		= new int[WeaponGeneralLogicData.GetWeaponCatchNum()];
		
		for( int i = 0; i < WeaponGeneralLogicData.GetWeaponCatchNum(); i ++ )
		{
			// Slots are 1-based for GetWeaponEquipAtSlot, so result[0] holds slot 1.
			result[i]	= WeaponGeneralLogic.GetWeaponEquipAtSlot( i + 1 );
		}
		
		return result;
	}
}
