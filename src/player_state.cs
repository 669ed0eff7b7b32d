/*
 * Two weapon states for a player, each driven once per frame through Core. The spray weapon heals
 * the shooter on every shot and, in PvP, can also heal the other player when they stand in front
 * of it. The throw weapon leaves the projectile to CreateThrower, which a subclass must provide.
 * In both, Core calls the base Core, stops if the level is paused, runs UpdateShoot only while
 * IsStart returns false, and then runs UpdateAnimation, which reads the _onShoot flag that
 * UpdateShoot set earlier in the same frame. InitData(grade) must fill MAX_AMMO, ATTACK and the
 * animation names before the constructor reads them.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerWithSpray : BasePlayerState {
	[NonSerialized]
	protected static int CHANGE_TO_FIST_LIMIT_TIMES = 3;
	/// <summary>
	/// True only in the frame a shot fires: UpdateShoot clears it at its start, and UpdateAnimation
	/// reads it later in the same Core call.
	/// </summary>
	protected bool _onShoot;
	protected GunFirer _gunFirer;
	protected Counter _ammo;
	/// <summary>
	/// Cooldown in seconds; it keeps counting below zero, and a shot is allowed once it is at or
	/// under zero.
	/// </summary>
	protected float _CDTimeLeft;
	protected string STANDBY_ANI;
	protected string RUN_ANI;
	protected string RUN_SHOOT;
	protected string STANDBY_SHOOT;
	protected string STANDBY_HOLD;
	protected string STANDBY_DROP;
	protected string STANDBY_HIT;
	protected string RUN_HIT;
	protected string STANDBY_READY_WEAPON;
	protected string RUN_READY_WEAPON;
	protected string DIE_ANI;
	protected int ATTACK;
	protected int MAX_AMMO;
	protected float CD;
	protected float CRITICAL_RATE;
	protected float MAX_MISS_RATE;
	protected int SHOOT_RAND_ANGLE;
	protected int SHOOT_POSITION_OFFSET_X;
	protected int SHOOT_POSITION_OFFSET_Y;
	protected float ACTIVE_RANGE;
	protected float CAMERA_SHAKE_TIME;
	protected float CAMERA_SHAKE_RANGE;
	protected Vector3 BULLET_INIT_POSITION_SHIFT;
	protected Vector2 BULLET_INIT_SPEED_X_RANGE;
	protected Vector2 BULLET_INIT_SPEED_Y_RANGE;
	protected Vector2 BULLET_INIT_SPEED_Z_RANGE;
	protected Vector2 BULLET_INIT_SCALE_RANGE;
	protected int BULLET_ROTATE_SPEED;
	protected int BULLET_HIT_GROUND_LIMITED;
	protected int _changeToFistTimeLeft;
	/// <summary>
	/// ATTACK as set by InitData, kept so SetInfiniteBuff always scales from the base and repeated
	/// buffs don't compound.
	/// </summary>
	protected int _baseAttack;
	public PlayerWithSpray(Animation playerAnimation, Transform playerTransform, BasicPlayer basicPlayer, GameObject gunFireView, int weaponControlID, int weaponID, int grade) : base(playerAnimation, playerTransform, basicPlayer, weaponControlID, weaponID) {
		InitData(grade);
		_onShoot = false;
		_gunFirer = new GunFirer(PlayerData.CORE_FIRE_TYPE_NUM, gunFireView, 1);
		// The +0.001f keeps float error from truncating a whole result: if MAX_AMMO 30 × AMO_RATIO
		// 1.1 comes out as 32.9999, the cast still gives 33.
		_ammo = new Counter((int)(MAX_AMMO * _basicPlayer.AMO_RATIO + 0.001f));
		_CDTimeLeft = 0;
		_changeToFistTimeLeft = CHANGE_TO_FIST_LIMIT_TIMES;
		_baseAttack = ATTACK;
		InitAnimation();
	}
	/// <summary>
	/// Hit, run-shoot and run-ready clips go on layer 1 as Additive so they overlay the running
	/// body. Standby-ready sits on layer 2. Die sits on layer 10, above all of them, with
	/// ClampForever so it holds its last frame. Reset calls this again.
	/// </summary>
	public override void InitAnimation() {
		_playerAnimation[STANDBY_SHOOT].blendMode = AnimationBlendMode.Blend;
		_playerAnimation[STANDBY_HOLD].blendMode = AnimationBlendMode.Blend;
		_playerAnimation[STANDBY_DROP].blendMode = AnimationBlendMode.Blend;
		_playerAnimation[RUN_SHOOT].layer = 1;
		_playerAnimation[RUN_SHOOT].blendMode = AnimationBlendMode.Additive;
		_playerAnimation[STANDBY_HIT].layer = 1;
		_playerAnimation[STANDBY_HIT].blendMode = AnimationBlendMode.Additive;
		_playerAnimation[STANDBY_HIT].speed = 1.5f;
		_playerAnimation[RUN_HIT].layer = 1;
		_playerAnimation[RUN_HIT].blendMode = AnimationBlendMode.Additive;
		_playerAnimation[RUN_HIT].speed = 2f;
		_playerAnimation[STANDBY_READY_WEAPON].layer = 2;
		_playerAnimation[STANDBY_READY_WEAPON].blendMode = AnimationBlendMode.Blend;
		_playerAnimation[RUN_READY_WEAPON].layer = 1;
		_playerAnimation[RUN_READY_WEAPON].time = 0.1f;
		_playerAnimation[RUN_READY_WEAPON].blendMode = AnimationBlendMode.Additive;
		_playerAnimation[DIE_ANI].wrapMode = WrapMode.ClampForever;
		_playerAnimation[DIE_ANI].layer = 10;
		_playerAnimation[DIE_ANI].blendMode = AnimationBlendMode.Blend;
		_flapEyeLeftTime = UnityEngine.Random.value * BasePlayerState.FLAP_EYE_CYCLE;
	}
	public override void Core() {
		base.Core();
		if(MonoBasicLevel.levelManager.IsPause()) {
			return;
		}
		if(!MonoBasicLevel.levelManager.IsStart()) {
			UpdateShoot();
		}
		UpdateAnimation();
		// The fire view updates on every unpaused frame, even when UpdateShoot is skipped.
		_gunFirer.Core();
	}
	public override int GetAmmoMax() {
		return _ammo.GetMaxValue();
	}
	public override int GetAmmo() {
		return _ammo.GetValue();
	}
	public override void IncreaseAmmo(int value) {
		_ammo.IncreaseValueSafe(value);
	}
	public override void IncreaseAmmoByRatio(float ratio) {
		_ammo.IncreaseRatioSafe(ratio);
	}
	public override void SetInfiniteBuff(float ammoBuff, float atkBuff) {
		// The new maximum adds the buff on top of the normal size: MAX_AMMO 20, AMO_RATIO 1,
		// ammoBuff 0.5 gives 20 + 10 = 30. ATTACK with base 10 and atkBuff 0.2 becomes 12.
		_ammo.ResetMaxValue((int)(MAX_AMMO * _basicPlayer.AMO_RATIO + MAX_AMMO * ammoBuff + 0.001f));
		ATTACK = (int)(_baseAttack * (1 + atkBuff));
	}
	protected virtual void UpdateAnimation() {
		// While dead, only the die clip and face are handled; the early return skips blinking,
		// shooting and hit reactions.
		if(_currentState == DIE) {
			if(!_playerAnimation.IsPlaying(DIE_ANI)) {
				_playerAnimation.Stop();
				_playerAnimation.Play(DIE_ANI);
				_basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_DIE_FACE_ID);
			}
			return;
		}
		if(_currentState == STANDBY) {
			// A fresh switch from running cross-fades at once. Otherwise standby is queued behind
			// the clips already playing, so a shoot, hold and drop chain finishes first.
			if(_playerAnimation.IsPlaying(RUN_ANI)) {
				_playerAnimation.CrossFade(STANDBY_ANI);
			} else {
				_playerAnimation.CrossFadeQueued(STANDBY_ANI, 0, QueueMode.CompleteOthers);
			}
		} else if(_currentState == RUN) {
			// Running cancels the standby-only overlays so they don't play under the run clip.
			if(_playerAnimation.IsPlaying(STANDBY_SHOOT)) {
				_playerAnimation.Stop(STANDBY_SHOOT);
			}
			if(_playerAnimation.IsPlaying(STANDBY_HOLD)) {
				_playerAnimation.Stop(STANDBY_HOLD);
			}
			if(_playerAnimation.IsPlaying(STANDBY_DROP)) {
				_playerAnimation.Stop(STANDBY_DROP);
			}
			if(_playerAnimation.IsPlaying(STANDBY_READY_WEAPON)) {
				_playerAnimation.Stop(STANDBY_READY_WEAPON);
			}
			_playerAnimation.CrossFade(RUN_ANI, 0);
		}
		// Blink timer: when it runs out it restarts at a random length up to FLAP_EYE_CYCLE and
		// plays one of two blink faces, the second with chance FLAP2_EYE_POSS.
		if(_flapEyeLeftTime >= 0) {
			_flapEyeLeftTime -= Time.deltaTime;
		} else {
			_flapEyeLeftTime = UnityEngine.Random.value * BasePlayerState.FLAP_EYE_CYCLE;
			if(UnityEngine.Random.value < BasePlayerState.FLAP2_EYE_POSS) {
				_basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_FLAP2_FACE_ID);
			} else {
				_basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_FLAP1_FACE_ID);
			}
		}
		// Taking damage speeds the run clip to 2.5 from 1.3. Once the standby hit clip has
		// finished one full pass (normalizedTime ≥ 1) it is stopped, so it doesn't stay on.
		if(_basicPlayer.IsUnderAttacking()) {
			_playerAnimation[RUN_ANI].speed = 2.5f;
			_basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_HIT_FACE_ID);
		} else {
			_playerAnimation[RUN_ANI].speed = 1.3f;
			if(_playerAnimation.IsPlaying(STANDBY_HIT)) {
				if(_playerAnimation[STANDBY_HIT].normalizedTime >= 1.0f) {
					_playerAnimation.Stop(STANDBY_HIT);
				}
			}
		}
		if(_onShoot) {
			if(_currentState == STANDBY) {
				// A standby shot stops everything, plays the shoot clip now, then queues hold and
				// then drop, each starting after the one before ends.
				_playerAnimation.Stop();
				_playerAnimation.CrossFadeQueued(STANDBY_SHOOT, 0, QueueMode.PlayNow);
				_playerAnimation.CrossFadeQueued(STANDBY_HOLD, 0, QueueMode.CompleteOthers);
				_playerAnimation.CrossFadeQueued(STANDBY_DROP, 0, QueueMode.CompleteOthers);
			} else if(_currentState == RUN) {
				if(_playerAnimation.IsPlaying(RUN_SHOOT)) {
					// Rewinding an already playing run-shoot clip restarts it for rapid shots
					// instead of letting the earlier one finish.
					_playerAnimation[RUN_SHOOT].time = 0;
				} else {
					_playerAnimation.Play(RUN_SHOOT);
				}
			}
		}
		if(_basicPlayer.JustOnHit()) {
			if(_currentState == STANDBY) {
				if(!_playerAnimation.IsPlaying(STANDBY_HIT)) {
					_playerAnimation.Play(STANDBY_HIT);
				}
			} else if(_currentState == RUN) {
				if(!_playerAnimation.IsPlaying(RUN_HIT)) {
					_playerAnimation.Play(RUN_HIT);
				}
			}
			_basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_HIT_FACE_ID);
		}
		// The ready flag is used up here. Because UpdateShoot runs before this in Core, a pending
		// ready flag blocks firing for that one frame.
		if(_onReadyWeapon) {
			_onReadyWeapon = false;
			if(_currentState == STANDBY) {
				if(!_playerAnimation.IsPlaying(STANDBY_READY_WEAPON)) {
					_playerAnimation.Play(STANDBY_READY_WEAPON);
				}
			} else if(_currentState == RUN) {
				if(!_playerAnimation.IsPlaying(RUN_READY_WEAPON)) {
					_playerAnimation.Play(RUN_READY_WEAPON);
				}
			}
		}
	}
	private void UpdateShoot() {
		if(_currentState == DIE) {
			return;
		}
		_CDTimeLeft -= Time.deltaTime;
		_onShoot = false;
		IController controller = _basicPlayer.GetController();
		// The fire button is looked up as the weapon's control ID plus one.
		if(controller.GetButtonStateByID(_weaponControlID + 1) == GlobalVars.BUTTON_DOWN) {
			if(_CDTimeLeft <= 0 && !_onReadyWeapon) {
				if(_ammo.IsEmpty()) {
					PlaySoundByID(WEAPON_EMPTY_SOUND);
					_basicPlayer.GetCVManager().PlayAmmoEmptySound();
					// Decrement first, then test: with a limit of 3, the third empty press
					// switches to fist and the count goes back to 3. A successful shot does not
					// reset it.
					if(--_changeToFistTimeLeft <= 0) {
						_basicPlayer.ChangeCurentWeaponStateToFist();
						_changeToFistTimeLeft = CHANGE_TO_FIST_LIMIT_TIMES;
					}
				} else {
					_CDTimeLeft = CD;
					_ammo.DecreaseValueSafe(1);
					_onShoot = true;
					if(_basicPlayer.IsPvP()) {
						BasicPlayer target;
						// The target is always the other player: a local shooter aims at the
						// remote player, a remote shooter at the local one.
						if(_basicPlayer.IsLocal()) {
							target = MonoBasicLevel.levelManager.GetRemotePlayer();
						} else {
							target = MonoBasicLevel.levelManager.GetPlayer();
						}
						if(!target.IsDied()) {
							// The range circle is centred two thirds of ACTIVE_RANGE ahead in the
							// facing direction. With ACTIVE_RANGE 3 the centre is 2 units ahead,
							// so along x the heal reaches 5 units in front and 1 unit behind.
							if(Vector3.Distance(_basicPlayer.GetPosition() + (_basicPlayer.IsFaceLeft() ? -1 : 1) * new Vector3(2 * ACTIVE_RANGE / 3, 0, 0), target.GetPosition()) < ACTIVE_RANGE) {
								// Only the server applies the heal. If the shooter is the server's
								// own player, the target is remote, so the amount goes to the
								// others by RPC. Otherwise the target is the server's player and
								// is healed directly. Clients only show the particle.
								if(Network.isServer) {
									target.ShowMedicParticle();
									if(_basicPlayer.IsLocal()) {
										float p_value = ATTACK * _basicPlayer.BIG_SUPPLY_RATIO;
										MonoBasicLevel.levelManager.GetLocalNetworkView().RPC("NotifyClientSprayHealed", RPCMode.Others, p_value);
									} else {
										target.IncreaseHPByValue(ATTACK * _basicPlayer.BIG_SUPPLY_RATIO);
									}
								} else {
									target.ShowMedicParticle();
								}
							}
						}
					}
					// The shooter heals themselves on every shot, in PvP or not, by ATTACK ×
					// BIG_SUPPLY_RATIO.
					_basicPlayer.IncreaseHPByValue(ATTACK * _basicPlayer.BIG_SUPPLY_RATIO);
					_basicPlayer.ShowMedicParticle();
					ShowGunFireEffect(_basicPlayer.IsFaceLeft());
					PlaySoundByID(WEAPON_FIRE_SOUND);
				}
			}
		}
	}
	private void ShowGunFireEffect(bool attackFaceLeft) {
		// Smoke is placed at the player's transform and faces by the player's current facing.
		MonoBasicLevel.levelManager.GetParticleManager().ActSpraySmoke(_playerTransform.position, _basicPlayer.IsFaceLeft());
		MonoBasicLevel.levelManager.GetMainCamera().ActShakeEffect(CAMERA_SHAKE_TIME, CAMERA_SHAKE_RANGE);
	}
	/// <summary>
	/// Clears the cooldown, reapplies the clip settings and resets the fire view. Ammo and the
	/// empty-press count are kept.
	/// </summary>
	public override void Reset(Vector3 pos, bool isFaceLeft) {
		base.Reset(pos, isFaceLeft);
		_CDTimeLeft = 0;
		InitAnimation();
		_gunFirer.Reset();
	}
	public override void SetDied() {
		base.SetDied();
		// Runs the animation update at once so the die clip and face start without waiting for the
		// next Core.
		UpdateAnimation();
	}
	/// <summary>
	/// While inactive, only the fire view keeps updating.
	/// </summary>
	public override void InactiveUpdate() {
		_gunFirer.Core();
	}
}

[Serializable]
public class PlayerWithThrow : BasePlayerState {
	[NonSerialized]
	protected static int CHANGE_TO_FIST_LIMIT_TIMES = 3;
	[NonSerialized]
	protected static float TO_THROW_EMPTY_TIME_LEFT = 0.001f;
	protected bool _onShoot;
	protected Counter _ammo;
	protected float _CDTimeLeft;
	protected string STANDBY_ANI;
	protected string RUN_ANI;
	protected string RUN_SHOOT;
	protected string STANDBY_SHOOT;
	protected string STANDBY_HIT;
	protected string RUN_HIT;
	protected string STANDBY_READY_WEAPON;
	protected string RUN_READY_WEAPON;
	protected string DIE_ANI;
	protected int ATTACK;
	protected int MAX_AMMO;
	protected float CD;
	protected float CRITICAL_RATE;
	protected float MAX_MISS_RATE;
	protected int SHOOT_RAND_ANGLE;
	protected int SHOOT_POSITION_OFFSET_X;
	protected int SHOOT_POSITION_OFFSET_Y;
	protected float CAMERA_SHAKE_TIME;
	protected float CAMERA_SHAKE_RANGE;
	protected Vector3 BULLET_INIT_POSITION_SHIFT;
	protected Vector2 BULLET_INIT_SPEED_X_RANGE;
	protected Vector2 BULLET_INIT_SPEED_Y_RANGE;
	protected Vector2 BULLET_INIT_SPEED_Z_RANGE;
	protected Vector2 BULLET_INIT_SCALE_RANGE;
	protected int BULLET_ROTATE_SPEED;
	protected int BULLET_HIT_GROUND_LIMITED;
	protected int _changeToFistTimeLeft;
	/// <summary>
	/// Counts down to projectile creation. Any positive value means a throw is still pending.
	/// </summary>
	protected float _toThrowEmptyTimeLeft;
	protected int _baseAttack;
	public PlayerWithThrow(Animation playerAnimation, Transform playerTransform, BasicPlayer basicPlayer, GameObject gunFireView, int weaponControlID, int weaponID, int grade) : base(playerAnimation, playerTransform, basicPlayer, weaponControlID, weaponID) {
		InitData(grade);
		_onShoot = false;
		_ammo = new Counter((int)(MAX_AMMO * _basicPlayer.AMO_RATIO + 0.001f));
		_CDTimeLeft = 0;
		_changeToFistTimeLeft = CHANGE_TO_FIST_LIMIT_TIMES;
		_toThrowEmptyTimeLeft = 0;
		_baseAttack = ATTACK;
		InitAnimation();
	}
	public override void InitAnimation() {
		_playerAnimation[STANDBY_SHOOT].blendMode = AnimationBlendMode.Blend;
		_playerAnimation[RUN_SHOOT].layer = 1;
		_playerAnimation[RUN_SHOOT].blendMode = AnimationBlendMode.Additive;
		_playerAnimation[STANDBY_HIT].layer = 1;
		_playerAnimation[STANDBY_HIT].blendMode = AnimationBlendMode.Additive;
		_playerAnimation[STANDBY_HIT].speed = 1.5f;
		_playerAnimation[RUN_HIT].layer = 1;
		_playerAnimation[RUN_HIT].blendMode = AnimationBlendMode.Additive;
		_playerAnimation[RUN_HIT].speed = 2f;
		_playerAnimation[STANDBY_READY_WEAPON].layer = 2;
		_playerAnimation[STANDBY_READY_WEAPON].blendMode = AnimationBlendMode.Blend;
		_playerAnimation[RUN_READY_WEAPON].layer = 1;
		_playerAnimation[RUN_READY_WEAPON].time = 0.1f;
		_playerAnimation[RUN_READY_WEAPON].blendMode = AnimationBlendMode.Additive;
		_playerAnimation[DIE_ANI].wrapMode = WrapMode.ClampForever;
		_playerAnimation[DIE_ANI].layer = 10;
		_playerAnimation[DIE_ANI].blendMode = AnimationBlendMode.Blend;
		_flapEyeLeftTime = UnityEngine.Random.value * BasePlayerState.FLAP_EYE_CYCLE;
	}
	public override void Core() {
		base.Core();
		if(MonoBasicLevel.levelManager.IsPause()) {
			return;
		}
		if(!MonoBasicLevel.levelManager.IsStart()) {
			UpdateShoot();
		}
		UpdateAnimation();
	}
	public override int GetAmmoMax() {
		return _ammo.GetMaxValue();
	}
	public override int GetAmmo() {
		return _ammo.GetValue();
	}
	public override void IncreaseAmmo(int value) {
		_ammo.IncreaseValueSafe(value);
	}
	public override void IncreaseAmmoByRatio(float ratio) {
		_ammo.IncreaseRatioSafe(ratio);
	}
	public override void SetInfiniteBuff(float ammoBuff, float atkBuff) {
		_ammo.ResetMaxValue((int)(MAX_AMMO * _basicPlayer.AMO_RATIO + MAX_AMMO * ammoBuff + 0.001f));
		ATTACK = (int)(_baseAttack * (1 + atkBuff));
	}
	protected virtual void UpdateAnimation() {
		if(_currentState == DIE) {
			if(!_playerAnimation.IsPlaying(DIE_ANI)) {
				_playerAnimation.Stop();
				_playerAnimation.Play(DIE_ANI);
				_basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_DIE_FACE_ID);
			}
			return;
		}
		if(_currentState == STANDBY) {
			if(_playerAnimation.IsPlaying(RUN_ANI)) {
				_playerAnimation.CrossFade(STANDBY_ANI);
			} else {
				_playerAnimation.CrossFadeQueued(STANDBY_ANI, 0, QueueMode.CompleteOthers);
			}
		} else if(_currentState == RUN) {
			if(_playerAnimation.IsPlaying(STANDBY_SHOOT)) {
				_playerAnimation.Stop(STANDBY_SHOOT);
			}
			if(_playerAnimation.IsPlaying(STANDBY_READY_WEAPON)) {
				_playerAnimation.Stop(STANDBY_READY_WEAPON);
			}
			_playerAnimation.CrossFade(RUN_ANI, 0);
		}
		if(_flapEyeLeftTime >= 0) {
			_flapEyeLeftTime -= Time.deltaTime;
		} else {
			_flapEyeLeftTime = UnityEngine.Random.value * BasePlayerState.FLAP_EYE_CYCLE;
			if(UnityEngine.Random.value < BasePlayerState.FLAP2_EYE_POSS) {
				_basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_FLAP2_FACE_ID);
			} else {
				_basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_FLAP1_FACE_ID);
			}
		}
		if(_basicPlayer.IsUnderAttacking()) {
			_playerAnimation[RUN_ANI].speed = 2.5f;
			_basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_HIT_FACE_ID);
		} else {
			_playerAnimation[RUN_ANI].speed = 1.3f;
			if(_playerAnimation.IsPlaying(STANDBY_HIT)) {
				if(_playerAnimation[STANDBY_HIT].normalizedTime >= 1.0f) {
					_playerAnimation.Stop(STANDBY_HIT);
				}
			}
		}
		if(_onShoot) {
			if(_currentState == STANDBY) {
				_playerAnimation.Stop();
				// A standby throw plays its single shoot clip at once. There is no hold or drop
				// chain here.
				_playerAnimation.CrossFade(STANDBY_SHOOT, 0);
			} else if(_currentState == RUN) {
				if(_playerAnimation.IsPlaying(RUN_SHOOT)) {
					_playerAnimation[RUN_SHOOT].time = 0;
				} else {
					_playerAnimation.Play(RUN_SHOOT);
				}
			}
		}
		if(_basicPlayer.JustOnHit()) {
			if(_currentState == STANDBY) {
				if(!_playerAnimation.IsPlaying(STANDBY_HIT)) {
					_playerAnimation.Play(STANDBY_HIT);
				}
			} else if(_currentState == RUN) {
				if(!_playerAnimation.IsPlaying(RUN_HIT)) {
					_playerAnimation.Play(RUN_HIT);
				}
			}
			_basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_HIT_FACE_ID);
		}
		if(_onReadyWeapon) {
			_onReadyWeapon = false;
			if(_currentState == STANDBY) {
				if(!_playerAnimation.IsPlaying(STANDBY_READY_WEAPON)) {
					_playerAnimation.Play(STANDBY_READY_WEAPON);
				}
			} else if(_currentState == RUN) {
				if(!_playerAnimation.IsPlaying(RUN_READY_WEAPON)) {
					_playerAnimation.Play(RUN_READY_WEAPON);
				}
			}
		}
	}
	private void UpdateShoot() {
		if(_currentState == DIE) {
			return;
		}
		_CDTimeLeft -= Time.deltaTime;
		_onShoot = false;
		IController controller = _basicPlayer.GetController();
		if(controller.GetButtonStateByID(_weaponControlID + 1) == GlobalVars.BUTTON_DOWN) {
			if(_CDTimeLeft <= 0 && !_onReadyWeapon) {
				if(_ammo.IsEmpty()) {
					PlaySoundByID(WEAPON_EMPTY_SOUND);
					_basicPlayer.GetCVManager().PlayAmmoEmptySound();
					if(--_changeToFistTimeLeft <= 0) {
						_basicPlayer.ChangeCurentWeaponStateToFist();
						_changeToFistTimeLeft = CHANGE_TO_FIST_LIMIT_TIMES;
					}
				} else {
					_CDTimeLeft = CD;
					_ammo.DecreaseValueSafe(1);
					_onShoot = true;
					// The timer is armed here, and the countdown below runs later in the same
					// call. At a deltaTime of 0.016, 0.001 − 0.016 is already below zero, so
					// CreateThrower runs in this same frame, before UpdateAnimation.
					_toThrowEmptyTimeLeft = TO_THROW_EMPTY_TIME_LEFT;
					PlaySoundByID(WEAPON_FIRE_SOUND);
				}
			}
		}
		// The countdown runs whether or not the button is held, so a pending throw still fires
		// after the button is released.
		if(_toThrowEmptyTimeLeft > 0) {
			_toThrowEmptyTimeLeft -= Time.deltaTime;
			if(_toThrowEmptyTimeLeft <= 0) {
				CreateThrower();
			}
		}
	}
	/// <summary>
	/// Must be overridden. With this base version, the first throw raises an exception from inside
	/// UpdateShoot.
	/// </summary>
	protected virtual void CreateThrower() {
		throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
	}
	/// <summary>
	/// Clears the cooldown and reapplies the clip settings. A pending _toThrowEmptyTimeLeft is left
	/// as it is.
	/// </summary>
	public override void Reset(Vector3 pos, bool isFaceLeft) {
		base.Reset(pos, isFaceLeft);
		_CDTimeLeft = 0;
		InitAnimation();
	}
	public override void SetDied() {
		base.SetDied();
		UpdateAnimation();
	}
}
