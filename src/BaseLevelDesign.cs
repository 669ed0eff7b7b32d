/*
 * Serves as the base class for level scripts, which override its virtual methods to define a
 * level. The constructor fills in defaults for camera bounds, level borders, player spawn points,
 * scene suite, NPC difficulty and background music, and the getters at the end report these values
 * to the rest of the game. The helper methods forward to managers reached through the static
 * MonoBasicLevel.levelManager, so they only work once that object exists. Initialize, both
 * generator triggers, SpawnContainer and both cheat-pass getters throw unless a subclass overrides
 * them. Core and LevelEnd are empty hooks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
//This file is meant for inheritance puarpose, you must make your own function within this file

//0. Basic and Noneffected Variables
[System.Serializable]
public class BaseLevelDesign
{
	//a] perspective
	protected int _cameraLowerY; //Min is 110, almost close to the bottom, standard 250
	protected int _cameraUpperY; //Max is 720, top,                          standard 720
	/// <summary>
	/// The constructor never assigns this field, so it keeps the int default of 0, which matches
	/// the standard value in its comment.
	/// </summary>
	protected int _cameraLeftX; //Min is 0,    the leftmost,beware Player   standard 0
	protected int _cameraRightX; //Max is 1e5,  the rightmost,beware NPC     standard 1e5
	
	//b] Level Property
	protected int _levelLowerZ; //Standard 80, upperZ<roguelike`s lowerZ<80
	protected int _levelUpperZ; //Standard 720
	protected int _levelLeftX; //Min is -100,  standard 100
	protected int _levelRightX; //Max is 1e5,  standard 1e5
	protected int _restrictLeftX; //Restrict player`s left border, false if -1000, usually for enemy attack from left
	protected int _restrictRightX; //like above, usually for player attack from right
	protected int _destinationX; //Player Win if arrive destinationX
	protected bool _levelLeftLock; //Set to be true if there is momonster on the left side, HardCoded into the framework
	
	//b] Player Born Pos
	protected int _localPlayerBornX;  //Local player born pos
	protected int _localPlayerBornZ;
	protected int _remotePlayerBornX; //Remote player born pos
	protected int _remotePlayerBornZ;
	protected int _sceneSuiteID; //Including 4 scene, hard-coded
	protected int _NPCHardLevel; //NPC`s hard level, NPC normal property*this
	protected int _BGMID;
	
	//c] Predefined Object
	protected DefendTarget _defendTarget;
	/// <summary>
	/// This stays 0 until SetMinPlayerHPRatio is called. This class only stores it and hands it
	/// back through GetMinPlayerHPRatio.
	/// </summary>
	protected float _minPlayerHPRatio;
	
	//Construct Function to setup above variables
	public BaseLevelDesign()
	{
		//Perspective
		_cameraLowerY = 250; 
		_cameraUpperY = 720;
		_cameraRightX = 100000;
		 
		//Level Border
		_levelLowerZ = 80; 
		_levelUpperZ = 720; 
		_levelLeftX = 100; 
		_levelRightX = 100000;
		_restrictLeftX = -1000;
		_restrictRightX = -1000;
		// The default destination lies 1000 units inside the default right border of 100000.
		_destinationX = 99000;
		_levelLeftLock = true;
		
		//Player position
		_localPlayerBornX = -300; 
		_localPlayerBornZ = 320;
		_remotePlayerBornX = -300;
		_remotePlayerBornZ = 480;
		_sceneSuiteID = 4;
		_NPCHardLevel = 1;
		_BGMID = AudioData.BGM_1;
	}
	
	//a]Level Logic Function
	public virtual void Core()
	{
	}
	
	public virtual void LevelEnd()
	{
	}
	
	public virtual void Initialize()
	{
		// An override must not call base.Initialize(), because the base version always throws.
		throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
	}
	
	/*------------------Util Function for Convenience, Like API---------------------*/
	public virtual void AddRestrictBorder(int leftX, int rightX)
	{
		// Both sides are overwritten together. To leave one side unrestricted, pass -1000 for it,
		// since the field comments treat -1000 as no restriction.
		_restrictLeftX = leftX; 
		_restrictRightX = rightX;
	}
	
	public virtual void NPCGeneratorOnTrigger(bool isOnRight)
	{
		throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
	}
	
	public virtual void ContainerGeneratorOnTrigger(bool isOnRight)
	{
		throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
	}
	
	protected virtual void SpawnContainer(int positionXType, int count)
	{
		throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
	}
	
	/*---------------------Utility Functions---------------------*/
	protected virtual Vector3 GetPlayerPosition() //Only For Player, not for remote player
	{
		return MonoBasicLevel.levelManager.GetPlayer().GetPosition();
	}
	
	protected virtual Vector3 GetRemotePlayerPosition() //Only For Remote Player, not for Both
	{
		return MonoBasicLevel.levelManager.GetRemotePlayer().GetPosition();
	}
	
	protected virtual BaseNPC GetNPCByRuntimeID(int runtimeID)
	{
		return MonoBasicLevel.levelManager.GetNPCManager().GetNPCByRuntimeID(runtimeID);
	}
	
	protected virtual bool IsNPCAlive( int runtimeID)
	{
		return MonoBasicLevel.levelManager.GetNPCManager().IsNPCAlive( runtimeID);
	}
	
	protected virtual bool IsContainerAlive( int runtimeID)
	{
		return MonoBasicLevel.levelManager.GetStaticObjectManager().IsContainerAlive( runtimeID);
	}
	
	protected virtual DefendTarget CreateDefendTarget(int bornX, int bornZ)
	{
		// The new target is cached so that GetDefendTarget can return it. A later call replaces
		// the cached reference, and before any call GetDefendTarget returns null.
		_defendTarget = MonoBasicLevel.levelManager.GetDynamicObjectManager().CreateDefendTarget( bornX, bornZ);
		return _defendTarget;
	}
	
	protected virtual EnvGas CreateEnvGas( int bornX, int bornZ, float attackValue)
	{
		return MonoBasicLevel.levelManager.GetDynamicObjectManager().CreateEnvGas( bornX, bornZ, attackValue);
	}
	
	protected virtual int CreateNPC(int typeID, int bornX, int bornZ, bool skipBorn,
		List<int> eliteTypeList, List<int> dropList)
	{
		return MonoBasicLevel.levelManager.GetNPCManager().CreateNPC( typeID, bornX, bornZ, skipBorn, eliteTypeList, dropList);
	}
	
	protected virtual void RegistAPattern( float trigDistance, Callback callback)
	{
		// The raw callback is wrapped in an NPCPatternMain before it is registered with the level
		// manager, together with its trigger distance.
		MonoBasicLevel.levelManager.RegistAPattern( trigDistance, new NPCPatternMain(callback));
	}
	
	protected virtual BaseStaticObject GetStaticObjectByRuntimeID(int runtimeID)
	{
		return MonoBasicLevel.levelManager.GetStaticObjectManager().GetStaticObjectByRuntimeID(runtimeID);
	}
	
	protected virtual int CreateArea(int typeID, int bornX, int bornZ)
	{
		return MonoBasicLevel.levelManager.GetStaticObjectManager().CreateArea(typeID, bornX, bornZ);
	}
	
	protected virtual int CreateInfinite(int typeID, int bornX, int bornZ,List<InfiniteBuffMeta> buffList)
	{
		return MonoBasicLevel.levelManager.GetStaticObjectManager().CreateInfinite(typeID, bornX, bornZ,buffList);
	}
	
	protected virtual int CreateGood(int typeID, int bornX, int bornZ)
	{
		return MonoBasicLevel.levelManager.GetStaticObjectManager().CreateGood(typeID, bornX, bornZ);
	}
	
	protected virtual int CreateBarrier(int typeID, int bornX, int bornZ)
	{
		return MonoBasicLevel.levelManager.GetStaticObjectManager().CreateBarrier(typeID, bornX, bornZ);
	}
	
	protected virtual void CreateContainerGenerator(float leftX, float rightX, float shrinkVelocity)
	{
		MonoBasicLevel.levelManager.GetStaticObjectManager().CreateContainerGenerator(leftX, rightX, shrinkVelocity);
	}
	
	protected virtual int CreateContainerWithSpecificGood(int typeID, int bornX, int bornZ,List<int> dropList, bool drop)
	{
		return MonoBasicLevel.levelManager.GetStaticObjectManager().CreateContainerWithSpecificGood(typeID, bornX, bornZ, dropList, drop);
	}
	
	protected virtual int CreateRandomContainerWithSpecificGood(int bornX, int bornZ, List<int> dropList, bool drop)
	{
		// Unlike the other Create helpers, the manager call takes a Vector3. The ground position
		// is lifted into 3D as x = bornX, y = bornZ * Z_Y_RATIO and z = bornZ, so depth also
		// shifts the height.
		return MonoBasicLevel.levelManager.GetStaticObjectManager().CreateRandomContainerWithSpecificGood
					(new Vector3(bornX,bornZ*LevelConstants.Z_Y_RATIO,bornZ), dropList, drop);
	}

	//1. Pure inLevel function
	//a] Controller
	protected virtual Vector3 GetControllerDirection()
	{
		SimpleController tmpController = MonoBasicLevel.levelManager.GetController();
		// The stick state comes from the controller's most recent Core pass. While the stick is
		// not moving, the method returns a zero vector, which callers can test for.
		if( tmpController.IsMoving())
		{
			// GetMoveAngle already adds 180 when the player is under chaos. The angle is scaled by
			// INVERSE_OF_RADIUS and placed on the x/z ground plane, giving a vector of length 1.
			// For example, an angle of 0 gives (1, 0, 0) whatever the scale factor is.
			float angle = tmpController.GetMoveAngle()*GlobalVars.INVERSE_OF_RADIUS;
			return new Vector3( Mathf.Cos( angle), 0, Mathf.Sin( angle));
		}
		else
		{
			return new Vector3( 0, 0, 0);
		}
	}
	
	//b] Hint set
	public virtual void SetSurvivalHint()
	{
		MonoBasicLevel.levelManager.GetInLevelUIManager().ShowSurvivalHint();
	}
	public virtual void SetChallengeHint()
	{
		MonoBasicLevel.levelManager.GetInLevelUIManager().ShowChallengeHint();
	}

	public virtual void SetChallengeCountDownEffect()
	{
		MonoBasicLevel.levelManager.GetInLevelUIManager().ShowCountDownEffect();
	}
	
	public virtual void SetCountdownDisplayVisible(bool visible)
	{
		MonoBasicLevel.levelManager.GetInLevelUIManager().SetCountdownDisplayVisible( visible);
	}

	public virtual void SetCountdownDisplayTime(float time)
	{
		MonoBasicLevel.levelManager.GetInLevelUIManager().SetCountdownDisplayTime( time);
	}

	public virtual void SetChallengeScoreVisible(bool visible)
	{
		MonoBasicLevel.levelManager.GetInLevelUIManager().SetChallengeScoreDisplayVisible( visible);
	}
	
	public virtual int GetChallengeScore()
	{
		// This returns the constant 1243 and reads no state. SetChallengeScore below sends a score
		// to the UI without storing it here.
		return 1243;
	}
	
	public virtual void SetChallengeScore(int score)
	{
		MonoBasicLevel.levelManager.GetInLevelUIManager().SetChallengeScore( score);
	}
	
	public virtual void SetCountdownDisplayWarning(bool isWarning)
	{
		MonoBasicLevel.levelManager.GetInLevelUIManager().SetCountdownDisplayWarning( isWarning);
	}
	
	public virtual void SetDisplayRound(int round, int maxRound)
	{
		MonoBasicLevel.levelManager.GetInLevelUIManager().SetDisplayRound( round, maxRound);
	}
	
	public virtual void SetDisplayTimeUp()
	{
		MonoBasicLevel.levelManager.GetInLevelUIManager().SetDisplayTimeUp();
		// Unlike the other Set* UI helpers, this one also moves the level into its before-end
		// phase, right after the time-up display is shown.
		MonoBasicLevel.levelManager.LevelToBeforeEnd();
	}
	
	public virtual void SetDisplayRoundAndTimeAddUp(int round, int maxRound, float time)
	{
		MonoBasicLevel.levelManager.GetInLevelUIManager().SetDisplayRoundAndTimeAddUp( round, maxRound, time);
	}
	
	public virtual void SetHeadDisplayText(string str)
	{
		MonoBasicLevel.levelManager.GetInLevelUIManager().SetHeadDisplayText( str);
	}
	
	public virtual void SetLevelEnd(bool win)
	{
		// This calls LevelToEnd directly with the win flag and shows no UI first.
		MonoBasicLevel.levelManager.LevelToEnd( win);
	}

	
	public virtual void SetTutorialDisplay( int textID)
	{
		MonoBasicLevel.levelManager.GetInLevelUIManager().SetTutorialDisplay( textID);
	}
	
	public virtual void UnSetTutorialDisplay()
	{
		MonoBasicLevel.levelManager.GetInLevelUIManager().UnSetTutorialDisplay();
	}

	
	public virtual void SetHighLightAmmo()
	{
		MonoBasicLevel.levelManager.GetInLevelUIManager().SetHighLightAmmo();
	}
	
	public virtual void UnSetHighLightAmmo()
	{
		MonoBasicLevel.levelManager.GetInLevelUIManager().UnSetHighLightAmmo();
	}

	
	public virtual void SetHighLightMoveStick()
	{
		MonoBasicLevel.levelManager.GetInLevelUIManager().SetHighLightMoveStick();
	}
	
	public virtual void UnSetHighLightMoveStick()
	{
		MonoBasicLevel.levelManager.GetInLevelUIManager().UnSetHighLightMoveStick();
	}

	public virtual void SetHighLightMoveOn()
	{
		MonoBasicLevel.levelManager.GetInLevelUIManager().SetHighLightMoveOn();
	}
	
	public virtual void UnSetHighLightMoveOn()
	{
		MonoBasicLevel.levelManager.GetInLevelUIManager().UnSetHighLightMoveOn();
	}

	public virtual void SetHighLightWeaponButton()
	{
		MonoBasicLevel.levelManager.GetInLevelUIManager().SetHighLightWeaponButton();
	}
	
	public virtual void UnSetHighLightWeaponButton()
	{
		MonoBasicLevel.levelManager.GetInLevelUIManager().UnSetHighLightWeaponButton();
	}
	
	public virtual void SetMinPlayerHPRatio(float ratio)
	{
		_minPlayerHPRatio = ratio;
	}
	
	public virtual float GetMinPlayerHPRatio()
	{
		return _minPlayerHPRatio;
	}
	
	public virtual int GetPlayerCurrentWeaponAmmo()
	{
		return MonoBasicLevel.levelManager.GetPlayer().GetAmmo();
	}
	
	public virtual int GetPassLevelRewardSoftCoin()
	{
		// By default a passed level pays 0 soft coin.
		return 0;
	}
	
	public virtual bool IsPvPLevel()
	{
		return MonoBasicLevel.levelManager.IsPvPLevel();
	}
	
	public virtual float GetLevelExpRatio( int playerLevel)
	{
		// The default ratio is 1 for every player level, because the argument is ignored.
		return 1; 
	}
	
	public virtual int[] GetNPCTypeList()
	{
		// The array has NPC_TYPE_NUM - 1 slots, but exactly nine are filled (indices 0 to 8).
		// NPC_TYPE_NUM - 1 must therefore be at least 9. Any slots beyond index 8 keep the int
		// default of 0.
		int[] typeList = new int[NPCData.NPC_TYPE_NUM-1];
		typeList[0] = NPCData.NPC_01_TYPE;
		typeList[1] = NPCData.NPC_10_TYPE;
		typeList[2] = NPCData.NPC_20_TYPE;
		typeList[3] = NPCData.NPC_30_TYPE;
		typeList[4] = NPCData.NPC_40_TYPE;
		typeList[5] = NPCData.NPC_50_TYPE;
		typeList[6] = NPCData.NPC_60_TYPE;
		typeList[7] = NPCData.NPC_70_TYPE;
		typeList[8] = NPCData.NPC_80_TYPE;
		return typeList;
	}
	
	public virtual LevelDesignGatheredData GetGatheredData()
	{
		return LevelDesignGatheredData.GenTestData();
	}
	
	public virtual bool IsPlayerDying()
	{
		return MonoBasicLevel.levelManager.GetPlayer().IsDied();
	}
	
	public virtual bool IsPlayerFaceLeft()
	{
		return MonoBasicLevel.levelManager.GetPlayer().IsFaceLeft();
	}
	
	//2]Predefined Object
	public virtual DefendTarget GetDefendTarget()
	{
		// This returns null until CreateDefendTarget has been called.
		return _defendTarget;
	}
 
	//0]Static Property
	//a]Perspective
	public virtual int GetCameraLowerY()
	{
		return _cameraLowerY; 
	} //Min is 250, almost close to the bottom, standard 250
	public virtual int GetCameraUpperY()
	{
		return _cameraUpperY; 
	} //Max is 720, top,                          standard 720
	public virtual int GetCameraLeftX()
	{
		return _cameraLeftX; 
	}  //Min is 0,    the leftmost,beware Player   standard 0
	public virtual int GetCameraRightX()
	{
		return _cameraRightX; 
	} //Max is 1e5,  the rightmost,beware NPC     standard 1e5
 	
	//b] Level Border
	public virtual int GetLevelLowerZ()
	{
		return _levelLowerZ;
	}  //Min is 80                            standard 80
	public virtual int GetLevelUpperZ()
	{
		return _levelUpperZ;
	}  //Max is 720,  top,                    standard 720
	public virtual int GetLevelLeftX()
	{
		return _levelLeftX;
	}    //Min is 100,  the leftmost,beware Player standard 100
	public virtual int GetLevelRightX()
	{
		return _levelRightX;
	}  //Max is 1e5,  the rightmost,beware NPC     standard 1e5
	public virtual int GetLevelDestination()
	{
		return _destinationX;
	}
	public virtual bool GetLevelLeftLock()
	{
		return _levelLeftLock;
	}
	
	//c] Player Born Point
	public virtual int GetLocalPlayerBornX() 
	{
		return _localPlayerBornX; 
	}
	public virtual int GetLocalPlayerBornZ() 
	{
		return _localPlayerBornZ; 
	}
	public virtual int GetRemotePlayerBornX() 
	{
		return _remotePlayerBornX;
	}
	public virtual int GetRemotePlayerBornZ() 
	{
		return _remotePlayerBornZ; 
	}
	
	//d] SceneSuite
	public virtual int GetSceneSuiteID() 
	{
		return _sceneSuiteID; 
	}
	
	//e] CheatPass
	public virtual int GetCheatPassSoftCoin()
	{
		// Levels that support cheat passing must override both of these getters, because the base
		// versions always throw.
		throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
	}
	public virtual int GetCheatPassExp()
	{
		throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
	}
	
	//f] BGM ID
	public virtual int GetBGMID()
	{
		return _BGMID;
	}
	
	public virtual int GetNPCHardLevel()
	{
		return _NPCHardLevel;
	}
	
	public virtual int GetRestrictLeftX()
	{
		// This returns -1000 until AddRestrictBorder sets a new border.
		return _restrictLeftX;
	}
	
	public virtual int GetRestrictRightX()
	{
		return _restrictRightX;
	}
}
