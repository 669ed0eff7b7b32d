/*
 * A login button for the debug panel. On activation it logs the email typed into the object named
 * "DebugLoginPanel", with the password replaced by asterisks.
 */
using UnityEngine;

[System.Serializable]
public class DebugLoginButton : SimpleRectButtonBase {
	[System.NonSerialized]
	static int _WIDTH = 300;
	
	[System.NonSerialized]
	static int _HEIGHT = 140;
	
	public DebugLoginButton(Transform buttonView) : 
		base( buttonView.Find("LoginButtonUp") , buttonView.Find("LoginButtonDown") , _WIDTH , _HEIGHT ){
		
	}
	
	public override void OnActiveHandler(){
		Debug.Log("Login: " + ((DebugLoginPanelScript)GameObject.Find("DebugLoginPanel").GetComponent(typeof(DebugLoginPanelScript))).GetEMail() + ":" + "******");
	}
}
