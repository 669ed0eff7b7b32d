/*
 * Moves an arrow along x each frame with per-second damping and a minimum speed, then tests it
 * against the local player, and also the remote player in PvP levels. A hit deals damage, with
 * knockback when a retreat distance is set, and flags the arrow for removal; flying past the
 * maximum range flags it too. The arrow only flags itself, so whatever drives Core must check
 * IsToBeDestory and then call Destory.
 */
using UnityEngine;

//Long Range Attack
[System.Serializable]
public class Arrow : BaseDynamicObject
{
    [System.NonSerialized]
    private static int DYNAMIC_OBJECT_TYPE = DynamicObjectData.ARROW_TYPE;

    private bool _isToBeDestroyed;

    private float _speedX;

    private float _distanceX;

    private float _attackValue;

    //release retreat
    private float _retreatDistance;

    public Arrow(GameObject dynamicObjView, int bornX, int bornZ, int runtimeID, float speedX, float attackValue, float retreatDistance)
        : base(dynamicObjView, DYNAMIC_OBJECT_TYPE, bornX, bornZ, runtimeID)
    {
        _speedX = speedX;
        _attackValue = attackValue;
        _isToBeDestroyed = false;
        _distanceX = 0;
        _retreatDistance = retreatDistance;

        // A rightward arrow is mirrored by setting its x scale to the negated z scale.
        if (speedX > 0)
        {
            //reverse the texture
            Vector3 scale = _dynamicObjTransform.localScale;
            scale.x = -_dynamicObjTransform.localScale.z;
            _dynamicObjTransform.localScale = scale;
        }
    }

    protected override void UpdateAnimation()
    {
    }

    protected override void UpdateState()
    {
        // _distanceX keeps its sign, so the range test in HitPlayer uses its absolute value.
        _distanceX += _speedX * Time.deltaTime;
        Vector3 position = _dynamicObjTransform.position;
        position.x = _dynamicObjTransform.position.x + _speedX * Time.deltaTime;
        _dynamicObjTransform.position = position;
        // Damping is per second: with a damping constant of 2 and a 0.02 s frame the ratio is
        // 0.96, and the clamp keeps a long frame from reversing or boosting the speed.
        float dampingRatio = 1 - NPC_10_Data.LONG_RANGE_DYNAMIC_OBJECT_DAMPING * Time.deltaTime;
        if (dampingRatio < 0)
            dampingRatio = 0;
        else if (dampingRatio > 1)
            dampingRatio = 1;
        _speedX *= dampingRatio;
        // The floor keeps the sign, so a moving arrow keeps travelling until it hits a player or
        // reaches its range.
        if (_speedX > 0 && _speedX < NPC_10_Data.LONG_RANGE_DYNAMIC_OBJECT_SPEED_MIN)
            _speedX = NPC_10_Data.LONG_RANGE_DYNAMIC_OBJECT_SPEED_MIN;
        else if (_speedX < 0 && _speedX > -NPC_10_Data.LONG_RANGE_DYNAMIC_OBJECT_SPEED_MIN)
            _speedX = -NPC_10_Data.LONG_RANGE_DYNAMIC_OBJECT_SPEED_MIN;

        //test collision with player
        if (MonoBasicLevel.levelManager.IsPvPLevel())
        {
            HitPlayer(MonoBasicLevel.levelManager.GetPlayer());
            HitPlayer(MonoBasicLevel.levelManager.GetRemotePlayer());
        }
        else
        {
            HitPlayer(MonoBasicLevel.levelManager.GetPlayer());
        }
    }

    private void HitPlayer(BasicPlayer player)
    {
        Vector3 playerPos = player.GetPosition();

        float dx = playerPos.x - _dynamicObjTransform.position.x;
        // The depth gap is scaled by the z ratio before the circular radius test, which stretches
        // or shrinks the hit area along z.
        float dz = (playerPos.z - _dynamicObjTransform.position.z) * NPC_10_Data.LONG_RANGE_ATTACK_RANGE_Z_RATIO;
        float dd = Mathf.Sqrt(dx * dx + dz * dz);
        if (dd < DynamicObjectData.ARROW_COLLISION_RADIUS)
        {
            if (_retreatDistance == 0)
            {
                player.BeAttackLocal(_attackValue, true);
            }
            else
            {
                // Atan2(0, dx) is 0 when the player is at or right of the arrow and pi when left,
                // and the int cast passes 0 or 3.
                float retreatAngle = Mathf.Atan2(0, playerPos.x - _dynamicObjTransform.position.x);
                player.BeAttackRetreatLocal(_attackValue, (int)_retreatDistance, (int)retreatAngle);
            }
            player.AttackByDynamicObject();
            SetDestroy();
        }
        else if (Mathf.Abs(_distanceX) >= NPC_10_Data.LONG_RANGE_DYNAMIC_OBJECT_RANGE)
        {
            SetDestroy();
        }
    }

    public virtual void SetDestroy()
    {
        _isToBeDestroyed = true;
    }

    public override bool IsToBeDestory()
    {
        return _isToBeDestroyed;
    }

    public override void Core()
    {
        base.Core();
    }

    public override void SetDestroyRemote()
    {
        SetDestroy();
    }
}
