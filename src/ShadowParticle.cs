/*
 * Draws a ground shadow under an owner Transform. SetActive binds the owner and records its
 * height. Core then keeps the shadow at the owner's x, at ground height z * Z_Y_RATIO, and 2 units
 * further in z, shrinking it as the owner rises above the height it had at activation. If the
 * particle is inactive or the owner is gone, Core flags it for recycling, which ToBeDestory
 * reports.
 */
using UnityEngine;
using System;

/// <summary>
/// 路面阴影
/// </summary>
[Serializable]
public class ShadowParticle : BaseParticle
{
	/// <summary>
	/// Set by SetRecycle and cleared by both SetActive and SetInActive.
	/// </summary>
	private bool _toBeDestory;

	protected Transform _particleOwnerTransform = null;

	/// <summary>
	/// _originalY is the owner's height at activation and serves as the divisor for shrinking;
	/// _originalRatio is the full-size scale factor.
	/// </summary>
	private float _originalY, _originalRatio;

	public ShadowParticle(Transform particleTransform, int typeID, int runtimeID)
		: base (particleTransform, typeID, runtimeID)
	{
		_toBeDestory = false;
		
		// Zero scale keeps the shadow invisible until it is activated.
		_particleTransform.localScale = Vector3.zero;

		_originalRatio = 1;
	}
	
	public override void Destroy()
	{
		_particleOwnerTransform = null;
		
		base.Destroy();
	}
	
	public override void SetActive(Transform owner, float originalRatio)
	{
		// Throws if the shadow is activated again without deactivating, or if an owner is still
		// bound.
		if(_isActive == true) {
			throw new Exception(MoleExceptions.MORE_THAN_ONE_REFERENCE_EXCEPTION);
		}

		_originalRatio = originalRatio;
		_particleTransform.localScale = Vector3.zero;

		_isActive = true;
		_toBeDestory = false;
		if(_particleOwnerTransform != null)
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		_particleOwnerTransform = owner;
		
		_originalY = _particleOwnerTransform.position.y;
		_particleTransform.position = _particleOwnerTransform.position;
		_particleTransform.position = _particleTransform.position.SetY( _particleOwnerTransform.position.z * LevelConstants.Z_Y_RATIO );
		_particleTransform.position = _particleTransform.position.Offset(z : 2);

		// 如果物体超出了高度就不显示
		if(_particleTransform.position.y != _particleOwnerTransform.position.y) 
		{
			_particleTransform.localScale = Vector3.zero;
		}
		else
		{
			_particleTransform.localScale = Vector3.one;
		}
	}
	
	public override void SetInActive() 
	{
		if(_isActive == false)
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		
		_isActive = false;

		_particleOwnerTransform = null;

		// 调整位置到摄像机范围之外
		_particleTransform.position = _particleTransform.position.SetZ(GlobalVars.CAMERA_INVISIBLE_Z);
		
		_toBeDestory = false;
	}
	
	public override void Core()
	{
		if(IsActive() && _particleOwnerTransform)
		{
			_particleTransform.position = _particleOwnerTransform.position;
			_particleTransform.position = _particleTransform.position.SetY( _particleOwnerTransform.position.z * LevelConstants.Z_Y_RATIO );
			
			_particleTransform.position = _particleTransform.position.Offset(z: 2);

			if(_particleTransform.position.y != _particleOwnerTransform.position.y) 
			{
				// For example, with _originalY 4, ground at 0, the owner at 2 and a ratio of 1,
				// the scale is 0.5; with the owner at 4 it is 0. When the owner is exactly on the
				// ground, the previous scale is kept.
				_particleTransform.localScale = Vector3.one * (1 - (_particleOwnerTransform.position.y - _particleTransform.position.y) / _originalY) * _originalRatio;
			}
		}
		else 
		{
			// This runs when the shadow is inactive or the owner reference is null or destroyed,
			// since a destroyed Unity object tests false.
			SetRecycle();
		}
	}

	public virtual void SetRecycle()
	{
		_toBeDestory = true;
	}

	public override bool ToBeDestory()
	{
		// This does not check IsActive, unlike BaseSolidParticle.
		return _toBeDestory;
	}

}
