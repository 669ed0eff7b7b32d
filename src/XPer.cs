using UnityEngine;

/// <summary>
/// A bounded value from 0 to a maximum (HP and the like). Every change is clamped to that range.
/// </summary>
[System.Serializable]
public class XPer
{
	protected float _value;
	protected float _maxValue;

	public XPer(float maxValue)
	{
		_maxValue = maxValue;
		_value = maxValue;
	}

	public virtual float GetValue()
	{
		return _value;
	}

	public virtual float GetMaxValue()
	{
		return _maxValue;
	}

	/// <summary>
	/// The value as a fraction of the maximum, 0 when the maximum is 0.
	/// </summary>
	public virtual float GetNormalizedValue()
	{
		if (_maxValue <= 0)
			return 0;
		return _value / _maxValue;
	}

	public virtual void SetValue(float value)
	{
		_value = Mathf.Clamp(value, 0, _maxValue);
	}

	public virtual void IncreaseValueSafe(float value)
	{
		SetValue(_value + value);
	}

	public virtual void DecreaseValueSafe(float value)
	{
		SetValue(_value - value);
	}

	/// <summary>
	/// Adds a fraction of the maximum: 0.5 with a maximum of 200 adds 100.
	/// </summary>
	public virtual void IncreaseRatioSafe(float ratio)
	{
		SetValue(_value + _maxValue * ratio);
	}

	/// <summary>
	/// Sets a new maximum and keeps the value, cut down to the new maximum if above it.
	/// </summary>
	public virtual void ResetMaxValue(float maxValue)
	{
		_maxValue = maxValue;
		SetValue(_value);
	}

	public virtual bool IsEmpty()
	{
		return _value <= 0;
	}
}
