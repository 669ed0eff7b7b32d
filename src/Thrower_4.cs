/*
 * Models a thrown mine. On landing it settles on the ground and arms after WAIT_TIME; from then
 * on, UpdateState checks every frame whether an eligible NPC is within
 * DynamicObjectData.MINER_COLLISION_RADIUS. On contact, TestCollistion snaps the mine's x to that
 * NPC, and Explode deals distance-scaled damage plus a share of each NPC's current HP. Explode
 * also hits containers and defend targets, plays the effects and destroys the mine. Abandon
 * removes the mine with a different sound and effect and no damage; SetDestroyRemote plays only
 * the blast effects.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Thrower_4 : BaseThrower
{
    private static int DYNAMID_OBJECT_TYPE = DynamicObjectData.THROW_D_TYPE;
    /// <summary>
    /// Tilt applied when the mine settles on the ground.
    /// </summary>
    private static float FINAL_ROTATION = -0.5f;
    /// <summary>
    /// Arming delay, in seconds after landing, before contact is tested.
    /// </summary>
    private static float WAIT_TIME = 0.5f;
    
    protected float CAMERA_SHAKE_TIME = 0.2f;
    protected float CAMERA_SHAKE_RANGE = 3.0f;
    
    private float _attackValue;
    private float _attackMinValue;
    private float _attackRadius;
	
	private float _retreatMax;
	private float _retreatMin;
    
    private bool _plantReady;
    private float _waitTimeLeft;

    /// <summary>
    /// Fraction of each hit NPC's current HP that is added as extra damage.
    /// </summary>
    private float _attackHPRatio;

public Thrower_4(GameObject dynamicObjView, int runtimeID, Vector3 activePos, bool attackFaceLeft, Vector2 xSpeedRange, Vector2 ySpeedRange, Vector2 zSpeedRange, int angleSpeed, int hitGroundTotalCount, BasicPlayer playerOwner, float attackValue, float attackRadius, float retreatMax, float retreatMin, float attackValueMin, float slowRatio, int limitedNumber, float attackHPRatio) : base (dynamicObjView, DYNAMID_OBJECT_TYPE, runtimeID, activePos, attackFaceLeft,
                                                                                                                                                              xSpeedRange, ySpeedRange, zSpeedRange, angleSpeed,
                                                                                                                                                              hitGroundTotalCount, playerOwner, 
                                                                                                                                                              false, slowRatio, Throw_D_Data.SHADOW_RATIO, AudioData.THROW_D_EXPLODE_SOUND_RESOURCE_PATH)
    {
        _attackValue = attackValue;
        _attackMinValue = attackValueMin;
		_attackRadius = attackRadius;
		_retreatMax = retreatMax;
		_retreatMin = retreatMin;
        _attackHPRatio = attackHPRatio;
        _plantReady = false;
    }

    /// <summary>
    /// Swaps the explode sound for a non-looping abandon sound and plays the container effect; no
    /// NPC takes damage.
    /// </summary>
    public override void Abandon()
    {
        GameObject.Destroy(_explodeSound.gameObject);
        _explodeSound = (GameObject.Instantiate(Resources.Load(AudioData.THROW_ABANDON_SOUND_RESOURCE_PATH) as GameObject) as GameObject).GetComponent(typeof(AudioSource)) as AudioSource;
        _explodeSound.loop = false;
        
        MonoBasicLevel.levelManager.GetParticleManager().ActContainerExplode(_dynamicObjTransform.position);
        if (!AudioGeneralLogic.IsSoundMute())
            _explodeSound.Play();
        SetDestroy();
    }
    
    /// <summary>
    /// Has no _isMatched check of its own; UpdateState calls it only when the mine is not matched.
    /// </summary>
    protected virtual void Explode()
    {
        float totalAttack = 0;
        float hitX = _dynamicObjTransform.position.x;
		List<BaseNPC> actNPCs = MonoBasicLevel.levelManager.GetNPCManager().GetAllNPCs();

		for (int i = 0; i < actNPCs.Count; i++)
		{
            if (!(actNPCs[i].IsActive()) || actNPCs[i].IsBorn())
                continue;
			Vector3 targetPos = actNPCs[i].GetPosition();
			
			float deltaX = targetPos.x - _dynamicObjTransform.position.x;
			float deltaZ = targetPos.z - _dynamicObjTransform.position.z;
			
			float dist = Mathf.Sqrt(deltaX * deltaX + deltaZ * deltaZ);
			if (dist < _attackRadius)
			{
				float ratio = 1 - dist / _attackRadius;
				if (ratio < 0)
					ratio = 0;
                float hitAngle = Mathf.Atan2(actNPCs[i].GetPosition().z - _dynamicObjTransform.position.z, actNPCs[i].GetPosition().x - hitX);
                // The HP bonus uses the NPC's HP as read before this hit. Example: HP 400 with
                // ratio 0.1 adds 40. With attack 100, min 20, radius 200 and distance 100, the
                // falloff part is 20 + 80 * 0.5 = 60, so the total is 100.
                float HPAttack = actNPCs[i].GetHP().GetValue() * _attackHPRatio;
                actNPCs[i].BeHit(deltaX < 0, (_attackValue - _attackMinValue) * ratio + _attackMinValue + HPAttack, (int) (_retreatMin + (_retreatMax - _retreatMin) * ratio), hitAngle, _playerOwner);
                // Leech counts only the falloff part, not the HP bonus.
                totalAttack += (_attackValue - _attackMinValue) * ratio + _attackMinValue;
                if (Random.value < _playerOwner.SLOW_NPC_DOWN_RATIO)
                    actNPCs[i].AddSlowBuff(_playerOwner.SLOW_NPC_DOWN_SPEED_RATIO, _playerOwner.CNT_RATIO);
                AchivementGeneralLogic.CheckWeaponKillAchievement(_playerOwner, actNPCs[i], AchivementGeneralLogicData.MINE_KILL_A);
			}
		}

        _playerOwner.ActLeech(totalAttack);

        // Containers and defend targets take the full _attackValue, with no falloff and no HP
        // bonus.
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

        // Uses the Tesla explosion effect, then shakes the camera, plays the sound and destroys
        // the mine.
        MonoBasicLevel.levelManager.GetParticleManager().ActTeslaExplode(_dynamicObjTransform.position);
        MonoBasicLevel.levelManager.GetMainCamera().ActShakeEffect(CAMERA_SHAKE_TIME, CAMERA_SHAKE_RANGE);
        if (!AudioGeneralLogic.IsSoundMute())
            _explodeSound.Play();
        
        SetDestroy();
    }

    protected override void TriggerStopMovementLogic()
    {
        _dynamicObjTransform.localEulerAngles = new Vector3(_dynamicObjTransform.localEulerAngles.x, _dynamicObjTransform.localEulerAngles.y, FINAL_ROTATION);
        // Puts y on the ground line derived from depth, y = z * Z_Y_RATIO, matching how the mine
        // rests on the ground.
        _dynamicObjTransform.position = new Vector3(_dynamicObjTransform.position.x, _dynamicObjTransform.position.z * LevelConstants.Z_Y_RATIO, _dynamicObjTransform.position.z);

        // Starts the arming delay; UpdateState tests for contact only after it has run out.
        _plantReady = true;
        _waitTimeLeft = WAIT_TIME;
    }

    protected override void UpdateState()
    {

        base.UpdateState();

        // Skipped until landing, and skipped for matched mines.
        if (_plantReady == true && !_isMatched)
		{
            if (_waitTimeLeft > 0)
                _waitTimeLeft -= Time.deltaTime;

            // With WAIT_TIME at 0.5, the first contact test comes on the first frame after half a
            // second has passed.
            if (_waitTimeLeft <= 0)
                if (TestCollistion() == true)
                {
                    // On the PvP server, the notice to other peers is sent after the local blast.
                    Explode();
                    if (MonoBasicLevel.levelManager.IsPvPLevel() && Network.isServer)
                        MonoBasicLevel.levelManager.GetLocalNetworkView().RPC("NotifyExplodeThrower", RPCMode.Others, _typeID, _runtimeID);
                }
		}            
    }
    
    /// <summary>
    /// Returns true for the first NPC in list order that is active, not born and within the mine
    /// collision radius on the x-z plane. It moves the mine's x to that NPC's x so that the blast
    /// is measured from there.
    /// </summary>
    private bool TestCollistion()
    {
        List<BaseNPC> actNPCs = MonoBasicLevel.levelManager.GetNPCManager().GetAllNPCs();
        for (int i = 0; i < actNPCs.Count; i++)
        {
            if (!(actNPCs[i].IsActive()) || actNPCs[i].IsBorn())
                continue;
            Vector3 targetPos = actNPCs[i].GetPosition();
            
            float deltaX = targetPos.x - _dynamicObjTransform.position.x;
            float deltaZ = targetPos.z - _dynamicObjTransform.position.z;
            
            float dist = Mathf.Sqrt(deltaX * deltaX + deltaZ * deltaZ);
            if (dist < DynamicObjectData.MINER_COLLISION_RADIUS)
			{
                _dynamicObjTransform.position = new Vector3(targetPos.x, _dynamicObjTransform.position.y, _dynamicObjTransform.position.z);
                return true;
            }
        }

        return false;
    }
	
    public override void SetDestroyRemote()
    {
        // Plays only the blast effect, shake and sound; no damage is applied.
        MonoBasicLevel.levelManager.GetParticleManager().ActTeslaExplode(_dynamicObjTransform.position);
        MonoBasicLevel.levelManager.GetMainCamera().ActShakeEffect(CAMERA_SHAKE_TIME, CAMERA_SHAKE_RANGE);
        if (!AudioGeneralLogic.IsSoundMute())
            _explodeSound.Play();
		
		SetDestroy();
	}
}
