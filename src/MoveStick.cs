/*
 * Turns an active joystick into a move command by sending its current angle, truncated to an int,
 * to the SimpleController.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MoveStick : SimpleJoyStickBase
{
	SimpleController _controller;
	
	public MoveStick( Transform btnUp, Transform btnDown, int nearRadius, int farRadius, SimpleController controller ) : base ( btnUp, btnDown, nearRadius, farRadius)
	{
		_controller = controller;
	}
	
	protected override void OnActiveHandler()
	{
		_controller.MoveStickActiveHander( (int)(GetCurrentAngle()));
	}
}
