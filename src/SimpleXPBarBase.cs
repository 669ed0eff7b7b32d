/*
 * A bar that shows a value by scaling the inner transform's X against its scale at construction. A
 * value of 0.5 halves it, and 1 restores it.
 */
using UnityEngine;

public class SimpleXPBarBase
{
	protected Transform _frame;
	protected Transform _inner;
	protected Transform _backGround;
	
	protected float _originalScaleX;
	
	public SimpleXPBarBase(Transform frame, Transform inner, Transform backGround)
	{
		_frame = frame;
		_inner = inner;
		_backGround = backGround;
		
		_originalScaleX = _inner.localScale.x;
	}
	
	public virtual void SetNormalizedValue(float value)
	{
		_inner.localScale = new Vector3(_originalScaleX * value, _inner.localScale.y, _inner.localScale.z);
	}
}
