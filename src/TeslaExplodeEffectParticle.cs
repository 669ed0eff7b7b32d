/*
 * Sets up a Tesla explosion animation at 0.75 scale and matches its remaining time to the playback
 * speed. It adds no flasher and overrides no per-frame or deactivation logic.
 */
using UnityEngine;
using System;

[Serializable]
public class TeslaExplodeEffectParticle : BasePreAnimatedParticle
{
	[NonSerialized]
	static float FADE_OUT_TIME = 1f;
	
	[NonSerialized]
	static float ANI_SPEED = 1;

	public TeslaExplodeEffectParticle(Transform particleTransform, int typeID, int runtimeID)
		: base(particleTransform, typeID, runtimeID)
	{
		particleTransform.localScale = Vector3.one * 0.75f;
		
		_particleAnimation[ParticleData.PARTICLE_ANIMATION_NAME[GetTypeID()]].speed = ANI_SPEED;
		_aniLeftTime /= ANI_SPEED;
	}


}
