/*
 * Models a thrown bomb that explodes as soon as it stops moving. TriggerStopMovementLogic deals
 * distance-scaled damage and knockback to eligible NPCs inside _attackRadius and full damage to
 * containers and defend targets in range. It then plays the blast effect, camera shake and sound
 * and destroys itself. SetDestroyRemote plays only those effects, with no damage.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Thrower_3 : BaseThrower
{
    private static int DYNAMIC_OBJECT_TYPE = DynamicObjectData.THROW_C_TYPE;
    
    protected float CAMERA_SHAKE_TIME = 0.2f;
    protected float CAMERA_SHAKE_RANGE = 3.0f;

    /// <summary>
    /// Damage at the centre (_attackValue) and at the edge (_attackMinValue) of the blast radius.
    /// </summary>
    private float _attackValue;
    private float _attackMinValue;
    private float _attackRadius;

    /// <summary>
    /// Knockback range, interpolated with the same distance ratio as the damage.
    /// </summary>
    private float _retreatMax;
    private float _retreatMin;

    public Thrower_3(GameObject dynamicObjView, int runtimeID, Vector3 activePos, bool attackFaceLeft, Vector2 xSpeedRange, Vector2 ySpeedRange, Vector2 zSpeedRange, int angleSpeed, int hitGroundTotalCount, BasicPlayer playerOwner, float attackValue, float attackRadius, float retreatMax, float retreatMin, float attackValueMin) : base (dynamicObjView, DYNAMIC_OBJECT_TYPE, runtimeID, activePos, attackFaceLeft,
                                                                                                                                              xSpeedRange, ySpeedRange, zSpeedRange, angleSpeed,
                                                                                                                                              hitGroundTotalCount, playerOwner, 
                                                                                                                                              true, -1, Throw_C_Data.SHADOW_RATIO, AudioData.RPG_EXPLODE_SOUND_RESOURCE_PATH)
    {
		_attackValue = attackValue;
        _attackMinValue = attackValueMin;
        _attackRadius = attackRadius;
        _retreatMax = retreatMax;
		_retreatMin = retreatMin;
    }
    
    protected override void TriggerStopMovementLogic()
    {
        // A matched bomb skips the whole blast.
        if (_isMatched)
            return;
        // Only the PvP server notifies the other peers, by type id and runtime id, and it does so
        // before applying damage.
        if (MonoBasicLevel.levelManager.IsPvPLevel() && Network.isServer)
            MonoBasicLevel.levelManager.GetLocalNetworkView().RPC("NotifyExplodeThrower", RPCMode.Others, _typeID, _runtimeID);
        float totalAttack = 0;
        float hitX = _dynamicObjTransform.position.x;
		List<BaseNPC> actNPCs = MonoBasicLevel.levelManager.GetNPCManager().GetAllNPCs();

		for (int i = 0; i < actNPCs.Count; i++)
		{
            // Inactive NPCs, and NPCs for which IsBorn is true, are skipped.
            if (!(actNPCs[i].IsActive()) || actNPCs[i].IsBorn())
                continue;
			Vector3 targetPos = actNPCs[i].GetPosition();
			
			float deltaX = targetPos.x - _dynamicObjTransform.position.x;
			float deltaZ = targetPos.z - _dynamicObjTransform.position.z;
			
			float dist = Mathf.Sqrt(deltaX * deltaX + deltaZ * deltaZ);
			if (dist < _attackRadius)
			{
				// Example: attack 60, min 10, radius 100 and distance 80 give ratio 0.2 and damage
				// 50 * 0.2 + 10 = 20; with retreat 5..30 the knockback is (int)(5 + 25 * 0.2) =
				// 10.
				float ratio = 1 - dist / _attackRadius;
                if (ratio < 0)
                    ratio = 0;
                float hitAngle = Mathf.Atan2(actNPCs[i].GetPosition().z - _dynamicObjTransform.position.z, actNPCs[i].GetPosition().x - hitX);
                actNPCs[i].BeHit(deltaX < 0, (_attackValue - _attackMinValue) * ratio + _attackMinValue, (int) (_retreatMin + (_retreatMax - _retreatMin) * ratio), hitAngle, _playerOwner);
                totalAttack += (_attackValue - _attackMinValue) * ratio + _attackMinValue;
                // Each hit NPC rolls independently for the owner's slow buff.
                if (Random.value < _playerOwner.SLOW_NPC_DOWN_RATIO)
                    actNPCs[i].AddSlowBuff(_playerOwner.SLOW_NPC_DOWN_SPEED_RATIO, _playerOwner.CNT_RATIO);
                AchivementGeneralLogic.CheckWeaponKillAchievement(_playerOwner, actNPCs[i], AchivementGeneralLogicData.MINE_KILL_A);
			}
		}
        
        // Leech uses the summed NPC damage only.
        _playerOwner.ActLeech(totalAttack);

        // Containers and defend targets in range take the full _attackValue regardless of
        // distance.
        List<ICollision> actCollisionObjects = MonoBasicLevel.levelManager.GetAllCollisionObjects();
        for (int i = 0; i < actCollisionObjects.Count; i++)
        {
            Vector3 targetPos = actCollisionObjects[i].GetPosition();
            
            float deltaX = targetPos.x - _dynamicObjTransform.position.x;
            float deltaZ = targetPos.z - _dynamicObjTransform.position.z;
            
            float dist = Mathf.Sqrt(deltaX * deltaX + deltaZ * deltaZ);
			if (dist < _attackRadius)
			{
                BaseContainer container = actCollisionObjects[i] as BaseContainer;
                if (container != null)
                    container.BeHit(deltaX < 0, _attackValue);
                else
                {
                    DefendTarget target = actCollisionObjects[i] as DefendTarget;
                    if (target != null)
                        target.BeHit(_attackValue);
                }
			}
        }

        BasicPlayer remotePlayer = null;

        if (MonoBasicLevel.levelManager.IsPvPLevel())
        {
            remotePlayer = MonoBasicLevel.levelManager.GetRemotePlayer();

            Vector3 targetPos = remotePlayer.GetPosition();
			
			float deltaX = targetPos.x - _dynamicObjTransform.position.x;
			float deltaZ = targetPos.z - _dynamicObjTransform.position.z;
			
			float dist = Mathf.Sqrt(deltaX * deltaX + deltaZ * deltaZ);
			if (dist < _attackRadius)
			{
 
			}			
        }

        // The blast effect, shake and sound follow the damage, and then the bomb is destroyed.
        MonoBasicLevel.levelManager.GetParticleManager().ActBombExplode(_dynamicObjTransform.position);
        MonoBasicLevel.levelManager.GetMainCamera().ActShakeEffect(CAMERA_SHAKE_TIME, CAMERA_SHAKE_RANGE);
        if (!AudioGeneralLogic.IsSoundMute())
            _explodeSound.Play();
        
        SetDestroy();
    }
    
    public override void SetDestroyRemote()
    {
        // Only the visuals and sound; no damage or leech is applied here.
        MonoBasicLevel.levelManager.GetParticleManager().ActBombExplode(_dynamicObjTransform.position);
        MonoBasicLevel.levelManager.GetMainCamera().ActShakeEffect(CAMERA_SHAKE_TIME, CAMERA_SHAKE_RANGE);
        if (!AudioGeneralLogic.IsSoundMute())
            _explodeSound.Play();
        SetDestroy();
    }
}
