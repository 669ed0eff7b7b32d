/*
 * On Awake, sets the attached camera's orthographic size to half the logical screen height, so one
 * world unit spans one logical pixel.
 */
using System;
using UnityEngine;

[System.Serializable]
public class MonoHUDCamera : MonoBehaviour
{
	public virtual void Awake() {
		((Camera)GetComponent(typeof(Camera))).orthographicSize = (GlobalVars.GetScreenHeight() / 2);
	}
}
