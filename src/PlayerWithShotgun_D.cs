/*
 * Resolves each shotgun shot instantly along a line. InitData loads the animation names and the
 * Shotgun_D_Data stats for one grade. UpdateShoot counts down the cooldown, checks ammo and the
 * trigger, and on a shot rolls a spread angle. It then gathers the nearest enemy player, NPC,
 * container, barrier and defend target on that line, keeps whichever lies nearest along x, and
 * resolves miss, critical and damage against it. A PNERTRATE_RATIO roll can replace that single
 * hit with a pass that strikes every NPC and container on the line. ShowGunFireEffect then draws
 * the flash, shakes the camera and ejects a shell.
 */
using UnityEngine;
using System.Collections.Generic;
using BasicLevelDefs;

[System.Serializable]
public class PlayerWithShotgun_D : PlayerWithShotgun
{
	/// <summary>
	/// Probability compared against Random.value. It is rolled once for each landed NPC, container
	/// or defend-target shot, and a success hands all damage to the line-wide pass at the end of
	/// UpdateShoot.
	/// </summary>
	protected float PNERTRATE_RATIO;

	// grade picks the per-grade entries of Shotgun_D_Data.
	public PlayerWithShotgun_D(Animation playerAnimation, Transform playerTransform, BasicPlayer basicPlayer, GameObject gunFireView, int weaponControlID, int grade)
		: base(playerAnimation, playerTransform, basicPlayer, gunFireView, weaponControlID, WeaponGeneralLogicData.SHOTGUN_D, grade)
	{
	}

	/// <summary>
	/// Only ATTACK, MAX_AMMO and CD are read per grade, so grade must be a valid index into those
	/// three tables; every other stat is shared by all grades.
	/// </summary>
	protected override void InitData(int grade)
	{
		STANDBY_ANI = "ShotgunStandby";
		RUN_ANI = "ShotgunRun";
		RUN_SHOOT = "ShotgunRunShoot";
		STANDBY_SHOOT = "ShotgunStandbyShoot";
		STANDBY_SHOOT_FOR_RUN = "ShotgunStandbyShootForRun";
		STANDBY_DROP = "ShotgunStandbyDrop";
		STANDBY_HIT = "ShotgunStandbyHit";
		RUN_HIT = "ShotgunRunHit";
		STANDBY_READY_WEAPON = "ShotgunStandbyReady";
		RUN_READY_WEAPON = "ShotgunRunReady";
		DIE_ANI = "ShotgunDie";

		ATTACK = Shotgun_D_Data.ATTACK[grade];
		MAX_AMMO = Shotgun_D_Data.MAX_AMMO[grade];
		CD = Shotgun_D_Data.CD[grade];
		CRITICAL_RATE = Shotgun_D_Data.CRITICAL_RATE;
		MAX_MISS_RATE = Shotgun_D_Data.MAX_MISS_RATE;
		SHOOT_FAN_ANGLE = Shotgun_D_Data.SHOOT_FAN_ANGLE;
		SHOOT_RAND_ANGLE = Shotgun_D_Data.SHOOT_RAND_ANGLE;
		SHOOT_LINE_NUM = Shotgun_D_Data.SHOOT_LINE_NUM;
		RETREAT_DISTANCE = Shotgun_D_Data.RETREAT_DISTANCE;
		CAMERA_SHAKE_TIME = Shotgun_D_Data.CAMERA_SHAKE_TIME;
		CAMERA_SHAKE_RANGE = Shotgun_D_Data.CAMERA_SHAKE_RANGE;
		BULLET_INIT_POSITION_SHIFT = Shotgun_D_Data.BULLET_INIT_POSITION_SHIFT;
		BULLET_INIT_SPEED_X_RANGE = Shotgun_D_Data.BULLET_INIT_SPEED_X_RANGE;
		BULLET_INIT_SPEED_Y_RANGE = Shotgun_D_Data.BULLET_INIT_SPEED_Y_RANGE;
		BULLET_INIT_SPEED_Z_RANGE = Shotgun_D_Data.BULLET_INIT_SPEED_Z_RANGE;
		BULLET_INIT_SCALE_RANGE = Shotgun_D_Data.BULLET_INIT_SCALE_RANGE;
		BULLET_ROTATE_SPEED = Shotgun_D_Data.BULLET_ROTATE_SPEED;
		BULLET_HIT_GROUND_LIMITED = Shotgun_D_Data.BULLET_HIT_GROUND_LIMITED;
		PNERTRATE_RATIO = Shotgun_D_Data.PNERTRATE_RATIO;
		// muzzle flash: ahead of and above the player's origin
		SHOOT_POSITION_OFFSET_X = 110;
		SHOOT_POSITION_OFFSET_Y = 90;
	}

