/*
 * Plays one side of a scripted PvP round by producing the button states and move angle that the
 * player reads through IController. Core is called per frame. When idle, it fires the first weapon
 * slot that has ammo until a share of its magazine is spent. If no slot has ammo, it drops an ammo
 * pickup, walks to it, and returns home. Weapon slot i drives button i+1, button 0 stays inactive,
 * and every action ends in ClearAction with _finishedRound set true.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerAI : IController
{
	private int _runtimeID;
	/// <summary>
	/// Index 0 is the affect-item button and stays inactive; indexes 1 to 3 are weapon buttons, one
	/// per weapon slot.
	/// </summary>
	private int[] _buttonStates;
	private bool _isMoving;
	private int _moveAngle; // 角度
	/// <summary>
	/// Set true when an action completes and false when a new one is chosen; ClearAction leaves it
	/// untouched.
	/// </summary>
	private bool _finishedRound;
	private bool _onLeft;
	private Vector3 _bornPos;
	
	[NonSerialized] private static int SHOOT_RANGE = 50;
	[NonSerialized] private static int MOVE_RANGE = 4;
	[NonSerialized] private static int NULL_ACTION = 0;
	[NonSerialized] private static int AMMO_ACTION = 1;
	[NonSerialized] private static int SINGLE_SHOOT_ACTION = 2;
	[NonSerialized] private static int HOLD_SHOOT_ACTION = 3;
	[NonSerialized] private static int UP_SHOOT_ACTION = 4;
	[NonSerialized] private static float UP_SHOOT_DOWN_TIME = 1.5f;
	
	/// <summary>
	/// Seconds left before the up-shoot button is released.
	/// </summary>
	private float _upShootDownTimeLeft;
	private int _currentAction;
	private int _selectedWeaponStateID;
	/// <summary>
	/// Ammo level at which the current action ends; 99999 while idle.
	/// </summary>
	private int _targetShootAmmoLeft;
	
	/// <summary>
	/// The inactive array built here is replaced by ClearAction during Init.
	/// </summary>
	public PlayerAI(int runtimeID, bool onLeft, Vector3 bornPos)
	{
		_buttonStates = new int[]
		{
			GlobalVars.BUTTON_INACTIVE, // the first is affect item
			GlobalVars.BUTTON_INACTIVE,
			GlobalVars.BUTTON_INACTIVE,
			GlobalVars.BUTTON_INACTIVE,
		};
		_runtimeID = runtimeID;
		_onLeft = onLeft;
		_bornPos = bornPos;
		this.Init();
	}
	private void Init() {
		_finishedRound = false;
		this.ClearAction();
	}
	public virtual bool IsFinishedRound() {
		return _finishedRound;
	}
	/// <summary>
	/// Accepts only weapon buttons 1 to 3; any other ID throws, including the item button 0.
	/// </summary>
	public virtual int GetButtonStateByID (int btnID) {
		if ((btnID < 1) || (btnID > 3)) {
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		return _buttonStates[btnID];
	}
	public virtual int GetMoveAngle () {
		return _moveAngle;
	}
	public virtual bool IsMoving () {
		return _isMoving;
	}
	/// <summary>
	/// When idle, it chooses an action and then runs it in the same call, so a new action acts at
	/// once.
	/// </summary>
	public virtual void Core() {
		if (_currentAction == NULL_ACTION) {
			var player = MonoBasicLevel.levelManager.GetPlayerManager().GetPlayerByRuntimeID(_runtimeID);
			var states = player.GetAllWeaponStates();
			var bNeedMove = true;
			// Slots are scanned in order, and the first one with nonzero ammo wins even if others
			// hold more.
			for (int i = 0; i < WeaponGeneralLogicData.GetWeaponCatchNum(); i++) {
				if (states[i].GetAmmo() != 0) {
					// pick this one
					var tempWeaponID = states[i].GetWeaponID();
					if (tempWeaponID == WeaponGeneralLogicData.PISTOL_D
					    || tempWeaponID == WeaponGeneralLogicData.PISTOL_C
					    || tempWeaponID == WeaponGeneralLogicData.PISTOL_B
					    || tempWeaponID == WeaponGeneralLogicData.PISTOL_A
					    || tempWeaponID == WeaponGeneralLogicData.SHOTGUN_C
					    || tempWeaponID == WeaponGeneralLogicData.SHOTGUN_B
					    || tempWeaponID == WeaponGeneralLogicData.SHOTGUN_A
					    || tempWeaponID == WeaponGeneralLogicData.RPG_B
					    || tempWeaponID == WeaponGeneralLogicData.RPG_A
					    || tempWeaponID == WeaponGeneralLogicData.SHOTGUN_D
					    || tempWeaponID == WeaponGeneralLogicData.SHOTGUN_E
					    ) {
						// single shoot
						_currentAction = SINGLE_SHOOT_ACTION;
						_finishedRound = false;
						_selectedWeaponStateID = i;
						// The target is the ammo left after spending ROUND_AMMO_SHOOT_RATIO of the
						// maximum, floored at 0. Ammo 30, max 40 and ratio 0.25 give 20, while
						// ammo 5 gives -5, clamped to 0.
						_targetShootAmmoLeft = (int)(states[i].GetAmmo() - states[i].GetAmmoMax() * PvPData.ROUND_AMMO_SHOOT_RATIO);
						if (_targetShootAmmoLeft < 0) {
							_targetShootAmmoLeft = 0;
						}
					} else if (tempWeaponID == WeaponGeneralLogicData.ZIGZAW_A
					           || tempWeaponID == WeaponGeneralLogicData.AUTOGUN_D
					           || tempWeaponID == WeaponGeneralLogicData.AUTOGUN_C
					           || tempWeaponID == WeaponGeneralLogicData.AUTOGUN_B
					           || tempWeaponID == WeaponGeneralLogicData.AUTOGUN_A) {
						// hold shoot
						_currentAction = HOLD_SHOOT_ACTION;
						_finishedRound = false;
						_selectedWeaponStateID = i;
						_targetShootAmmoLeft = (int)(states[i].GetAmmo() - states[i].GetAmmoMax() * PvPData.ROUND_AMMO_SHOOT_RATIO);
						if (_targetShootAmmoLeft < 0) {
							_targetShootAmmoLeft = 0;
						}
					} else if (tempWeaponID == WeaponGeneralLogicData.SNIPER_C
					           || tempWeaponID == WeaponGeneralLogicData.SNIPER_B
					           || tempWeaponID == WeaponGeneralLogicData.SNIPER_A) {
						// up shoot
						_currentAction = UP_SHOOT_ACTION;
						_finishedRound = false;
						_selectedWeaponStateID = i;
						_targetShootAmmoLeft = (int)(states[i].GetAmmo() - states[i].GetAmmoMax() * PvPData.ROUND_AMMO_SHOOT_RATIO);
						if (_targetShootAmmoLeft < 0) {
							_targetShootAmmoLeft = 0;
						}
					} else {
						// A weapon ID outside all three groups throws.
						throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
					}
					bNeedMove = false;
					break;
				}
			}
			// With no ammo in any slot, an ammo pickup is created at a random drop position from
			// PvPData, and the AI goes to fetch it.
			if (bNeedMove) {
				// ammo action
				var randNum = (int)(UnityEngine.Random.value * PvPData.AMMO_DROP_POSITION_NUMBER);
				MonoBasicLevel.levelManager.GetStaticObjectManager().CreateGood(StaticObjectData.AMMO_01_TYPE, 
				                                                        (int)PvPData.AMMO_DROP_POSTION_LIST[randNum].x, 
				                                                        (int)PvPData.AMMO_DROP_POSTION_LIST[randNum].y);
				_currentAction = AMMO_ACTION;
				_finishedRound = false;
			}
		}
		if (_currentAction == AMMO_ACTION) {
			// ammo action
			this.AmmoAction();
		} else if (_currentAction == SINGLE_SHOOT_ACTION) {
			// single shoot
			this.SingleShootAction();
		} else if (_currentAction == HOLD_SHOOT_ACTION) {
			// hold shoot
			this.HoldShootAction();
		} else if (_currentAction == UP_SHOOT_ACTION) {
			// up shoot
			this.UpShootAction();
		} else {
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
	}
	/// <summary>
	/// Returns to idle: not moving, angle 0 on the left side and 180 otherwise, weapon buttons
	/// released, no slot selected.
	/// </summary>
	private void ClearAction() {
		_currentAction = NULL_ACTION;
		_isMoving = false;
		if (_onLeft) {
			_moveAngle = 0;
		} else {
			_moveAngle = 180;
		}
		_buttonStates = new int[]
		{
			GlobalVars.BUTTON_INACTIVE, // the first is affect item
			GlobalVars.BUTTON_UP,
			GlobalVars.BUTTON_UP,
			GlobalVars.BUTTON_UP,
		};
		_selectedWeaponStateID = -1;
		_targetShootAmmoLeft = 99999;
	}
	private void UpdateMove(Vector3 targetPos) {
		// move 
		var player = MonoBasicLevel.levelManager.GetPlayerManager().GetPlayerByRuntimeID(_runtimeID);
		var playerPos = player.GetPosition();
		var diffZ = targetPos.z - playerPos.z;
		var diffX = targetPos.x - playerPos.x;
		_isMoving = true;
		// Angle in whole degrees from atan2 on the x-z offset, from -180 to 180. A target at +x
		// gives 0, at +z gives 90, and at -x gives 180.
		_moveAngle = (int)(Mathf.Atan2(diffZ, diffX) * Mathf.Rad2Deg);
	}
	private void SingleShootAction() {
		if (_selectedWeaponStateID < 0) {
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		// Alternates press and release across calls, so each shot takes two frames. The ammo check
		// happens only on release frames, before pressing again.
		if (_buttonStates[_selectedWeaponStateID + 1] == GlobalVars.BUTTON_DOWN) {
			// up
			_buttonStates[_selectedWeaponStateID + 1] = GlobalVars.BUTTON_UP;
		} else {
			// down
			var player = MonoBasicLevel.levelManager.GetPlayerManager().GetPlayerByRuntimeID(_runtimeID);
			var states = player.GetAllWeaponStates();
			if (states[_selectedWeaponStateID].GetAmmo() <= _targetShootAmmoLeft) {
				// this round finished
				this.ClearAction();
				_finishedRound = true;
			} else {
				// single shoot over, shoot again
				_buttonStates[_selectedWeaponStateID + 1] = GlobalVars.BUTTON_DOWN;
			}
		}
	}
	private void HoldShootAction() {
		if (_selectedWeaponStateID < 0) {
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		// down
		var player = MonoBasicLevel.levelManager.GetPlayerManager().GetPlayerByRuntimeID(_runtimeID);
		var states = player.GetAllWeaponStates();
		// Keeps the button held until ammo falls to the target; ClearAction then releases it.
		if (states[_selectedWeaponStateID].GetAmmo() <= _targetShootAmmoLeft) {
			// this round finished
			this.ClearAction();
			_finishedRound = true;
		} else {
			// keep holding
			_buttonStates[_selectedWeaponStateID + 1] = GlobalVars.BUTTON_DOWN;
		}
	}
	private void UpShootAction() {
		if (_selectedWeaponStateID < 0) {
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		// down
		var player = MonoBasicLevel.levelManager.GetPlayerManager().GetPlayerByRuntimeID(_runtimeID);
		var states = player.GetAllWeaponStates();
		// Ammo is checked first. Otherwise the AI presses and starts a UP_SHOOT_DOWN_TIME
		// countdown, releases when it runs out, and presses again on the next call, giving 1.5 s
		// holds with one released frame between.
		if (states[_selectedWeaponStateID].GetAmmo() <= _targetShootAmmoLeft) {
			// this round finished
			this.ClearAction();
			_finishedRound = true;
		} else if (_buttonStates[_selectedWeaponStateID + 1] != GlobalVars.BUTTON_DOWN) {
			_buttonStates[_selectedWeaponStateID + 1] = GlobalVars.BUTTON_DOWN;
			_upShootDownTimeLeft = UP_SHOOT_DOWN_TIME;
		} else {
			if (_upShootDownTimeLeft > 0) {
				_upShootDownTimeLeft -= Time.deltaTime;
			} else {
				_buttonStates[_selectedWeaponStateID + 1] = GlobalVars.BUTTON_UP;
			}
		}
	}
	/// <summary>
	/// Heads for the first AMMO_01_TYPE good in the list. Once none remain, it walks back toward
	/// the born point and finishes the round within MOVE_RANGE of it, measured on x and z.
	/// </summary>
	private void AmmoAction() {
		var player = MonoBasicLevel.levelManager.GetPlayerManager().GetPlayerByRuntimeID(_runtimeID);
		var goods = MonoBasicLevel.levelManager.GetStaticObjectManager().GetAllGoods();
		BaseAmmo ammo = null;
		for (int i = 0; i < goods.Count; i++) {
			if (goods[i].GetTypeID() == StaticObjectData.AMMO_01_TYPE) {
				ammo = goods[i] as BaseAmmo;
				break;
			}
		}
		if (ammo != null) {
			this.UpdateMove(ammo.GetPosition());
		} else {
			if (Vector2.Distance(new Vector2(_bornPos.x, _bornPos.z),
			                     new Vector2(player.GetPosition().x, player.GetPosition().z)) > MOVE_RANGE) {
				this.UpdateMove(_bornPos);
			} else {
				this.ClearAction();
				_finishedRound = true;
			}
		}
	}
}
