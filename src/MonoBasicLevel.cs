/*
 * Unity level script: Awake sets the frame rate, runs debug-only initialisation and creates the
 * static LevelManager that other code reads; Start, Update and debug gizmo drawing then forward to
 * it.
 */
using System;
using UnityEngine;

[Serializable()]
public class MonoBasicLevel : MonoBaseState {
	[NonSerialized]
	public static LevelManager levelManager;

    public MonoBasicLevel() {
    }

	public override void Awake() {
		Application.targetFrameRate=GlobalVars.FRAME_RATE;
		
    	if(GlobalVars.DEBUG_BUILD) {
    		GeneralLogicManager.InitAll();
    	}
    	
    	levelManager=new LevelManager();
	}
	
	public override void Start() {
		levelManager.RunAtStart();
	}
		
	public override void Update() {
		levelManager.Core();
	}
	
	public override void OnDrawGizmos() {
		if(levelManager!=null&&GlobalVars.DEBUG_BUILD)
			levelManager.GizmoCore();
	}
}