	/// <summary>
	/// The cooldown drops by Time.deltaTime on each call. _onShoot is cleared first, so it is true
	/// only on a call that actually fires.
	/// </summary>
	protected override void UpdateShoot()
	{
		// A dead player neither fires nor counts down the cooldown.
		if (_currentState == BasePlayerState.DIE)
		{
			return;
		}
		_CDTimeLeft -= Time.deltaTime;
		_onShoot = false;
		IController _control = _basicPlayer.GetController();
		// Fires only when the weapon's button (_weaponControlID + 1) reports BUTTON_DOWN, the
		// cooldown has run out and the weapon is not being readied.
		if (_control.GetButtonStateByID(_weaponControlID + 1) == GlobalVars.BUTTON_DOWN && _CDTimeLeft <= 0 && !_onReadyWeapon)
		{
			if (_ammo.IsEmpty())
			{
				PlaySoundByID(WEAPON_EMPTY_SOUND);
				_basicPlayer.GetCVManager().PlayAmmoEmptySound();
				// Each dry pull lowers the counter; when it reaches zero the player switches to
				// fists and the counter is reset to CHANGE_TO_FIST_LIMIT_TIMES.
				_changeToFistTimeLeft -= 1;
				if (_changeToFistTimeLeft <= 0)
				{
					_basicPlayer.ChangeCurentWeaponStateToFist();
					_changeToFistTimeLeft = CHANGE_TO_FIST_LIMIT_TIMES;
				}
			}
			else
			{
				// The cooldown restarts and a shell is spent before the hit is resolved, so a
				// missed shot still costs ammo.
				_CDTimeLeft = CD;
				_ammo.DecreaseValueSafe(1);
				_onShoot = true;
				// Spread is drawn from ±SHOOT_RAND_ANGLE degrees. The Z_Y_RATIO-scaled copy is
				// used only to draw the flash.
				float _randRadian = Random.Range(-SHOOT_RAND_ANGLE, SHOOT_RAND_ANGLE) * Mathf.Deg2Rad;
				float _randRadianScale = _randRadian * LevelConstants.Z_Y_RATIO;
				if (_basicPlayer.IsFaceLeft())
				{
					// Facing left mirrors the angle across the vertical axis and keeps the sign of
					// its z part: 0.1 becomes π − 0.1 ≈ 3.04 and −0.1 becomes about −3.04. An
					// angle of 0 goes to −π, whose cosine is still −1.
					if (_randRadian > 0)
					{
						_randRadian = Mathf.PI - _randRadian;
						_randRadianScale = Mathf.PI - _randRadianScale;
					}
					else
					{
						_randRadian = -Mathf.PI - _randRadian;
						_randRadianScale = -Mathf.PI - _randRadianScale;
					}
				}
				BasicPlayer _enemyPlayer = null;
				// Other players are candidates only in PvP with friendly fire on; otherwise
				// _enemyPlayer stays null and its check below is skipped.
				if (_basicPlayer.IsPvP() && MonoBasicLevel.levelManager.GetFrindlyFire())
				{
					_enemyPlayer = NearestEnemyOnShootLine(_randRadian);
				}
				BaseNPC _npc = NearestNPCOnShootLine(_randRadian);
				BaseContainer _container = NearestContainerOnShootLine(_randRadian);
				BaseBarrier _barrier = NearestBarrierOnShootLine(_randRadian);
				DefendTarget _defendTarget = NearestDefendTargetOnShootLine(_randRadian);
				// Reach is two screen widths, signed by facing. It is also the flash length
				// whenever no target is hit.
				float _shootDistance = GlobalVars.GetScreenWidth() * 2;
				if (_basicPlayer.IsFaceLeft())
				{
					_shootDistance = -_shootDistance;
				}
				// Offset from the player to the end of a full-reach shot along the spread angle,
				// with y taken from z through Z_Y_RATIO. A landed hit later replaces it with the
				// offset to the target.
				Vector3 _relativePos = new Vector3();
				_relativePos = _playerTransform.position;
				_relativePos.x += Mathf.Abs(_shootDistance) * Mathf.Cos(_randRadian);
				_relativePos.z += Mathf.Abs(_shootDistance) * Mathf.Sin(_randRadian);
				_relativePos.y = _relativePos.z * LevelConstants.Z_Y_RATIO;
				_relativePos -= _playerTransform.position;
				
				// _destPosition starts at the reach limit, and each candidate at least as near
				// along x replaces it, so the nearest wins. On an x tie the later check wins, in
				// the order enemy player, NPC, container, barrier, defend target. For example,
				// facing right with an NPC and a container both at x = 300, the container is
				// chosen.
				int _forAttackType = (int)ForAttackType.NONE;
				Vector3 _destPosition = _basicPlayer.GetPosition();
				_destPosition.x += _shootDistance;
				
				if (_enemyPlayer != null)
				{
					if ((_basicPlayer.IsFaceLeft() && _enemyPlayer.GetPosition().x >= _destPosition.x) || (!_basicPlayer.IsFaceLeft() && _enemyPlayer.GetPosition().x <= _destPosition.x))
					{
						_destPosition = _enemyPlayer.GetPosition();
						_forAttackType = (int)ForAttackType.ENEMY_PLAYER;
					}
				}
				
				if (_npc != null)
				{
					if ((_basicPlayer.IsFaceLeft() && _npc.GetPosition().x >= _destPosition.x) || (!_basicPlayer.IsFaceLeft() && _npc.GetPosition().x <= _destPosition.x))
					{
						_destPosition = _npc.GetPosition();
						_forAttackType = (int)ForAttackType.NPC;
					}
				}
				
				if (_container != null)
				{
					if ((_basicPlayer.IsFaceLeft() && _container.GetPosition().x >= _destPosition.x) || (!_basicPlayer.IsFaceLeft() && _container.GetPosition().x <= _destPosition.x))
					{
						_destPosition = _container.GetPosition();
						_forAttackType = (int)ForAttackType.CONTAINER;
					}
				}
				
				if (_barrier != null)
				{
					if ((_basicPlayer.IsFaceLeft() && _barrier.GetPosition().x >= _destPosition.x) || (!_basicPlayer.IsFaceLeft() && _barrier.GetPosition().x <= _destPosition.x))
					{
						_destPosition = _barrier.GetPosition();
						_forAttackType = (int)ForAttackType.BARRIER;
					}
				}
				
				if (_defendTarget != null)
				{
					if ((_basicPlayer.IsFaceLeft() && _defendTarget.GetPosition().x >= _destPosition.x) || (!_basicPlayer.IsFaceLeft() && _defendTarget.GetPosition().x <= _destPosition.x))
					{
						_destPosition = _defendTarget.GetPosition();
						_forAttackType = (int)ForAttackType.DEFEND_TARGET;
					}
				}
				
				bool _isMiss = true;
				bool _isCritical = false;
				bool _neverPenetrate = false;
				bool _slowDown = false;
				float _missingDistance = 0.0f;
				
				// With no target (NONE) nothing is damaged and the flash runs to full reach.
				switch (_forAttackType)
				{
				// Enemy players get no miss roll and no penetration roll, and a critical doubles
				// the damage. _isMiss stays true, so the flash still uses full reach.
				case (int)ForAttackType.ENEMY_PLAYER:
					if (IsCritical(CRITICAL_RATE))
					{
						_enemyPlayer.BeAttack(ATTACK * 2 * _basicPlayer.ATTACK_RATIO);
					}
					else
					{
						_enemyPlayer.BeAttack(ATTACK * _basicPlayer.ATTACK_RATIO);
					}
					break;
				case (int)ForAttackType.NPC:
					// Signed x offset to the target. Its sign gives the side flag for BeHit (true
					// when the target is left of the player), and it is also passed to IsMissing.
					// Zero becomes ±1 by facing so the side is always defined.
					_missingDistance = _npc.GetPosition().x - _playerTransform.position.x;
					if (_missingDistance == 0)
					{
						if (_basicPlayer.IsFaceLeft())
						{
							_missingDistance = -1;
						}
						else
						{
							_missingDistance = 1;
						}
					}
					if (!IsMissing(_missingDistance, MAX_MISS_RATE))
					{
						_isMiss = false;
						_relativePos = _npc.GetPosition() - _playerTransform.position;
						_shootDistance = _missingDistance;
						if (IsCritical(CRITICAL_RATE))
						{
							_isCritical = true;
							// A successful roll breaks out of the switch before any damage, leech
							// or slow, leaving _isCritical for the line-wide pass.
							if (Random.value < PNERTRATE_RATIO)
							{
								_neverPenetrate = true;
								break;
							}
							// A critical deals twice ATTACK; both amounts are scaled by
							// ATTACK_RATIO and leeched. The slow roll is independent of the
							// critical roll.
							_npc.BeHit(_missingDistance < 0 ? true : false, ATTACK * 2 * _basicPlayer.ATTACK_RATIO, _basicPlayer);
							_basicPlayer.ActLeech(ATTACK * 2 * _basicPlayer.ATTACK_RATIO);
							if (Random.value < _basicPlayer.SLOW_NPC_DOWN_RATIO)
							{
								_npc.AddSlowBuff(_basicPlayer.SLOW_NPC_DOWN_SPEED_RATIO, _basicPlayer.CNT_RATIO);
								_slowDown = true;
							}
						}
						else
						{
							if (Random.value < PNERTRATE_RATIO)
							{
								_neverPenetrate = true;
								break;
							}
							_npc.BeHit(_missingDistance < 0 ? true : false, ATTACK * _basicPlayer.ATTACK_RATIO, _basicPlayer);
							_basicPlayer.ActLeech(ATTACK * _basicPlayer.ATTACK_RATIO);
							if (Random.value < _basicPlayer.SLOW_NPC_DOWN_RATIO)
							{
								_npc.AddSlowBuff(_basicPlayer.SLOW_NPC_DOWN_SPEED_RATIO, _basicPlayer.CNT_RATIO);
								_slowDown = true;
							}
						}
					}
					break;
				case (int)ForAttackType.CONTAINER:
					// Uses the same miss, critical and penetration rolls as the NPC branch, but
					// applies no leech or slow.
					_missingDistance = _container.GetPosition().x - _playerTransform.position.x;
					if (_missingDistance == 0)
					{
						if (_basicPlayer.IsFaceLeft())
						{
							_missingDistance = -1;
						}
						else
						{
							_missingDistance = 1;
						}
					}
					if (!IsMissing(_missingDistance, MAX_MISS_RATE))
					{
						_isMiss = false;
						_relativePos = _container.GetPosition() - _playerTransform.position;
						_shootDistance = _missingDistance;
						if (IsCritical(CRITICAL_RATE))
						{
							_isCritical = true;
							if (Random.value < PNERTRATE_RATIO)
							{
								_neverPenetrate = true;
								break;
							}
							_container.BeHit(_missingDistance < 0 ? true : false, ATTACK * 2 * _basicPlayer.ATTACK_RATIO);
						}
						else
						{
							if (Random.value < PNERTRATE_RATIO)
							{
								_neverPenetrate = true;
								break;
							}
							_container.BeHit(_missingDistance < 0 ? true : false, ATTACK * _basicPlayer.ATTACK_RATIO);
						}
					}
					break;
				case (int)ForAttackType.BARRIER:
				{
					// A barrier only stops the shot: a landed shot ends the flash there, with no
					// damage and no penetration roll.
					_missingDistance = _barrier.GetPosition().x - _playerTransform.position.x;
					if (_missingDistance == 0)
					{
						if (_basicPlayer.IsFaceLeft())
						{
							_missingDistance = -1;
						}
						else
						{
							_missingDistance = 1;
						}
					}
					if (!IsMissing(_missingDistance, MAX_MISS_RATE))
					{
						_isMiss = false;
						_relativePos = _barrier.GetPosition() - _playerTransform.position;
						_shootDistance = _missingDistance;
					}
					break;
				}
				case (int)ForAttackType.DEFEND_TARGET:
					_missingDistance = _defendTarget.GetPosition().x - _playerTransform.position.x;
					if (_missingDistance == 0)
					{
						if (_basicPlayer.IsFaceLeft())
						{
							_missingDistance = -1;
						}
						else
						{
							_missingDistance = 1;
						}
					}
					if (!IsMissing(_missingDistance, MAX_MISS_RATE))
					{
						_isMiss = false;
						_relativePos = _defendTarget.GetPosition() - _playerTransform.position;
						_shootDistance = _missingDistance;
						if (IsCritical(CRITICAL_RATE))
						{
							_isCritical = true;
							if (Random.value < PNERTRATE_RATIO)
							{
								_neverPenetrate = true;
								break;
							}
							_defendTarget.BeHit(ATTACK * 2 * _basicPlayer.ATTACK_RATIO);
						}
						else
						{
							if (Random.value < PNERTRATE_RATIO)
							{
								_neverPenetrate = true;
								break;
							}
							_defendTarget.BeHit(ATTACK * _basicPlayer.ATTACK_RATIO);
						}
					}
					break;
				default:
					break;
				}
				
				// Hits every NPC and container the line queries return within full reach, reusing
				// the first target's critical result.
				if (_neverPenetrate && (!_isMiss))
				{
					_shootDistance = GlobalVars.GetScreenWidth() * 2;
					if (_basicPlayer.IsFaceLeft())
					{
						_shootDistance = -_shootDistance;
					}
					List<BaseNPC> _npcList = AllNPCOnShootLine(_randRadian, _shootDistance);
					List<BaseContainer> _containerList = AllContainerOnShootLine(_randRadian, _shootDistance);
					// Leech is totalled and applied once; ATTACK 10 with a critical on three NPCs
					// leeches 60 × ATTACK_RATIO. Container hits add nothing to it.
					float _totalHP = 0;
					for (int i = 0; i < _npcList.Count; i++)
					{
						// The zero-offset adjustment is not repeated here, so an NPC at exactly
						// the player's x gets a side flag of false.
						_missingDistance = _npcList[i].GetPosition().x - _playerTransform.position.x;
						if (_isCritical)
						{
							_totalHP += ATTACK * 2;
							_npcList[i].BeHit(_missingDistance < 0 ? true : false, ATTACK * 2 * _basicPlayer.ATTACK_RATIO, _basicPlayer);
							if (_slowDown)
							{
								_npcList[i].AddSlowBuff(_basicPlayer.SLOW_NPC_DOWN_SPEED_RATIO, _basicPlayer.CNT_RATIO);
							}
						}
						else
						{
							_totalHP += ATTACK;
							_npcList[i].BeHit(_missingDistance < 0 ? true : false, ATTACK * _basicPlayer.ATTACK_RATIO, _basicPlayer);
							if (_slowDown)
							{
								_npcList[i].AddSlowBuff(_basicPlayer.SLOW_NPC_DOWN_SPEED_RATIO, _basicPlayer.CNT_RATIO);
							}
						}
					}
					_basicPlayer.ActLeech(_totalHP * _basicPlayer.ATTACK_RATIO);
					for (int i = 0; i < _containerList.Count; i++)
					{
						_missingDistance = _containerList[i].GetPosition().x - _playerTransform.position.x;
						if (_isCritical)
						{
							_containerList[i].BeHit(_missingDistance < 0 ? true : false, ATTACK * 2 * _basicPlayer.ATTACK_RATIO);
						}
						else
						{
							_containerList[i].BeHit(_missingDistance < 0 ? true : false, ATTACK * _basicPlayer.ATTACK_RATIO);
						}
					}
					ShowGunFireEffect(_randRadianScale, _shootDistance, _relativePos, _basicPlayer.IsFaceLeft());
				}
				else
				{
					ShowGunFireEffect(_randRadianScale, _shootDistance, _relativePos, _basicPlayer.IsFaceLeft());
				}
				PlaySoundByID(WEAPON_FIRE_SOUND);
			}
		}
	}
	
