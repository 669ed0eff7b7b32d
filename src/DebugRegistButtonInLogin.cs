/*
 * A debug button on the login screen whose activation loads the debug registration scene,
 * replacing the current one.
 */
using System;
using UnityEngine;

[Serializable]
public class DebugRegistButtonInLogin : SimpleRectButtonBase
{
	[NonSerialized]
	private static int _WIDTH = 300;
	[NonSerialized]
	private static int _HEIGHT = 140;
	
	public DebugRegistButtonInLogin (Transform buttonView) : base (buttonView.Find("RegistButtonUp"), buttonView.Find("RegistButtonDown"), _WIDTH, _HEIGHT)
	{	
		
	}
	
	public override void OnActiveHandler()
	{	
		Application.LoadLevel(SceneGeneralLogicData.DEBUG_REGIST_MENU);
	}
}
