/*
 * Spins its object clockwise about the local z axis at 360 degrees per second, scaled by frame
 * time, so it makes one turn a second.
 */
using System;
using UnityEngine;

[Serializable]
public class MonoLoadingWheel : MonoBehaviour
{
	
	[NonSerialized]
	private static int ANGLE_SPEED = 360;
	
	public virtual void Awake ()
	{
	}
	
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
		this.transform.localEulerAngles = new Vector3(this.transform.localEulerAngles.x,
															this.transform.localEulerAngles.y,
															this.transform.localEulerAngles.z - ANGLE_SPEED * Time.deltaTime);
	}
}
