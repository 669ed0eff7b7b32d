/*
 * Plays an NPC bomb explosion with two flashers, both using the same NPC bomb flash settings. One
 * is on the skinned renderer of the "NPCBomb_Skin" child, the other on the "NPCBombExplodeGround"
 * mesh. Core starts both once the remaining animation time reaches FADE_OUT_TIME, then advances
 * them every frame. SetInActive moves the particle off camera, rewinds and stops the animation,
 * and resets both flashers.
 */
using UnityEngine;
using System;

[Serializable]
public class NPCBombExplodeEffectParticle : BasePreAnimatedParticle
{
	protected Flasher _fadeFlasher;
	protected Flasher _groundFadeFlasher;

	/// <summary>
	/// The flashes begin 0.33 seconds before the animation ends.
	/// </summary>
	[NonSerialized]
	static float FADE_OUT_TIME = 0.33f;
	
	[NonSerialized]
	static float ANI_SPEED = 1;

	public NPCBombExplodeEffectParticle(Transform particleTransform, int typeID, int runtimeID)
		: base(particleTransform, typeID, runtimeID)
	{
		particleTransform.localScale = Vector3.one * 1.4f;
		
		_particleAnimation[ParticleData.PARTICLE_ANIMATION_NAME[GetTypeID()]].speed = ANI_SPEED;
		_aniLeftTime /= ANI_SPEED;

		// The renderer is cast to SkinnedMeshRenderer, so a different renderer type on that child
		// leaves the Flasher with null.
		_fadeFlasher = new Flasher((_particleTransform.Find("NPCBomb_Skin").renderer as SkinnedMeshRenderer),
			ParticleData.NPC_BOMB_EXPLODE_FLASH_COLOR, 
			ParticleData.NPC_BOMB_EXPLODE_FLASH_UP_TIME, ParticleData.NPC_BOMB_EXPLODE_FLASH_HOLD_TIME, ParticleData.NPC_BOMB_EXPLODE_FLASH_DOWN_TIME,
			Flasher.MAINCOLOR);

		((_particleTransform.Find("NPCBombExplodeGround").GetComponent(typeof(MeshRenderer)) as MeshRenderer) as MeshRenderer).material.shader =
		    Shader.Find("lanraRa/Both Side Vertex Lit With Color Effect For Platform Object");

		// The ground shader is replaced just above, before this Flasher wraps the same renderer.
		_groundFadeFlasher = new Flasher(_particleTransform.Find("NPCBombExplodeGround").GetComponent(typeof(MeshRenderer)) as MeshRenderer, 
			ParticleData.NPC_BOMB_EXPLODE_FLASH_COLOR, 
			ParticleData.NPC_BOMB_EXPLODE_FLASH_UP_TIME, ParticleData.NPC_BOMB_EXPLODE_FLASH_HOLD_TIME, ParticleData.NPC_BOMB_EXPLODE_FLASH_DOWN_TIME,
			Flasher.MAINCOLOR);
	}

	public override void Core()
	{
		if(IsActive()) {
			_aniLeftTime -= Time.deltaTime;
			if(_aniLeftTime <= FADE_OUT_TIME && _fadeFlasher.IsActing() == false) {
				_fadeFlasher.ActFlash(ParticleData.NPC_BOMB_EXPLODE_FLASH_TIMES);
				// Both flashers start on the same frame, so their fades stay in sync.
				_groundFadeFlasher.ActFlash(ParticleData.NPC_BOMB_EXPLODE_FLASH_TIMES);
			}
			_fadeFlasher.Core();
			_groundFadeFlasher.Core();
		}
	}
	
	public override void SetInActive() 
	{
		// Calling SetInActive on an inactive particle throws.
		if(_isActive == false)
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		
		_isActive = false;

		// 调整位置到摄像机范围之外
		_particleTransform.position = _particleTransform.position.SetZ(GlobalVars.CAMERA_INVISIBLE_Z);
		_particleAnimation[ParticleData.PARTICLE_ANIMATION_NAME[GetTypeID()]].time = 0;
		_particleAnimation.Stop();
		// Flasher需要恢复到本来的数值
		_fadeFlasher.Reset();
		_groundFadeFlasher.Reset();
	}

}
