using UnityEngine;

/// <summary>
/// A bounded whole count from 0 to a maximum (ammo and the like). Every change is clamped to that
/// range; it starts full.
/// </summary>
[System.Serializable]
public class Counter
{
	protected int _value;
	protected int _maxValue;

	public Counter(int maxValue)
	{
		_maxValue = maxValue;
		_value = maxValue;
	}

	public virtual int GetValue()
	{
		return _value;
	}

	public virtual int GetMaxValue()
	{
		return _maxValue;
	}

	public virtual void SetValue(int value)
	{
		_value = Mathf.Clamp(value, 0, _maxValue);
	}

	public virtual void IncreaseValueSafe(int value)
	{
		SetValue(_value + value);
	}

	public virtual void DecreaseValueSafe(int value)
	{
		SetValue(_value - value);
	}

	/// <summary>
	/// Adds a fraction of the maximum, truncated with the same 0.001 bias the weapons use: 0.3
	/// with a maximum of 10 adds 3.
	/// </summary>
	public virtual void IncreaseRatioSafe(float ratio)
	{
		SetValue(_value + (int)(_maxValue * ratio + 0.001f));
	}

	/// <summary>
	/// Sets a new maximum and keeps the count, cut down to the new maximum if above it.
	/// </summary>
	public virtual void ResetMaxValue(int maxValue)
	{
		_maxValue = maxValue;
		SetValue(_value);
	}

	public virtual bool IsEmpty()
	{
		return _value <= 0;
	}
}
