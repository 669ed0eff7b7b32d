/*
 * Plays a freeze explosion animation with two fading flashes, one on the first Renderer in the
 * hierarchy and one on the "Ground" child mesh. The constructor sets the scale and animation speed
 * and rescales the remaining time to match. Core counts that time down and starts both flashes
 * once it falls to FADE_OUT_TIME, advancing both flashers every frame. SetScale stores a scale
 * that SetActive later applies to the Ground child.
 */
using UnityEngine;
using System;

[Serializable]
public class FreezeExplodeEffectParticle : BasePreAnimatedParticle
{
	protected Flasher _fadeFlasher;
	protected Flasher _groundFadeFlasher;

	/// <summary>
	/// Seconds before the animation ends at which the flashes begin.
	/// </summary>
	[NonSerialized]
	static float FADE_OUT_TIME = 1.25f;
	
	[NonSerialized]
	static float ANI_SPEED = 1;

	public FreezeExplodeEffectParticle(Transform particleTransform, int typeID, int runtimeID)
		: base(particleTransform, typeID, runtimeID)
	{
		particleTransform.localScale = Vector3.one * .9f;
		
		_particleAnimation[ParticleData.PARTICLE_ANIMATION_NAME[GetTypeID()]].speed = ANI_SPEED;
		// Keeps the countdown in step with the playback speed; at speed 2, a 2-second clip would
		// leave 1 second.
		_aniLeftTime /= ANI_SPEED;

		_fadeFlasher = new Flasher(_particleTransform.GetComponentInChildren(typeof(Renderer)) as Renderer,
			ParticleData.BOMB_EXPLODE_FLASH_COLOR, 
			ParticleData.BOMB_EXPLODE_FLASH_UP_TIME, ParticleData.BOMB_EXPLODE_FLASH_HOLD_TIME, ParticleData.BOMB_EXPLODE_FLASH_DOWN_TIME,
			Flasher.MAINCOLOR);

		((_particleTransform.Find("Ground").GetComponent(typeof(MeshRenderer)) as MeshRenderer) as MeshRenderer).material.shader =
		    Shader.Find("lanraRa/Both Side Vertex Lit With Color Effect For Platform Object");

		// The shader is swapped on this renderer's material before the Flasher wraps it.
		_groundFadeFlasher = new Flasher(_particleTransform.Find("Ground").GetComponent(typeof(MeshRenderer)) as MeshRenderer, 
			ParticleData.GROUND_EXPLODE_FLASH_COLOR, 
			ParticleData.GROUND_EXPLODE_FLASH_UP_TIME, ParticleData.GROUND_EXPLODE_FLASH_HOLD_TIME, ParticleData.GROUND_EXPLODE_FLASH_DOWN_TIME,
			Flasher.MAINCOLOR);
	}

	public override void Core()
	{
		if(IsActive()) {
			_aniLeftTime -= Time.deltaTime;
			// The IsActing check stops the flash from restarting while it is still running.
			if(_aniLeftTime <= FADE_OUT_TIME && _fadeFlasher.IsActing() == false) {
				_fadeFlasher.ActFlash(ParticleData.BOMB_EXPLODE_FLASH_TIMES);
				_groundFadeFlasher.ActFlash(ParticleData.GROUND_EXPLODE_FLASH_TIMES);
			}
			_fadeFlasher.Core();
			_groundFadeFlasher.Core();
		}
	}
	
	public override void SetInActive() 
	{
		// Deactivating twice throws.
		if(_isActive == false)
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		
		_isActive = false;

		// 调整位置到摄像机范围之外
		_particleTransform.position = _particleTransform.position.SetZ(GlobalVars.CAMERA_INVISIBLE_Z);
		// Rewinding to time 0 lets the next activation play from the start.
		_particleAnimation[ParticleData.PARTICLE_ANIMATION_NAME[GetTypeID()]].time = 0;
		_particleAnimation.Stop();
		// Flasher需要恢复到本来的数值
		_fadeFlasher.Reset();
		_groundFadeFlasher.Reset();
	}

	public virtual void SetScale(float scale) 
	{
		// The root scale changes at once; the Ground child only gets this scale on the next
		// SetActive.
		_originalLocalScale = scale;
		_particleTransform.localScale = Vector3.one * _originalLocalScale;
	}

	public override void SetActive(Vector3 activePos, bool attackFaceLeft)
	{
		base.SetActive(activePos, attackFaceLeft);


		_particleTransform.Find("Ground").localScale = Vector3.one * _originalLocalScale;

	}

}
