/*
 * A debug button, 300 by 140, whose activation logs the e-mail and name entered in the
 * DebugRegistPanel object's script.
 */
using System;
using UnityEngine;

[Serializable]
public class DebugRegistButton : SimpleRectButtonBase
{
	[NonSerialized]
	private static int _WIDTH = 300;
	[NonSerialized]
	private static int _HEIGHT = 140;
	
	public DebugRegistButton (Transform buttonView) : base (buttonView.Find("RegistButtonUp"), buttonView.Find("RegistButtonDown"), _WIDTH, _HEIGHT)
	{	
		
	}
	
	public override void OnActiveHandler()
	{	
		// The password getter is not called; the log line ends with a literal mask.
		Debug.Log("Regist: " 
		+ ( (DebugRegistPanelScript)GameObject.Find("DebugRegistPanel").GetComponent(typeof(DebugRegistPanelScript)) ).GetEMail() 
		+ ":" + ( (DebugRegistPanelScript)GameObject.Find("DebugRegistPanel").GetComponent(typeof(DebugRegistPanelScript)) ).GetName()
		+ ":" + "***" );
	}
}
