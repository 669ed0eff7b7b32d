/*
 * Runs one level from setup to teardown. The constructor works out the level's ID, type and
 * difficulty, seeds LDRandom, builds the level design and every sub-manager, and in PvP spawns the
 * networked game manager. RunAtStart then spawns the players and starts UI, music and camera. Core
 * advances a small state machine (_currentState with _currentStateTimeLeft) and picks which
 * subsystems update in each state. LevelToEnd settles rewards, saves progress and achievements.
 * The BackTo* methods choose the next scene and set _destroyed, so the next Core call tears
 * everything down and loads a loading menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;

[Serializable]
public class LevelManager
{
	
	/// <summary>
	/// Level ID from LevelGeneralLogic_V4. Normal level IDs start at 1, since the constructor reads
	/// NORMAL_LEVEL_LIST[_levelID-1].
	/// </summary>
	private int _levelID;
	
	private int _levelType;
	
	/// <summary>
	/// Difficulty number. It decides the achievement tiers in LevelToEnd (15–24, and 25 and up).
	/// </summary>
	private int _levelHardLevel;
	
	private BaseLevelDesign _levelDesign;
	
	private BasicCamera _mainCamera;
	
	private UnityEngine.GameObject _fpsIndicator;
	
	private InLevelUIManager _inLevelUIManager;
	
	/// <summary>
	/// Holds one of START, RUN, PAUSE, END, BEFORE_END or WAIT_REMOTE. Core branches on it every
	/// call.
	/// </summary>
	private int _currentState;
	
	[System.NonSerialized]
	private static int START;
	
	[System.NonSerialized]
	private static int RUN = 1;
	
	[System.NonSerialized]
	private static int PAUSE = 2;
	
	[System.NonSerialized]
	private static int END = 3;
	
	[System.NonSerialized]
	private static int BEFORE_END = 4;
	
	[System.NonSerialized]
	private static int WAIT_REMOTE = 5;
	
	/// <summary>
	/// Countdown in seconds for timed states. Only START and END decrement it.
	/// </summary>
	private float _currentStateTimeLeft;
	
	[System.NonSerialized]
	private static float[] STATE_TIME_INTERVAL = new float[]{3.0f, 0.0f, 0.0f, 1.0f, 0.0f, 0.0f};
	
	private int _levelLowerZ;
	
	private int _levelUpperZ;
	
	/// <summary>
	/// Not fixed after construction. UpdateLevelScroll moves it right while the left lock is on,
	/// and it never moves back.
	/// </summary>
	private int _levelLeftX;
	
	private int _levelRightX;
	
	private SceneManager _sceneManager;
	
	private PlayerManager _playerManager;
	
	private NPCManager _npcManager;
	
	private LevelScorer _levelScorer;
	
	private StaticObjectManager _staticObjectManager;
	
	private DynamicObjectManager _dynamicObjectManager;
	
	private ParticleManager _particleManager;
	
	private AudioManager _audioManager;
	
	[System.NonSerialized]
	public static int LEVEL_END_WIN = 1;
	
	[System.NonSerialized]
	public static int LEVEL_END_LOSE;
	
	[System.NonSerialized]
	public static int LEVEL_END_DISCONNECT = 2;
	
	[System.NonSerialized]
	public static int LEVEL_END_STORE_BUFF = 3;
	
	/// <summary>
	/// Queue of ToCreatePatternMeta entries. Each one fires its callback once the forward-most
	/// player passes its create distance.
	/// </summary>
	private UnityScript.Lang.Array _createList;
	
	private bool _levelLeftLock;
	
	private UIAudioManager _UIAudioManager;
	
	private TimeProfiler _timeProfile;
	
	private bool _isPvPLevel;
	
	/// <summary>
	/// Set by DoBackToMenu and BackToPvPMenu. Core checks it first and calls Destroy instead of
	/// updating.
	/// </summary>
	private bool _destroyed;
	
	/// <summary>
	/// Only assigned in the PvP branch of the constructor, and there to false. Otherwise it keeps
	/// the default false.
	/// </summary>
	private bool _frindlyFire;
	
	private MonoNetworkGameManager _localNetworkGameManager;
	
	private UnityEngine.NetworkView _localNetworkView;

	public LevelManager()
	{
		_destroyed = false;
		_levelID = LevelGeneralLogic_V4.GetLevelID();
		_levelType = LevelGeneralLogic_V4.GetLevelType();

		// The PvP ID takes its difficulty straight from LevelGeneralLogic_V4. Challenge and normal
		// levels derive it below.
		if(_levelID == LevelGeneralLogicData_V4.PVP_LEVEL_ID)
		{
			_levelHardLevel = LevelGeneralLogic_V4.levelHardLevel;
			_isPvPLevel = true;
			_frindlyFire = false;
		}
		else
		{
			_isPvPLevel = false;
			if(_levelType == LevelGeneralLogicData_V4.LEVEL_TYPE_CHALLENGE)
			{
				// Offset from the first challenge ID. The first challenge level gets index 0, and
				// that index is shared by the challenge list and CHALLENGE_LEVEL_OFFSET.
				int tempIdx = (_levelID - LevelGeneralLogicData_V4.CHALLENGE_LEVEL_INDEX[0]);
				_levelHardLevel = MapGeneralLogic_V4.GetChallengeLevelList()[tempIdx].GetChallengeProgress() + LevelGeneralLogicData_V4.CHALLENGE_LEVEL_OFFSET[tempIdx];
			
			}
			else
			{
				_levelHardLevel = LevelGeneralLogicData_V4.NORMAL_LEVEL_LIST[_levelID-1].GetHardLevel();
				// The last normal level takes its difficulty from the map's normal level list,
				// overriding the value just read from NORMAL_LEVEL_LIST.
				if (_levelID == LevelGeneralLogicData_V4.NORMAL_LEVEL_NUM)
					_levelHardLevel = 
						MapGeneralLogic_V4.GetNormalLevelList()[LevelGeneralLogicData_V4.NORMAL_LEVEL_NUM - 1].GetHardLevel();
				
			}
		}
    	
    	// PvP uses the seed held by LevelGeneralLogic_V4, not a fresh one. Peers given the same
    	// seed start LDRandom from the same state.
    	if(IsPvPLevel())
    		LDRandom.SetSeed(LevelGeneralLogic_V4.levelRandomSeed);
    	else 
    		LDRandom.SetSeed(LDRandom.GenerateRandomSeed());	
    		
		// The level design is generated after seeding, so any LDRandom draws it makes follow the
		// seed chosen above.
		_levelDesign = LevelDesignGlobalScript.GenerateLevelDesign(_levelID);
		
		_levelLeftLock = _levelDesign.GetLevelLeftLock();
		
		_levelScorer = new LevelScorer();
		
		_mainCamera = new BasicCamera(_levelDesign.GetCameraLowerY(), _levelDesign.GetCameraUpperY(), _levelDesign.GetCameraLeftX(), _levelDesign.GetCameraRightX());
		
		if(GlobalVars.DEBUG_BUILD)
			_fpsIndicator = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(InLevelUIData.FPS_INDICATOR_RESOURCE_PATH)) as UnityEngine.GameObject;
		
		_levelLowerZ = _levelDesign.GetLevelLowerZ();
		
		_levelUpperZ = _levelDesign.GetLevelUpperZ();
		
		_levelLeftX = _levelDesign.GetLevelLeftX();
		
		_levelRightX = _levelDesign.GetLevelRightX();
		
		_inLevelUIManager = new InLevelUIManager(_isPvPLevel);
		
		_sceneManager = new SceneManager(_levelDesign.GetSceneSuiteID(), _mainCamera);
		
		_playerManager = new PlayerManager();
		
		_npcManager = new NPCManager();
		
		_staticObjectManager = new StaticObjectManager();
		
		_dynamicObjectManager = new DynamicObjectManager();
		
		_particleManager = new ParticleManager();
		
		_audioManager = new AudioManager(_levelDesign.GetBGMID());
		
		_UIAudioManager = new UIAudioManager(AudioData.BGM_2);
		
		if(GlobalVars.DEBUG_BUILD)
			_timeProfile = new TimeProfiler();
		
		// Init needs _levelDesign, so it has to run after the design is built.
		Init();
		if(_isPvPLevel)
		{
			// Network.Instantiate with group 0 creates the manager object over the network, not
			// just locally. Its MonoNetworkGameManager and NetworkView are kept for LevelToEnd's
			// RPC.
			UnityEngine.GameObject tempNetworkgameManagerGO = UnityEngine.Network.Instantiate(UnityEngine.Resources.Load("Network/MultiplayerManager"),UnityEngine.Vector3.zero,UnityEngine.Quaternion.identity,0) as UnityEngine.GameObject;
			_localNetworkGameManager = tempNetworkgameManagerGO.GetComponent(typeof(MonoNetworkGameManager)) as MonoNetworkGameManager;
			_localNetworkView = tempNetworkgameManagerGO.GetComponent(typeof(UnityEngine.NetworkView)) as UnityEngine.NetworkView;
		}
	}

	private void Init()
	{
		// PvP begins in WAIT_REMOTE until Core sees PvPGeneralLogic.REMOTE_LEVEL_START.
		// Single-player goes straight into the 3-second START countdown.
		if(_isPvPLevel)
		{
			_currentState = WAIT_REMOTE;
			_currentStateTimeLeft = STATE_TIME_INTERVAL[WAIT_REMOTE];
		}
		else
		{
			_currentState = START;
			_currentStateTimeLeft = STATE_TIME_INTERVAL[START];
		}
		
		_createList = new UnityScript.Lang.Array();
		
		// Barriers appear only when both restrict bounds are non-negative, so a negative bound
		// turns the effect off.
		if(_levelDesign.GetRestrictLeftX() >= 0 && _levelDesign.GetRestrictRightX() >= 0)
		{
			UnityEngine.GameObject tempGO;
			
			tempGO = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Effect/LevelEffect/SurvivalBarrierEffectLeft")) as UnityEngine.GameObject;
			// Each barrier sits 150 units outside its bound. Restrict bounds of 1000 and 3000 put
			// the barriers at x 850 and x 3150, and their other coordinates come from the prefab.
			int tempLeftX = _levelDesign.GetRestrictLeftX() - 150;
			UnityEngine.Vector3 tempLeftPos = tempGO.transform.position;
			tempLeftPos.x = tempLeftX;
			tempGO.transform.position = tempLeftPos;
			
			tempGO = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Effect/LevelEffect/SurvivalBarrierEffectRight")) as UnityEngine.GameObject;
			int tempRightX = _levelDesign.GetRestrictRightX() + 150;
			UnityEngine.Vector3 tempRightPos = tempGO.transform.position;
			tempRightPos.x = tempRightX;
			tempGO.transform.position = tempRightPos;
		}
	}
	
	public virtual void RunAtStart()
	{
		// Quick-equip weapons from slots 1–3 for the local player.
		int[] tempQuickEquipIDs = 
			new int[]{WeaponGeneralLogic.GetWeaponEquipAtSlot(1), WeaponGeneralLogic.GetWeaponEquipAtSlot(2)
				, WeaponGeneralLogic.GetWeaponEquipAtSlot(3)};
		
		int uid;
		
		if(_isPvPLevel)
		{
			float localClientBornX = _levelDesign.GetLocalPlayerBornX();
			float localClientBornZ = _levelDesign.GetLocalPlayerBornZ();
			
			float remoteClientBornX = _levelDesign.GetRemotePlayerBornX();
			float remoteClientBornZ = _levelDesign.GetRemotePlayerBornZ();
			
			// swap postion for Client 
			if(UnityEngine.Network.isClient)
			{
				localClientBornX = _levelDesign.GetRemotePlayerBornX();
				localClientBornZ = _levelDesign.GetRemotePlayerBornZ();
				
				remoteClientBornX = _levelDesign.GetLocalPlayerBornX();
				remoteClientBornZ = _levelDesign.GetLocalPlayerBornZ();
			}			
			
			// Each side creates the server's player first and the client's player second, so
			// creation order is the same on both machines.
			if(UnityEngine.Network.isClient) { // on client first initialize the remote player
				uid = _playerManager.CreatePlayer(PvPGeneralLogic.GetClothEquipedList(), PvPGeneralLogic.GetWeaponEquipedList(), PvPGeneralLogic.GetPossiveStateList()
					, (int)remoteClientBornX, (int)remoteClientBornZ, _isPvPLevel, false);
				_playerManager.GetPlayerByRuntimeID(uid).Core();
			uid = 
				_playerManager.CreatePlayer(CostumeGeneralLogic.GetCostumeEqupied(), tempQuickEquipIDs, PossiveGeneralLogic.GetPossiveStateList()
					, (int)localClientBornX, (int)localClientBornZ, _isPvPLevel, true);
				_playerManager.GetPlayerByRuntimeID(uid).Core();
			} else// on the server side, create the local player first
			{
				uid = 
					_playerManager.CreatePlayer(CostumeGeneralLogic.GetCostumeEqupied(), tempQuickEquipIDs, PossiveGeneralLogic.GetPossiveStateList()
						, (int)localClientBornX, (int)localClientBornZ, _isPvPLevel, true);
			_playerManager.GetPlayerByRuntimeID(uid).Core();
			uid = _playerManager.CreatePlayer(PvPGeneralLogic.GetClothEquipedList(), PvPGeneralLogic.GetWeaponEquipedList(), PvPGeneralLogic.GetPossiveStateList()
				, (int)remoteClientBornX, (int)remoteClientBornZ, _isPvPLevel, false);
				_playerManager.GetPlayerByRuntimeID(uid).Core();
			}
		}
		else
		{
			uid = 
				_playerManager.CreatePlayer(CostumeGeneralLogic.GetCostumeEqupied(), tempQuickEquipIDs, PossiveGeneralLogic.GetPossiveStateList()
					, (int)_levelDesign.GetLocalPlayerBornX(), (int)_levelDesign.GetLocalPlayerBornZ(), _isPvPLevel, true);
			_playerManager.GetPlayerByRuntimeID(uid).Core();
		}
		// Only the server, or a single-player game, initializes the level design. Core applies the
		// same rule to _levelDesign.Core.
		if((_isPvPLevel && UnityEngine.Network.isServer ) || !_isPvPLevel)
			_levelDesign.Initialize();
		
		// Sorts whatever RegistAPattern has queued up to this point. Entries registered later are
		// appended unsorted.
		_createList.Sort((a, b) => ToCreatePatternMeta.Compare((ToCreatePatternMeta)a, (ToCreatePatternMeta)b));
		
		_inLevelUIManager.Initialize();
		
		_audioManager.StartBGM();
		
		_mainCamera.SetFollowPlayer(true);
		
		_mainCamera.RunAtStart();
		
		_npcManager.CacheUp();
		
		// Coming back from a store break (see LevelToEnd with LEVEL_END_STORE_BUFF): restore the
		// saved level states, reapply the player's buffs, then clear the flag so it applies only
		// once.
		if(LevelGeneralLogic_V4.IsStoreBuffBreak())
		{
			LevelGeneralLogic_V4.StoreBuffLoadLevelStates();
			GetPlayer().BuffTakeEffects(true);
			LevelGeneralLogic_V4.SetStoreBuffBreak(false);
			
		}

	}



	public virtual void Core()
	{
		// A destroyed level does no further updates. Destroy loads the loading menu chosen from
		// the screen mode.
		if(_destroyed)
		{
			Destroy();
		}
		else if(_currentState == WAIT_REMOTE)
		{

			// While waiting for the peer, only scrolling, camera, scene, audio and particles
			// update. Players, NPCs and the level design stay frozen.
			UpdateLevelScroll();
		
			_mainCamera.Core();
		
			_sceneManager.Core();

			_audioManager.Core();

			_UIAudioManager.Core();
		
			_particleManager.Core();
			if(PvPGeneralLogic.REMOTE_LEVEL_START)
			{
				_currentState = START;
				_currentStateTimeLeft = STATE_TIME_INTERVAL[START];
			}
		}
		else if(_currentState == START)
		{

			// At 60 fps (deltaTime about 0.0167) the 3-second countdown reaches RUN after roughly
			// 180 frames. The rest of this branch still runs in the frame where the switch
			// happens.
			_currentStateTimeLeft -= UnityEngine.Time.deltaTime;
			if(_currentStateTimeLeft <= 0) _currentState = RUN;
		
			UpdateLevelScroll();
		
			_inLevelUIManager.Core();
		
			_playerManager.Core();
		
			_mainCamera.Core();
		
			_sceneManager.Core();
		
			_audioManager.Core();

			_UIAudioManager.Core();
		
			_particleManager.Core();
		}
		else if(_currentState == RUN)
		{

			// RUN is the only state where NPCs, dynamic objects and pattern spawning all advance
			// together.
			if((_isPvPLevel && UnityEngine.Network.isServer ) || !_isPvPLevel)
				_levelDesign.Core();
		
			UpdatePatternCreate();
		
			UpdateLevelScroll();
		
			_inLevelUIManager.Core();
			
			_npcManager.Core();
			
			_playerManager.Core();
		
			_dynamicObjectManager.Core();
			
			_staticObjectManager.Core();
			
			_mainCamera.Core();
		
			_particleManager.Core();
		
			_sceneManager.Core();
			
			// Single-player loses once the local player is dead and has skipped revive. PvP loses
			// only when both players are dead and both have skipped revive.
			if(!_isPvPLevel && _playerManager.GetLocalPlayer().IsDied() && _playerManager.GetLocalPlayer().IsReviveSkipped()){
				LevelToEnd(false);
			}
			if(_isPvPLevel && _playerManager.GetRemotePlayer().IsDied() && _playerManager.GetRemotePlayer().IsReviveSkipped()
				&& _playerManager.GetLocalPlayer().IsDied() && _playerManager.GetLocalPlayer().IsReviveSkipped())
				LevelToEnd(false);

			_audioManager.Core();

			_UIAudioManager.Core();
		
		}
		else if(_currentState == PAUSE)
		{
			// Single-player pause keeps audio, UI, players, NPCs and static objects updating.
			// Camera, scene, particles, dynamic objects and the level design stop.
			if(!_isPvPLevel)
			{	
				_audioManager.Core();

				_UIAudioManager.Core();
				
				_inLevelUIManager.Core();
			
				_playerManager.Core();
			
				_npcManager.Core();
			
				_staticObjectManager.Core();
			}else
			{
				// In PvP, pause does not stop the game. This branch repeats RUN's updates and end
				// check, which is why IsPause reports false for PvP.
				UnityEngine.Debug.Log("LevelMgr Not Pause");
				if(UnityEngine.Network.isServer)
					_levelDesign.Core();
		
				UpdatePatternCreate();
		
				UpdateLevelScroll();
		
				_inLevelUIManager.Core();
			
				_npcManager.Core();
			
				_playerManager.Core();
		
				_dynamicObjectManager.Core();
			
				_staticObjectManager.Core();
			
				_mainCamera.Core();
		
				_particleManager.Core();
		
				_sceneManager.Core();
			
				if(_playerManager.GetRemotePlayer().IsDied() && _playerManager.GetRemotePlayer().IsReviveSkipped()
					&& _playerManager.GetLocalPlayer().IsDied() && _playerManager.GetLocalPlayer().IsReviveSkipped())
				{	
					LevelToEnd(false);
			
				}
				_audioManager.Core();

				_UIAudioManager.Core();
			}
		}
		else if(_currentState == BEFORE_END)
		{
			// Before the end, the level design and visuals keep running, but players and NPCs no
			// longer update.
			if((_isPvPLevel && UnityEngine.Network.isServer ) || !_isPvPLevel)
				_levelDesign.Core();
			
			_inLevelUIManager.Core();
			
			_audioManager.Core();

			_UIAudioManager.Core();
			
			_mainCamera.Core();
		
			_particleManager.Core();
			
			_sceneManager.Core();
		}
		else if(_currentState == END)
		{
			// After the 1-second END delay the end dialog is shown, and only once, because the
			// IsShowEndDialog check stops repeats.
			_currentStateTimeLeft -= UnityEngine.Time.deltaTime;
			if(_currentStateTimeLeft <= 0 && !_inLevelUIManager.IsShowEndDialog())
				_inLevelUIManager.ShowEndDialog();
		
			_inLevelUIManager.Core();
			
			_audioManager.Core();

			_UIAudioManager.Core();
			
			_mainCamera.Core();
		
			_particleManager.Core();
			
			_sceneManager.Core();
		}
	}
	
	private void Destroy()
	{
		_sceneManager.Destroy();
		
		_playerManager.Destroy();
		
		_particleManager.Destroy();
		
		_staticObjectManager.Destroy();
		
		// Resets DataCollectManager's sending flag before the scene changes.
		DataCollectManager.FinishedSending = false;
		
		if(GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
			UnityEngine.Application.LoadLevel(SceneGeneralLogicData.LOADING_MENU_IPAD);
		else if(GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE)
			UnityEngine.Application.LoadLevel(SceneGeneralLogicData.LOADING_MENU_IPHONE_5);		
		else
			UnityEngine.Application.LoadLevel(SceneGeneralLogicData.LOADING_MENU);
	}
	public virtual void GizmoCore()
	{
		_npcManager.GizmoCore();
		
		_staticObjectManager.GizmoCore();
	}
	
	private void UpdateLevelScroll()
	{
		// Under the left lock the left edge trails the reference point by at most
		// LEVEL_LEFT_LOCK_RANGE and only moves right. With a range of 500, a left edge of 0 and a
		// reference x of 800, the edge becomes 300.
		if(_levelLeftLock)
			if(IsPvPLevel())
			{
				//keep the left lock within range of the rearmost of the two players
				int minX = (int)(_playerManager.GetLocalPlayer().GetPosition().x >= _playerManager.GetRemotePlayer().GetPosition().x
					? _playerManager.GetRemotePlayer().GetPosition().x : _playerManager.GetLocalPlayer().GetPosition().x);
				if(!(_levelLeftX + LevelConstants.LEVEL_LEFT_LOCK_RANGE >= minX))
					_levelLeftX = minX - LevelConstants.LEVEL_LEFT_LOCK_RANGE;
			}		
			else if(!(_levelLeftX + LevelConstants.LEVEL_LEFT_LOCK_RANGE >= _mainCamera.GetCenterPosition().x))
				_levelLeftX = (int)(_mainCamera.GetCenterPosition().x - LevelConstants.LEVEL_LEFT_LOCK_RANGE);
	}
	
	private void UpdatePatternCreate()
	{
		// In PvP the trigger position is the forward-most player, the larger x of the two.
		float worldX = _playerManager.GetLocalPlayer().GetPosition().x;
		if(IsPvPLevel())
			worldX = (_playerManager.GetLocalPlayer().GetPosition().x <= _playerManager.GetRemotePlayer().GetPosition().x 
	      		? _playerManager.GetRemotePlayer().GetPosition().x: _playerManager.GetLocalPlayer().GetPosition().x);
	      
		int i;
		// Fires every queued entry whose create distance is below worldX, then removes it. The i--
		// keeps the index on the element that shifted into the freed slot. With distances 100, 200
		// and 900 and worldX 250, the first two fire and 900 stays queued.
		for(i=0; i<_createList.length; i++)
		{
			if(!((_createList[i] as ToCreatePatternMeta).GetCreateDistance() >= worldX))
			{
				ToCreatePatternMeta tempPatternMeta = _createList[i] as ToCreatePatternMeta;
				
				tempPatternMeta.GetPatternCallBack().Invoke();
				
				((System.Collections.CollectionBase)_createList).RemoveAt (i);
				i--;
			}
		}
	}
	
	/// <summary>
	/// Queues a pattern callback to fire once the forward-most player passes trigDistance. Nothing
	/// is sorted here.
	/// </summary>
	public virtual void RegistAPattern(float trigDistance, NPCPatternMain callback)
	{
		ToCreatePatternMeta ToCreatePatternMetaInstance = new ToCreatePatternMeta(trigDistance,new PatternCallBack(callback));
		
		_createList.push(ToCreatePatternMetaInstance);
	}
	
	public virtual void BackToStore()
	{
		DoBackToMenu(true);
	}

	public virtual void BackToMenu()
	{
		DoBackToMenu(false);
	}
	
	/// <summary>
	/// Chooses between the map menu and the store. The store is chosen when the player's level is
	/// at least UNLOCK_POSSIVE_SKILL_LEVEL and they neither just leveled up nor completed this
	/// level, or when they just reached exactly that level. Infinite levels always go to the map,
	/// and forceToStore always goes to the store; that later check wins.
	/// </summary>
	private void DoBackToMenu(bool forceToStore)
	{
		bool gotoMapMenu = true;
		if(PlayerGeneralLogic.GetEXPLevel() > PlayerGeneralLogicData.UNLOCK_POSSIVE_SKILL_LEVEL-1 && !PlayerGeneralLogic.GetJustLevelUp() 
			&& !LevelGeneralLogic_V4.GetLevelCompleted() )
			gotoMapMenu = false;
			
		if(PlayerGeneralLogic.GetEXPLevel() == PlayerGeneralLogicData.UNLOCK_POSSIVE_SKILL_LEVEL && PlayerGeneralLogic.GetJustLevelUp())
			gotoMapMenu = false;
			
		if(_levelType == LevelGeneralLogicData_V4.LEVEL_TYPE_INFINITE)
			gotoMapMenu = true;
			
		if(forceToStore)
			gotoMapMenu = false;
		
		if(GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
		{
			if(gotoMapMenu)
				SceneGeneralLogic.SetNextScene(SceneGeneralLogicData.MAP_MENU_IPAD);
			else
				SceneGeneralLogic.SetNextScene(SceneGeneralLogicData.STORE_MENU_IPAD);
		}
		else if(GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE)
		{
			if(gotoMapMenu)
				SceneGeneralLogic.SetNextScene(SceneGeneralLogicData.MAP_MENU_IPHONE_5);
			else
				SceneGeneralLogic.SetNextScene(SceneGeneralLogicData.STORE_MENU_IPHONE_5);
		}
		else
		{
			if(gotoMapMenu)
				SceneGeneralLogic.SetNextScene(SceneGeneralLogicData.MAP_MENU);
			else
				SceneGeneralLogic.SetNextScene(SceneGeneralLogicData.STORE_MENU);
		}
			
		// Only records the next scene here. The next Core call runs Destroy, which loads the
		// loading menu.
		_destroyed = true;
	}

	public virtual void BackToPvPMenu()
	{
		// A PvP level selection of -1 or less skips all bookkeeping and only sets the lobby as the
		// next scene.
		if(MapGeneralLogic_V4.GetPVPLevelSelect() > -1)
		{
			// check to see if the player has won the previous match
			if(LevelGeneralLogic_V4.GetLevelCompleted())
			{
				int completedLevel = MapGeneralLogic_V4.GetPVPLevelSelect();

				// A won PvP match whose selected level is a normal level ID (1 to
				// NORMAL_LEVEL_NUM) is also recorded as that normal level's completion.
				if (completedLevel>=1 
				    && completedLevel<=LevelGeneralLogicData_V4.NORMAL_LEVEL_NUM)
				{
					MapGeneralLogic_V4.SetJustCompletedLevelID(completedLevel);
					MapGeneralLogic_V4.OnNormalLevelCompleted();
				}
					
				 
				LevelGeneralLogic_V4.UnSetLevelCompleted();
			}
			PvPGeneralLogic.SetJustComplete(true);
			// Clears the selection in both MapGeneralLogic_V4 and MonoTheMapV4, then saves the
			// level list.
			MapGeneralLogic_V4.SetPVPLevelSelect(0);
			MonoTheMapV4.SetPVPLevelSelect(0);
			MapGeneralLogic_V4.SaveLevelList();
		}
		if(GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
			SceneGeneralLogic.SetNextScene(SceneGeneralLogicData.MULTI_PLAYER_GAME_LOBBY_IPAD);
		else if(GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE)
			SceneGeneralLogic.SetNextScene(SceneGeneralLogicData.MULTI_PLAYER_GAME_LOBBY_IPHONE_5);
		else
			SceneGeneralLogic.SetNextScene(SceneGeneralLogicData.MULTI_PLAYER_GAME_LOBBY);
		_destroyed = true;
	}

	public virtual void LevelToEnd(bool win)
	{
		// Clients never end the level themselves. The server ends it and sends NotifyLevelToEnd
		// with the result and the cached client achievements as a string to the other peers.
		if(UnityEngine.Network.isClient) return;		
		LevelToEnd(win, false);
		if(MonoBasicLevel.levelManager.IsPvPLevel() && UnityEngine.Network.isServer){
			GetLocalNetworkView().RPC("NotifyLevelToEnd", 
									  UnityEngine.RPCMode.Others,
									  new object[] {
										win,
										ListUtils.ConvertIntListToString(GetLocalNetworkGameManager().GetCachedClientAchievements())
									  });
		}
	}
	
	/// <summary>
	/// cheat is passed through so LevelToEnd(int, bool) can swap in the design's cheat rewards and
	/// always trigger achievements.
	/// </summary>
	public virtual void LevelToEnd(bool win, bool cheat)
	{
		if(win)
			LevelToEnd(LEVEL_END_WIN, cheat);
		else
			LevelToEnd(LEVEL_END_LOSE, cheat);
	}
	
	public virtual void LevelToStoreBreak()
	{
		LevelToEnd(LEVEL_END_STORE_BUFF, false);
	}

	public virtual void LevelToEnd(int status, bool cheat)
	{
		// A second call after END does nothing, so rewards are granted once per level.
		if(_currentState == END) return;
		_levelDesign.LevelEnd();
		
		_currentState = END;
		_currentStateTimeLeft = STATE_TIME_INTERVAL[END];
		int expGained = _levelScorer.GetGainedEXP();
		int mnyGained = _levelScorer.GetGainedSoftCoin();
		
		int comboNumber = _inLevelUIManager.GetCombo().GetMaxComboNumber();
		if(cheat)
		{
			expGained = _levelDesign.GetCheatPassExp();
			mnyGained = _levelDesign.GetCheatPassSoftCoin();
		}
		
		if(!_isPvPLevel)
		{

			if(_levelType==LevelGeneralLogicData_V4.LEVEL_TYPE_INFINITE)
			{
				// A store break saves the level state, goes to the store and sets the break flag,
				// then returns before any reward or save. The state is already END and the
				// design's LevelEnd has already run.
				if(status==LEVEL_END_STORE_BUFF)
				{
					LevelGeneralLogic_V4.StoreBuffSaveLevelStates();
					BackToStore();
					LevelGeneralLogic_V4.SetStoreBuffBreak(true);
					return;
				}

				// Every other infinite-level ending counts as a win for the dialog and the pass
				// reward, but EXP and coins are scaled by the infinite failure ratio and the die
				// sound plays. SetLevelCompleted is not called.
				status = LEVEL_END_WIN;
				_playerManager.GetLocalPlayer().GetCVManager().PlayDieSound();
				expGained = (int)(expGained* PlayerGeneralLogicData.LEVEL_FAILED_PUNISH_RATIO_INFINITE);
				mnyGained = (int)(mnyGained* PlayerGeneralLogicData.LEVEL_FAILED_PUNISH_RATIO_INFINITE);
	
			}
			else if(status==LEVEL_END_WIN)
			{
				LevelGeneralLogic_V4.SetLevelCompleted();
				_playerManager.GetLocalPlayer().GetCVManager().PlayWinSound();
			}
			else
			{
				expGained = (int)(expGained* PlayerGeneralLogicData.LEVEL_FAILED_PUNISH_RATIO);
				mnyGained = (int)(mnyGained* PlayerGeneralLogicData.LEVEL_FAILED_PUNISH_RATIO);
				_playerManager.GetLocalPlayer().GetCVManager().PlayDieSound();
			}
		}
		else{
			if(status==LEVEL_END_WIN)
			{
				PvPGeneralLogic.SetWin(true);
				
				LevelGeneralLogic_V4.SetLevelCompleted();
				_playerManager.GetLocalPlayer().GetCVManager().PlayWinSound();
			}
			else
			{
				// A store break is not valid in PvP and throws.
				if(status==LEVEL_END_STORE_BUFF)
					throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
				
				expGained = (int)(expGained* PlayerGeneralLogicData.LEVEL_FAILED_PUNISH_RATIO);
				mnyGained = (int)(mnyGained* PlayerGeneralLogicData.LEVEL_FAILED_PUNISH_RATIO);
				_playerManager.GetLocalPlayer().GetCVManager().PlayDieSound();
				
				PvPGeneralLogic.SetWin(false);

			}
		}
		
		// Coin order: apply the loss penalty if any, multiply by the player's MNY_RATIO, then add
		// the pass reward on a win. For 50 coins with MNY_RATIO 1.2 and a pass reward of 20, that
		// gives 60 and then 80. Each cast truncates.
		mnyGained = (int)(mnyGained* _playerManager.GetLocalPlayer().MNY_RATIO);
		
		if(status == LEVEL_END_WIN)
			mnyGained = mnyGained + _levelDesign.GetPassLevelRewardSoftCoin();
	
		// EXP is scaled by the player's EXP_RATIO times the design's ratio for the current EXP
		// level. For 100 EXP with ratios 1.0 and 0.5 that gives 50, and with a max combo of 12,
		// IncreaseEXP receives 62. The dialog shows 50 without the combo.
		expGained = (int)(expGained* (_playerManager.GetLocalPlayer().EXP_RATIO 
					* _levelDesign.GetLevelExpRatio(PlayerGeneralLogic.GetEXPLevel())));
		
		_inLevelUIManager.SetEndDialogInfo(status, expGained, mnyGained, comboNumber);
			
		PlayerGeneralLogic.IncreaseSoftCoinNum(mnyGained);
		
		// When IncreaseEXP returns true, the player is also given LEVEL_UP_AWARD_HARD_COIN hard
		// coins.
		if(PlayerGeneralLogic.IncreaseEXP(expGained + comboNumber))
  			PlayerGeneralLogic.IncreaseHardCoinNum(PlayerGeneralLogicData.LEVEL_UP_AWARD_HARD_COIN);
  		
  		if(IsPvPLevel())
  			DataCollectManager.AddEvent(DCEvent.GenerateLevelFinishEvent(status, _levelDesign.GetGatheredData(), true));
  		else
  			DataCollectManager.AddEvent(DCEvent.GenerateLevelFinishEvent(status, _levelDesign.GetGatheredData(), false));
  		
  		// Progress is saved before achievements are triggered. Achievements are saved separately
  		// at the end, whatever the outcome.
  		GeneralLogicManager.SaveAll();
  		
  		// Achievement
  		if((status == LEVEL_END_WIN && (_levelID < LevelGeneralLogicData_V4.CHALLENGE_LEVEL_INDEX[0] || _levelID == LevelGeneralLogicData_V4.PVP_LEVEL_ID)) || cheat)
  		{
  			int hardLevel = _levelHardLevel;
  			if(hardLevel >= 15 && hardLevel <= 24)
  			{
  				AchivementGeneralLogic.TriggerAchivement(1, AchivementGeneralLogicData.LEVEL_15_TO_24_FINISH_COUNT_A, false);
  				AchivementGeneralLogic.TriggerAchivement(1, AchivementGeneralLogicData.LEVEL_15_TO_24_FINISH_COUNT_B, false);		
  				AchivementGeneralLogic.TriggerAchivement(1, AchivementGeneralLogicData.LEVEL_15_TO_24_FINISH_COUNT_C, false);
  			}
  			if(hardLevel >= 25)
  			{
  				AchivementGeneralLogic.TriggerAchivement(1, AchivementGeneralLogicData.LEVEL_25_FINISH_COUNT_A, false);
  				AchivementGeneralLogic.TriggerAchivement(1, AchivementGeneralLogicData.LEVEL_25_FINISH_COUNT_B, false);		
  				AchivementGeneralLogic.TriggerAchivement(1, AchivementGeneralLogicData.LEVEL_25_FINISH_COUNT_C, false);
  			}
  			if(_isPvPLevel)
  			{
  				AchivementGeneralLogic.TriggerAchivement(1, AchivementGeneralLogicData.MULTIPLAYER_FINISH_COUNT_A, false);
  				AchivementGeneralLogic.TriggerAchivement(1, AchivementGeneralLogicData.MULTIPLAYER_FINISH_COUNT_C, false);		
  				AchivementGeneralLogic.TriggerAchivement(1, AchivementGeneralLogicData.MULTIPLAYER_FINISH_COUNT_D, false);
  			}
  		}
  		
  		AchivementGeneralLogic.Save();
	}
	
	public virtual void LevelToPause()
	{
		// Pause is only accepted from RUN, so it cannot interrupt the countdown or the end.
		if(_currentState == RUN) _currentState = PAUSE;
	}
	
	public virtual void LevelToResume()
	{
		// Sets RUN unconditionally, whatever the current state.
		_currentState = RUN;
	}
	
	public virtual void LevelToBeforeEnd()
	{
		_currentState = BEFORE_END;
	}
	
	public virtual bool IsWaitRemote()
	{
		return _currentState == WAIT_REMOTE;
	}

	public virtual bool IsStart()
	{
		return _currentState == START;
	}
	
	public virtual bool IsBeforeEnd()
	{
		return _currentState == BEFORE_END;
	}

	public virtual float GetStartRatio()
	{
		// Goes from 1 when START begins toward 0, and can dip below 0 on the last frame. With 1.5
		// s left it gives 0.5. Outside START it divides that state's timer by the START interval.
		return _currentStateTimeLeft / STATE_TIME_INTERVAL[START];
	}
	
	public virtual bool IsRun()
	{
		return _currentState == RUN;
	}
	
	public virtual bool IsPause()
	{	
		// IsPause is false for PvP even while paused. IsUIPause reports the raw state.
		return !_isPvPLevel && _currentState == PAUSE;
	}
	
	public virtual bool IsUIPause()
	{
		return _currentState == PAUSE;
	}
	
	public virtual bool IsEnd()
	{
		return _currentState == END;
	}

	public virtual int GetLevelDestination()
	{
		return _levelDesign.GetLevelDestination();
	}
	
	public virtual LevelScorer GetLevelScorer()
	{
		return _levelScorer;
	}
	
	public virtual BaseLevelDesign GetLevelDesign()
	{
		return _levelDesign;
	}

	public virtual BasicCamera GetMainCamera()
	{
		return _mainCamera;
	}

	public virtual int GetComboNumber()
	{
		return _inLevelUIManager.GetCombo().GetComboNumber();
	}
	
	public virtual SimpleController GetController()
	{
		return _inLevelUIManager.GetController();
	}

	public virtual InLevelUIManager GetInLevelUIManager()
	{
		return _inLevelUIManager; 
	}
	
	public virtual BasicPlayer GetPlayer()
	{
		return _playerManager.GetLocalPlayer();
	}
	
	public virtual BasicPlayer GetRemotePlayer()
	{
		return _playerManager.GetRemotePlayer();
	}
	
	public virtual PlayerManager GetPlayerManager()
	{
		return _playerManager;
	}
	
	public virtual int GetLevelLowerZ()
	{
		return _levelLowerZ;
	}
	
	public virtual int GetLevelUpperZ()
	{
		return _levelUpperZ;
	}
	
	public virtual int GetLevelLeftX()
	{
		return _levelLeftX;
	}
	
	public virtual UnityEngine.Vector2 GetLevelPerspectiveLeftXRightXByWorldPoint(UnityEngine.Vector3 worldPoint)
	{
		// Once the camera hits a border, the camera supplies the horizontal bounds for the given
		// point. Otherwise the level's left and right X are returned as the vector's x and y.
		if(_mainCamera.CameraHitBorder())
			return _mainCamera.GetLevelPerspectiveLeftXRightXByWorldPoint(worldPoint);
		else
			return new UnityEngine.Vector2(_levelLeftX, _levelRightX);
	}
	
	public virtual int GetLevelRightX()
	{
		return _levelRightX;
	}
	
	public virtual NPCManager GetNPCManager()
	{
		return _npcManager;
	}
	
	public virtual List<ICollision> GetAllCollisionObjects()
	{
		// Returns a new list with the static objects first and the dynamic objects after them.
		List<ICollision> complexList = new List<ICollision>();
		
		List<ICollision> staticObjects = new List<ICollision>(_staticObjectManager.GetAllCollisionObjects());
		
		List<ICollision> dynamicObjects = _dynamicObjectManager.GetAllCollisionObjects();
		
		int i;
		
		for(i = 0; i<staticObjects.Count; i++) complexList.Add(staticObjects[i]);
		
		for(i = 0; i<dynamicObjects.Count; i++) complexList.Add(dynamicObjects[i]);
		
		return complexList;
	}
	
	public virtual StaticObjectManager GetStaticObjectManager()
	{
		return _staticObjectManager;
	}
	
	public virtual DynamicObjectManager GetDynamicObjectManager()
	{
		return _dynamicObjectManager;
	}
	
	public virtual DefendTarget GetDefendTarget()
	{
		return _levelDesign.GetDefendTarget();
	} 

	public virtual ParticleManager GetParticleManager()
	{
		return _particleManager;
	}
	
	public virtual int GetLevelID(){
		return _levelID;
	}
	
	public virtual int GetLevelType()
	{
		return _levelType;
	}
	
	public virtual int GetLevelHardLevel()
	{
		return _levelHardLevel;
	}
	
	public virtual int GetNPCHardLevel()
	{
		return _levelDesign.GetNPCHardLevel();
	}
	
	public virtual UIAudioManager GetUIAudioManager()
	{
		return _UIAudioManager;
	}
	
	public virtual bool IsPvPLevel()
	{
		return _isPvPLevel;
	}
	
	public virtual void SetPvPLevel(bool pvp)
	{
		// Only changes the flag. Network objects and players made by the constructor and
		// RunAtStart are not touched.
		_isPvPLevel = pvp;
	}
	
	public virtual bool GetFrindlyFire(){
		return _frindlyFire;
	}
	
	public virtual UnityEngine.NetworkView GetLocalNetworkView(){
		return _localNetworkView;
	}
	
	public virtual MonoNetworkGameManager GetLocalNetworkGameManager(){
		return _localNetworkGameManager;
	}
	
	/// <summary>
	/// Unlike LevelToEnd(bool), it has no client check and sends no RPC, so it ends the level on
	/// whichever peer calls it.
	/// </summary>
	public virtual void LevelToEndRemote(bool win){
		LevelToEnd(win, false);
	}

}
