/*
 * Drives a bouncing, spinning piece of solid debris. SetActive gives it a random velocity, start
 * scale, target scale and starting angle. Each frame, Core bounces it off a ground height taken
 * from its z, moves it by velocity and gravity, spins it according to its horizontal direction,
 * and grows it toward the target scale. ToBeDestory reports it finished once it has hit the ground
 * the configured number of times. Core does nothing until SetActive has made the particle active.
 */
using UnityEngine;
using System;

[Serializable]
public class BaseSolidParticle : BaseParticle
{
	/// <summary>
	/// Velocity in units per second; Core multiplies it by Time.deltaTime. It is reseeded on every
	/// activation.
	/// </summary>
	protected Vector3 _speed = new Vector3(0, 0, 0);
	protected float _finalScale = 1f;
	/// <summary>
	/// _hitGroundCount counts bounces since the last activation, and ToBeDestory compares it with
	/// _hitGroundTotalCount. _rotateAngleSpeed is in degrees per second, and Core applies it with a
	/// sign that depends on the direction of travel.
	/// </summary>
	protected int _hitGroundCount = 0, _rotateAngleSpeed = 360, 
		_hitGroundTotalCount = 0;

	public BaseSolidParticle(Transform particleTransform, int typeID, int runtimeID) 
		: base(particleTransform, typeID, runtimeID)
	{ }

	public override void SetActive(Vector3 activePos, bool attackFaceLeft, int xType, int yType)
	{
		// The tables are indexed by xType and yType, so those must be valid indices. The zero
		// scale range tells the other overload to use the default start and final scale ranges.
		SetActive(activePos, attackFaceLeft, ParticleData.X_INIT_SPEED_RANGE[xType], ParticleData.Y_INIT_SPEED_RANGE[yType],
		          ParticleData.Z_INIT_SPEED_RANGE, Vector2.zero, ParticleData.SOLID_PARTICLE_ROTATE_SPEED, ParticleData.SOLID_PARTICLE_HIT_GROUND_LIMITED_TIMES);
	}

	public override void SetActive(Vector3 activePos, bool attackFaceLeft, Vector2 xSpeedRange, Vector2 ySpeedRange, Vector2 zSpeedRange , 
	                               Vector2 scaleRange, int angleSpeed, int hitGroundTotalCount)
	{
		base.SetActive(activePos);
		_rotateAngleSpeed = angleSpeed;
		_hitGroundTotalCount = hitGroundTotalCount;

		_speed = new Vector3(UnityEngine.Random.Range(xSpeedRange.x, xSpeedRange.y), 
		                     UnityEngine.Random.Range(ySpeedRange.x, ySpeedRange.y), 
		                     UnityEngine.Random.Range(zSpeedRange.x, zSpeedRange.y));
		
		// Mirrors the horizontal speed for left-facing attacks; for example, an x range of (2, 4)
		// gives -2 to -4.
		if(attackFaceLeft) _speed.x = -_speed.x;

		// A zero range means the defaults: the start and final scales are drawn separately, so
		// Core grows the particle between them. A custom range makes start and final equal, so no
		// growth happens.
		if (scaleRange == Vector2.zero) {
			float tempScale = UnityEngine.Random.Range(ParticleData.START_SCALE_RANGE.x, ParticleData.START_SCALE_RANGE.y);
			// Only x and y are set; the z scale is left as it is.
			_particleTransform.localScale = _particleTransform.localScale.SetY(tempScale);
			_particleTransform.localScale = _particleTransform.localScale.SetX(tempScale);
			_finalScale = UnityEngine.Random.Range(ParticleData.FINAL_SCALE_RANGE.x, ParticleData.FINAL_SCALE_RANGE.y);
		} else {
			float tempScale = UnityEngine.Random.Range(scaleRange.x, scaleRange.y);
			_particleTransform.localScale = _particleTransform.localScale.SetY(tempScale);
			_particleTransform.localScale = _particleTransform.localScale.SetX(tempScale);
			_finalScale = tempScale;
		}

		// The integer Range excludes 360, so the starting angle is a whole number from 0 to 359
		// degrees.
		int tempZ = UnityEngine.Random.Range(0, 360);
		_particleTransform.localEulerAngles = _particleTransform.localEulerAngles.SetZ(tempZ);

		// Resets the count so a reused particle is not reported as finished right away.
		_hitGroundCount = 0;
	}
	
	public override void SetInActive() 
	{
		base.SetInActive();
	}
	
	public override void Core()
	{
		if(!IsActive()) return;
		
		// Ground for this particle is y = z * Z_Y_RATIO. Dropping below it counts as a hit: speed
		// on all axes is damped, the vertical speed is flipped upward, and the particle is snapped
		// back onto the ground.
		if(_particleTransform.position.y < _particleTransform.position.z * LevelConstants.Z_Y_RATIO)
		{
			_hitGroundCount ++;
			_speed *= ParticleData.SOLID_PARTICLE_VELOCITY_SLOW_RATIO;
			_speed.y = - _speed.y;
			_particleTransform.position = _particleTransform.position.SetY(_particleTransform.position.z * LevelConstants.Z_Y_RATIO);
		}
		
		// The position moves with this frame's speed before gravity is added for the next frame.
		_particleTransform.position += _speed * Time.deltaTime;
		_speed.y += ParticleData.GRAVITY * Time.deltaTime;
		
		
		// 控制旋转
		
		if(_speed.x <= 0)
			_particleTransform.localEulerAngles = _particleTransform.localEulerAngles.SetZ( _particleTransform.localEulerAngles.z + _rotateAngleSpeed * Time.deltaTime);
		else
			_particleTransform.localEulerAngles = _particleTransform.localEulerAngles.SetZ( _particleTransform.localEulerAngles.z - _rotateAngleSpeed * Time.deltaTime);

		// x and y grow together by SCALE_INCREASE_SPEED per second. Any overshoot is clamped to
		// _finalScale, after which this branch stops running.
		if(_particleTransform.localScale.x < _finalScale)
		{
			float tempScale = _particleTransform.localScale.y + ParticleData.SCALE_INCREASE_SPEED * Time.deltaTime;
			_particleTransform.localScale = _particleTransform.localScale.SetY(tempScale);
			_particleTransform.localScale = _particleTransform.localScale.SetX(tempScale);
			if(_particleTransform.localScale.x >= _finalScale)
			{
				tempScale = _finalScale;
				_particleTransform.localScale = _particleTransform.localScale.SetY(tempScale);
				_particleTransform.localScale = _particleTransform.localScale.SetX(tempScale);
			}
		}
	}
	
	public override bool ToBeDestory()
	{
		// If _hitGroundTotalCount is 0, this is true as soon as the particle is activated, before
		// any bounce.
		return IsActive() && _hitGroundCount >= _hitGroundTotalCount;
	}

}
