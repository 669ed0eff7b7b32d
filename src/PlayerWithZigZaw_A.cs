/*
 * Configures one ZigZaw weapon variant and makes its weapon graphic flicker by swapping texture
 * coordinates. InitData fills the inherited animation names and stats from ZigZaw_A_Data, using
 * the grade for attack and cooldown. After each base animation update, UpdateWeaponUV counts down
 * a 0.04 second timer. When the timer expires, it swaps the weapon's four UVs on the player's
 * skinned mesh between their normal and second texture regions.
 */
using System;

//紅癲-超射線-A
[System.Serializable]
public class PlayerWithZigZaw_A : PlayerWithZigZaw
{
	[System.NonSerialized]
	private static float UV_SWITCH_TIME = 0.04f;
	/// <summary>
	/// Starts at 0, so the first update swaps at once; after that it is reset to UV_SWITCH_TIME and
	/// never stays negative, so swapping repeats for as long as UpdateAnimation runs.
	/// </summary>
	private float _uvSwitchTimeLeft;
	/// <summary>
	/// Starts false, so the first swap shows the second texture.
	/// </summary>
	private bool _uvSide;
	private RoleTexture _roleTexture;
	
	// grade picks the per-grade entries of ZigZaw_A_Data.
	public PlayerWithZigZaw_A(UnityEngine.Animation playerAnimation, UnityEngine.Transform playerTransform, BasicPlayer basicPlayer, UnityEngine.GameObject gunFireView, int weaponControlID, int grade, RoleTexture roleTexture)
		: base(playerAnimation, playerTransform, basicPlayer, gunFireView, weaponControlID, WeaponGeneralLogicData.ZIGZAW_A, grade)
	{
		_roleTexture = roleTexture;
	}

	protected override void InitData(int grade)
	{
		STANDBY_ANI = "ZigZawStandby";
		RUN_ANI = "ZigZawRun";
		RUN_SHOOT = "ZigZawRunShoot";
		STANDBY_SHOOT = "ZigZawStandbyShoot";
		STANDBY_SHOOT_ONCE = "ZigZawStandbyShootOnce";
		STANDBY_DROP = "ZigZawStandbyDrop";
		STANDBY_HIT = "ZigZawStandbyHit";
		RUN_HIT = "ZigZawRunHit";
		STANDBY_READY_WEAPON = "ZigZawStandbyReady";
		RUN_READY_WEAPON = "ZigZawRunReady";
		DIE_ANI = "ZigZawDie";

		ATTACK = ZigZaw_A_Data.ATTACK[grade];
		CD = ZigZaw_A_Data.CD[grade];
		ANIMATION_CD = ZigZaw_A_Data.ANIMATION_CD;
		CRITICAL_RATE = ZigZaw_A_Data.CRITICAL_RATE;
		MAX_MISS_RATE = ZigZaw_A_Data.MAX_MISS_RATE;
		ATTACK_RADIUS = ZigZaw_A_Data.ATTACK_RADIUS;
		CAMERA_SHAKE_TIME = ZigZaw_A_Data.CAMERA_SHAKE_TIME;
		CAMERA_SHAKE_RANGE = ZigZaw_A_Data.CAMERA_SHAKE_RANGE;
	}

	protected override void UpdateAnimation() {
		base.UpdateAnimation();
		UpdateWeaponUV();
	}
	
	protected virtual void UpdateWeaponUV() {
		if (_uvSwitchTimeLeft >= 0) {
			// Only one swap happens per call, even when a frame's deltaTime exceeds the interval.
			_uvSwitchTimeLeft -= UnityEngine.Time.deltaTime;
			if (_uvSwitchTimeLeft < 0) {
				_uvSwitchTimeLeft = UV_SWITCH_TIME;
				UnityEngine.GameObject player = _playerTransform.gameObject as UnityEngine.GameObject;
				// The uv getter returns an array copy, so it is edited and then assigned back
				// below; the change goes to the shared mesh, so every renderer using that mesh
				// sees it.
				UnityEngine.Vector2[] uv = (((player.transform.Find("Player_Skin")).renderer) as UnityEngine.SkinnedMeshRenderer).sharedMesh.uv;
				for (int i = 0; i < 4; i++) {
					if (_uvSide) {
						// The weapon's quad starts at its texture ID times 4 in the mesh UVs, and
						// its normal UVs start at the weapon ID times 4 in the role texture.
						uv[WeaponGeneralLogicData.WEAPON_TEXTURE_ID[_weaponID] * 4 + i] = _roleTexture.WEAPON_TEXTURE_UV[_weaponID * 4 + i];
					} else {
						uv[WeaponGeneralLogicData.WEAPON_TEXTURE_ID[_weaponID] * 4 + i] = _roleTexture.ZIGZAW_A_SECOND_TEXTURE_UV[i];
					}
				}
				_uvSide = !_uvSide;
				(((player.transform.Find("Player_Skin")).renderer) as UnityEngine.SkinnedMeshRenderer).sharedMesh.uv = uv;
			}
		}
	}
}
