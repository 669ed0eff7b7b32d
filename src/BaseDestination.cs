/*
 * Level goal area. On top of BaseArea's trigger logic, it spins one ground ring, plays a birth
 * animation while BORN and ends the level when a player reaches it.
 */
using System;
using UnityEngine;

[Serializable]
public class BaseDestination : BaseArea{
	
	// Circle
	Transform 		_circleTransform1			= null;
	Transform 		_circleTransform2			= null;

	// Animation
	[NonSerialized]
	static string 	BORN_ANI					= "DestinationBorn";
	
	[NonSerialized]
	static float	ANI_ANGLE_SPEED			= 90f;
	
	public BaseDestination(Transform staticObjTrans, int typeID, int bornX, int bornZ, int runtimeID):base(staticObjTrans, typeID, bornX, bornZ, runtimeID){
		// Circle
		_circleTransform1				= _staticObjTransform.Find("Destination_Ani/Ground_1");
		_circleTransform2				= _staticObjTransform.Find("Destination_Ani/Ground_2");
		// Both rings get the platform shader by name. Shader.Find returns null if that shader is
		// not in the build.
		_circleTransform1.renderer.material.shader 
			= Shader.Find("lanraRa/Both Side Vertex Lit With Color Effect For Platform Object");
		_circleTransform2.renderer.material.shader 
			= Shader.Find("lanraRa/Both Side Vertex Lit With Color Effect For Platform Object");
		
		_staticObjTransform.position 	= new Vector3((float)bornX, (float)bornZ * LevelConstants.Z_Y_RATIO, (float)bornZ);	

	}
	protected override void UpdateAnimation(){
		Vector3 	circleAngles			= _circleTransform1.localEulerAngles;
		// Ring 1 turns 90 degrees per second about its local z, e.g. 0.5 s adds 45 degrees. Ring 2
		// is not rotated.
		circleAngles.z						+= Time.deltaTime * ANI_ANGLE_SPEED;
		_circleTransform1.localEulerAngles	= circleAngles;
		
		if(_currentState == ALIVE){
		}
		else if(_currentState == BORN){
 			// Play is called on every BORN frame, and an unknown state throws.
 			_staticObjAnimation.Play(BORN_ANI);
		}
		else if(_currentState == DIE){
		}
		else{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
	}
	
	public override void Active(){
		base.Active();
		// Marks the area DIE first, then ends the level with true. In PvP only the server gets
		// here, since only it tests players.
		MonoBasicLevel.levelManager.LevelToEnd(true);
	}	
}
