/*
 * Configures the Autogun_D weapon on top of PlayerWithAutogun: InitData sets minigun clip names
 * and Autogun_D_Data stats, and UpdateAnimation, after the base update, animates the weapon by
 * rewriting four UV entries of the player's skin mesh. While shooting, the weapon UVs alternate
 * every 0.03 s between the role's regular weapon UVs and a second set. After shooting stops they
 * keep alternating for EXIST_TIME at a growing interval, then settle on the regular set.
 * _existTimeLeft doubles as a state flag through sentinel values, which InitAnimation sets to the
 * idle state.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerWithAutogun_D : PlayerWithAutogun
{
    /// <summary>
    /// Countdown to the next UV swap; each swap resets it to at least UV_SWITCH_TIME.
    /// </summary>
    private float _uvSwitchTimeLeft;
    /// <summary>
    /// True while the second UV set is on the mesh, so the next swap writes the regular set.
    /// </summary>
    private bool _uvSide;
    private static float UV_SWITCH_TIME = 0.03f;
    private static float EXIST_TIME = 1.0f;
    /// <summary>
    /// Spin-down seconds left, or -9999999 while shooting, or -9999998 after InitAnimation, meaning
    /// idle with no spin-down pending.
    /// </summary>
    private float _existTimeLeft;
    private RoleTexture _roleTexture;

    // grade picks the per-grade entries of Autogun_D_Data.
    public PlayerWithAutogun_D(Animation playerAnimation, Transform playerTransform, BasicPlayer basicPlayer, GameObject gunFireView, int weaponControlID, int grade, RoleTexture roleTexture)
        : base(playerAnimation, playerTransform, basicPlayer, gunFireView, weaponControlID, WeaponGeneralLogicData.AUTOGUN_D, grade)
    {
        _roleTexture = roleTexture;
    }

    protected override void InitData(int grade)
    {
        STANDBY_ANI = "MinigunStandby";
        RUN_ANI = "MinigunRun";
        RUN_SHOOT = "MinigunRunShoot";
        STANDBY_SHOOT = "MinigunStandbyShoot";
        STANDBY_SHOOT_ONCE = "MinigunStandbyShootOnce";
        STANDBY_HOLD = "MinigunStandbyHold";
        STANDBY_DROP = "MinigunStandbyDrop";
        STANDBY_HIT = "MinigunStandbyHit";
        RUN_HIT = "MinigunRunHit";
        STANDBY_READY_WEAPON = "MinigunStandbyReady";
        RUN_READY_WEAPON = "MinigunRunReady";
        DIE_ANI = "MinigunDie";

        // ATTACK, MAX_AMMO and CD are arrays indexed by grade; the remaining stats are single
        // values shared by all grades.
        ATTACK = Autogun_D_Data.ATTACK[grade];
        MAX_AMMO = Autogun_D_Data.MAX_AMMO[grade];
        CD = Autogun_D_Data.CD[grade];
        ANIMATION_CD = Autogun_D_Data.ANIMATION_CD;
        CRITICAL_RATE = Autogun_D_Data.CRITICAL_RATE;
        MAX_MISS_RATE = Autogun_D_Data.MAX_MISS_RATE;
        SHOOT_RAND_ANGLE = Autogun_D_Data.SHOOT_RAND_ANGLE;
        CAMERA_SHAKE_TIME = Autogun_D_Data.CAMERA_SHAKE_TIME;
        CAMERA_SHAKE_RANGE = Autogun_D_Data.CAMERA_SHAKE_RANGE;
        BULLET_INIT_POSITION_SHIFT = Autogun_D_Data.BULLET_INIT_POSITION_SHIFT;
        BULLET_INIT_SPEED_X_RANGE = Autogun_D_Data.BULLET_INIT_SPEED_X_RANGE;
        BULLET_INIT_SPEED_Y_RANGE = Autogun_D_Data.BULLET_INIT_SPEED_Y_RANGE;
        BULLET_INIT_SPEED_Z_RANGE = Autogun_D_Data.BULLET_INIT_SPEED_Z_RANGE;
        BULLET_INIT_SCALE_RANGE = Autogun_D_Data.BULLET_INIT_SCALE_RANGE;
        BULLET_ROTATE_SPEED = Autogun_D_Data.BULLET_ROTATE_SPEED;
        BULLET_HIT_GROUND_LIMITED = Autogun_D_Data.BULLET_HIT_GROUND_LIMITED;
        // muzzle flash: ahead of and above the player's origin
        SHOOT_POSITION_OFFSET_X = 110;
        SHOOT_POSITION_OFFSET_Y = 95;
    }

    protected override void UpdateAnimation()
    {
        base.UpdateAnimation();
        if (_isShooting)
        {
            UpdateWeaponUV();
            _existTimeLeft = -9999999;
        }
        else
        {
            // The first frame after shooting stops still holds the shooting sentinel, which starts
            // the EXIST_TIME countdown.
            if (_existTimeLeft == -9999999)
            {
                _existTimeLeft = EXIST_TIME;
            }
            if (_existTimeLeft >= 0)
            {
                _existTimeLeft -= Time.deltaTime;
                UpdateWeaponUV();
            }
            else if (_existTimeLeft != -9999999 && _uvSide)
            {
                // Countdown over with the second set showing: zeroing the timer forces one last
                // swap, which writes the regular set.
                _uvSwitchTimeLeft = 0;
                UpdateWeaponUV();
                _uvSide = false;
            }
        }

    }

    protected virtual void UpdateWeaponUV()
    {
        if (_uvSwitchTimeLeft >= 0)
        {
            _uvSwitchTimeLeft -= Time.deltaTime;
            if (_uvSwitchTimeLeft < 0)
            {
                _uvSwitchTimeLeft = UV_SWITCH_TIME;
                if (_existTimeLeft > 0)
                {
                    // The interval grows during spin-down: 0.6 s in gives 0.03 + 0.6 * 0.05 = 0.06
                    // s, and near the end about 0.08 s.
                    _uvSwitchTimeLeft += (EXIST_TIME - _existTimeLeft) * 0.05f;
                }
                GameObject playerGameObject = _playerTransform.gameObject;
                Mesh playerMesh = (playerGameObject.transform.FindChild("Player_Skin").renderer as SkinnedMeshRenderer).sharedMesh;
                // The copied uv array is edited and assigned back to the shared mesh, changing it
                // for every renderer using that mesh; the four entries start at the weapon's
                // texture slot times 4.
                Vector2[] uv = playerMesh.uv;
                for (int i = 0; i < 4; ++i)
                {
                    if (_uvSide)
                    {
                        uv[WeaponGeneralLogicData.WEAPON_TEXTURE_ID[_weaponID] * 4 + i] = _roleTexture.WEAPON_TEXTURE_UV[_weaponID * 4 + i];
                    }
                    else
                    {
                        uv[WeaponGeneralLogicData.WEAPON_TEXTURE_ID[_weaponID] * 4 + i] = _roleTexture.AUTOGUN_D_SECOND_TEXTURE_UV[i];
                    }
                }
                _uvSide = !_uvSide;
                (playerGameObject.transform.FindChild("Player_Skin").renderer as SkinnedMeshRenderer).sharedMesh.uv = uv;
            }
        }
    }

    public override void InitAnimation()
    {
        base.InitAnimation();
        _existTimeLeft = -9999998;
    }
}