	/// <summary>
	/// The flash starts SHOOT_POSITION_OFFSET_X ahead of the player and SHOOT_POSITION_OFFSET_Y
	/// above; randRadian is the scaled angle from UpdateShoot.
	/// </summary>
	protected override void ShowGunFireEffect(float randRadian, float distance, Vector3 relativeTargetPos, bool attackFaceLeft)
	{
		float posX = _playerTransform.position.x;
		float posY = _playerTransform.position.y;
		float posZ = _playerTransform.position.z;
		
		if (_basicPlayer.IsFaceLeft())
		{
			posX -= SHOOT_POSITION_OFFSET_X;
		}
		else
		{
			posX += SHOOT_POSITION_OFFSET_X;
		}
		posY += SHOOT_POSITION_OFFSET_Y;
		_gunFirer.ActFlash(posX, posY, posZ, distance, randRadian, relativeTargetPos, attackFaceLeft);
		MonoBasicLevel.levelManager.GetMainCamera().ActShakeEffect(CAMERA_SHAKE_TIME, CAMERA_SHAKE_RANGE);
		
		// Vector3 is a struct, so mirroring this copy leaves BULLET_INIT_POSITION_SHIFT unchanged.
		Vector3 _bulletInitDirVec = BULLET_INIT_POSITION_SHIFT;
		if (attackFaceLeft)
		{
			_bulletInitDirVec.x = -_bulletInitDirVec.x;
		}
		
		MonoBasicLevel.levelManager.GetParticleManager().ActBulletShell(_playerTransform.position + _bulletInitDirVec, _basicPlayer.IsFaceLeft(), BULLET_INIT_SPEED_X_RANGE, BULLET_INIT_SPEED_Y_RANGE, BULLET_INIT_SPEED_Z_RANGE, BULLET_INIT_SCALE_RANGE, BULLET_ROTATE_SPEED, BULLET_HIT_GROUND_LIMITED);
	}
}
