/*
 * Creates an optional full-screen particle effect for the current scene suite and keeps it
 * horizontally centred on the camera. The constructor loads an effect only for suites 7 and 8,
 * places it at a fixed height for the screen mode, moves it 10 units lower in z and sets its
 * render queue. Core moves its x to the camera centre plus a constant on each call, and Destroy
 * removes the instance.
 */
using System;

[System.Serializable]
public class FullScreenParticleEffect
{
	protected UnityEngine.GameObject _particleEffect;

	protected int _sceneSuiteID;
	
	public FullScreenParticleEffect(int sceneSuitID) {
		_sceneSuiteID = sceneSuitID;
		//載入
		if (_sceneSuiteID == SceneData.SCENE_SUITE_6) {
			_particleEffect = null;
		} else if (_sceneSuiteID == SceneData.SCENE_SUITE_7) {
			_particleEffect = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Effect/PureParticle/FullScreenParticle_2")) as UnityEngine.GameObject;
		} else if (_sceneSuiteID == SceneData.SCENE_SUITE_8) {
			_particleEffect = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Effect/PureParticle/FullScreenParticle_1")) as UnityEngine.GameObject;
		} else if (_sceneSuiteID == SceneData.SCENE_SUITE_9) {
			_particleEffect = null;
		} else if (_sceneSuiteID == SceneData.SCENE_SUITE_10) {
			_particleEffect = null;
		} else if (_sceneSuiteID == SceneData.SCENE_SUITE_11) {
			_particleEffect = null;
		} else
		{
			// Suites 6, 9, 10 and 11 have no effect and leave the field null; any other ID throws.
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		// Unity's implicit bool test is false for a null or destroyed object, so suites without an
		// effect skip this setup, Core and Destroy alike.
		if (_particleEffect) {
			//設定位置與資訊
			if (GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE) {
				int tempInt = 660;
				UnityEngine.Vector3 tempVector3 = _particleEffect.transform.position;
				tempVector3.y = tempInt;
				_particleEffect.transform.position = tempVector3;
			} else if (GlobalVars.GetScreenMode () == GlobalVars.IPHONE_5_SCREEN_MODE) {
				int tempInt = 650;
				UnityEngine.Vector3 tempVector3 = _particleEffect.transform.position;
				tempVector3.y = tempInt;
				_particleEffect.transform.position = tempVector3;
			} else {
				int tempInt = 650;
				UnityEngine.Vector3 tempVector3 = _particleEffect.transform.position;
				tempVector3.y = tempInt;
				_particleEffect.transform.position = tempVector3;
			}
			//因為要教層，先隨便給一個z值
			float tempFloat = _particleEffect.transform.position.z - 10;
			UnityEngine.Vector3 tempVector = _particleEffect.transform.position;
			tempVector.z = tempFloat;
			_particleEffect.transform.position = tempVector;
			//層級
			(_particleEffect as UnityEngine.GameObject).renderer.materials[0].renderQueue = ParticleData.PURE_PARTICLE_RENERDER_QUEUE;
		}
	}
	
	public virtual void Destroy() {
		if (_particleEffect) {
			UnityEngine.Object.Destroy(_particleEffect);
			_particleEffect = null;
		}
	}
	
	public virtual void Core() {
		if (_particleEffect) {
			// The effect follows the camera on x only; its y and z stay where the constructor put
			// them.
			float tempFloat = MonoBasicLevel.levelManager.GetMainCamera().GetCenterPosition().x + LevelConstants.BOUND_PARTICLE_EFFECT_POS_INFLUENCE;
			UnityEngine.Vector3 tempVector = _particleEffect.transform.position;
			tempVector.x = tempFloat;
			_particleEffect.transform.position = tempVector;
		}
	}
}
