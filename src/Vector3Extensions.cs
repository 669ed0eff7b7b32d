using UnityEngine;

/// <summary>
/// Copies of a Vector3 with some components replaced or moved; the vector itself is a value and
/// stays as it was, so the result is assigned back (e.g. to a Transform's position).
/// </summary>
public static class Vector3Extensions
{
	/// <summary>
	/// Replaces only the components given: v.With(z: 5) keeps x and y.
	/// </summary>
	public static Vector3 With(this Vector3 v, float? x = null, float? y = null, float? z = null)
	{
		return new Vector3(x ?? v.x, y ?? v.y, z ?? v.z);
	}

	/// <summary>
	/// Adds the offsets given: v.Offset(z: 2) moves z by 2.
	/// </summary>
	public static Vector3 Offset(this Vector3 v, float x = 0, float y = 0, float z = 0)
	{
		return new Vector3(v.x + x, v.y + y, v.z + z);
	}

	public static Vector3 SetX(this Vector3 v, float x)
	{
		return new Vector3(x, v.y, v.z);
	}

	public static Vector3 SetY(this Vector3 v, float y)
	{
		return new Vector3(v.x, y, v.z);
	}

	public static Vector3 SetZ(this Vector3 v, float z)
	{
		return new Vector3(v.x, v.y, z);
	}

	/// <summary>
	/// The vector with x changed to the value given.
	/// </summary>
	public static Vector3 HasChangedX(this Vector3 v, float x)
	{
		return v.SetX(x);
	}

	/// <summary>
	/// The vector with z changed to the value given.
	/// </summary>
	public static Vector3 HasChangedZ(this Vector3 v, float z)
	{
		return v.SetZ(z);
	}
}
