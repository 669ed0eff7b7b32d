using UnityEngine;

[System.Serializable]
public class Mole2dxMath
{
	/// <summary>
	/// Multiply degrees by this to get radians: 180 gives PI.
	/// </summary>
	[System.NonSerialized] public static float ANGLE_TO_RADI = Mathf.PI / 180.0f;
}
