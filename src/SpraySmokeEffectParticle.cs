/*
 * Plays a spray smoke animation at scale 2, reusing the RPG explosion flash settings. The flash
 * starts when the remaining animation time reaches FADE_OUT_TIME. Deactivating moves the particle
 * off camera, rewinds and stops the animation, and resets the flasher.
 */
using UnityEngine;
using System;

[Serializable]
public class SpraySmokeEffectParticle : BasePreAnimatedParticle
{
	protected Flasher _fadeFlasher;

	[NonSerialized]
	static float FADE_OUT_TIME = 1f;
	
	[NonSerialized]
	static float ANI_SPEED = 1;

	public SpraySmokeEffectParticle(Transform particleTransform, int typeID, int runtimeID)
		: base(particleTransform, typeID, runtimeID)
	{
		particleTransform.localScale = Vector3.one * 2.0f;
		
		_particleAnimation[ParticleData.PARTICLE_ANIMATION_NAME[GetTypeID()]].speed = ANI_SPEED;
		// Keeps _aniLeftTime measured in real seconds at the chosen playback speed.
		_aniLeftTime /= ANI_SPEED;

		_fadeFlasher = new Flasher(_particleTransform.GetComponentInChildren(typeof(Renderer)) as Renderer,
			ParticleData.RPG_EXPLODE_FLASH_COLOR, 
			ParticleData.RPG_EXPLODE_FLASH_UP_TIME, ParticleData.RPG_EXPLODE_FLASH_HOLD_TIME, ParticleData.RPG_EXPLODE_FLASH_DOWN_TIME,
			Flasher.MAINCOLOR);
	}

	public override void Core()
	{
		if(IsActive()) {
			_aniLeftTime -= Time.deltaTime;
			// The flash starts only if it is not already running.
			if(_aniLeftTime <= FADE_OUT_TIME && _fadeFlasher.IsActing() == false) {
				_fadeFlasher.ActFlash(ParticleData.RPG_EXPLODE_FLASH_TIMES);
			}
			_fadeFlasher.Core();
		}
	}
	
	public override void SetInActive() 
	{
		if(_isActive == false)
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		
		_isActive = false;

		// 调整位置到摄像机范围之外
		_particleTransform.position = _particleTransform.position.SetZ(GlobalVars.CAMERA_INVISIBLE_Z);
		_particleAnimation[ParticleData.PARTICLE_ANIMATION_NAME[GetTypeID()]].time = 0;
		_particleAnimation.Stop();
		// Flasher需要恢复到本来的数值
		_fadeFlasher.Reset();
	}

}
