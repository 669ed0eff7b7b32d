/*
 * Builds and runs one scene suite. The constructor instantiates the suite's scene prefab, creates
 * a Platform, sets the camera's sky color, builds one BaseLandScape per the suite's landscape
 * count and creates a full-screen particle effect. Only the six suites SCENE_SUITE_6 to
 * SCENE_SUITE_11 are accepted, and any other id throws before anything is instantiated. Core ticks
 * the platform, every landscape and the effect once per frame. Destroy tears them down and drops
 * the references.
 */
using System;
using UnityEngine;

[Serializable]
public class SceneManager {
	int 				_sceneSuiteID 			= 0;
	
	GameObject 			_sceneView				= null; // Scene_01
	Transform 			_sceneTransform			= null;
	
	BaseLandScape[]		_landScapeList			= null; // Scene_01_LandScape_01	
	int					_landScapeNum			= 0;
	Platform			_platform				= null;
	FullScreenParticleEffect 	_fullScreenParticleEffect	= null;
	BasicCamera 		_mainCamera				= null;	
	public SceneManager(int sceneSuiteID, BasicCamera mainCamera){
		_sceneSuiteID					= sceneSuiteID;
		_mainCamera						= mainCamera;
		// The suite id picks the data class for the prefab path. The same id is branched on again
		// below for sky color and landscape count, so a new suite needs a case in both chains.
		if(sceneSuiteID == SceneData.SCENE_SUITE_6){
			_sceneView						= (GameObject) MonoBehaviour.Instantiate(Resources.Load(Scene_06_Data.SCENE_RESOURCE_PATH) as GameObject);
		}
		else if(sceneSuiteID == SceneData.SCENE_SUITE_7){
			_sceneView						= (GameObject) MonoBehaviour.Instantiate(Resources.Load(Scene_07_Data.SCENE_RESOURCE_PATH) as GameObject);
		}
		else if(sceneSuiteID == SceneData.SCENE_SUITE_8){
			_sceneView						= (GameObject) MonoBehaviour.Instantiate(Resources.Load(Scene_08_Data.SCENE_RESOURCE_PATH) as GameObject);
		}
		else if(sceneSuiteID == SceneData.SCENE_SUITE_9){
			_sceneView						= (GameObject) MonoBehaviour.Instantiate(Resources.Load(Scene_09_Data.SCENE_RESOURCE_PATH) as GameObject);
		}
		else if(sceneSuiteID == SceneData.SCENE_SUITE_10){
			_sceneView						= (GameObject) MonoBehaviour.Instantiate(Resources.Load(Scene_10_Data.SCENE_RESOURCE_PATH) as GameObject);
		}
		else if(sceneSuiteID == SceneData.SCENE_SUITE_11){
			_sceneView						= (GameObject) MonoBehaviour.Instantiate(Resources.Load(Scene_11_Data.SCENE_RESOURCE_PATH) as GameObject);
		}
		else{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		_sceneTransform					= _sceneView.transform;
		
		// If the optional FrontSkin child exists, its first child renderer is switched to the
		// no-effect double-sided shader.
		if(_sceneTransform.Find("FrontSkin")){
			((Renderer)_sceneTransform.Find("FrontSkin").GetComponentInChildren(typeof(Renderer))).material.shader 
				= Shader.Find("lanraRa/Both Side Vertex Lit No Effect");
		}
	
		// Platform is created after the prefab is instantiated because it receives the scene
		// transform.
		_platform					= new Platform(_sceneSuiteID, _sceneTransform, _mainCamera);
		
		int 	landScapeID			= 0;
		if(sceneSuiteID == SceneData.SCENE_SUITE_6){
			_mainCamera.SetBackGroundColor(Scene_06_Data.SKY_COLOR);
			_landScapeNum				= Scene_06_Data.LANDSCAPE_NUM;
			_landScapeList				= new BaseLandScape[_landScapeNum];
			
			// Landscapes are indexed from 0 to LANDSCAPE_NUM-1, e.g. a count of 3 builds ids 0, 1
			// and 2, each given the camera and scene transform.
			for(landScapeID = 0; landScapeID < _landScapeNum; landScapeID++)
				_landScapeList[landScapeID]	= new BaseLandScape(sceneSuiteID, landScapeID, _mainCamera, _sceneTransform);
		}
		else if(sceneSuiteID == SceneData.SCENE_SUITE_7){
			_mainCamera.SetBackGroundColor(Scene_07_Data.SKY_COLOR);
			_landScapeNum				= Scene_07_Data.LANDSCAPE_NUM;
			_landScapeList				= new BaseLandScape[_landScapeNum];
			
			for(landScapeID = 0; landScapeID < _landScapeNum; landScapeID++)
				_landScapeList[landScapeID]	= new BaseLandScape(sceneSuiteID, landScapeID, _mainCamera, _sceneTransform);
		}
		else if(sceneSuiteID == SceneData.SCENE_SUITE_8){
			_mainCamera.SetBackGroundColor(Scene_08_Data.SKY_COLOR);
			_landScapeNum				= Scene_08_Data.LANDSCAPE_NUM;
			_landScapeList				= new BaseLandScape[_landScapeNum];
			
			for(landScapeID = 0; landScapeID < _landScapeNum; landScapeID++)
				_landScapeList[landScapeID]	= new BaseLandScape(sceneSuiteID, landScapeID, _mainCamera, _sceneTransform);
		}
		else if(sceneSuiteID == SceneData.SCENE_SUITE_9){
			_mainCamera.SetBackGroundColor(Scene_09_Data.SKY_COLOR);
			_landScapeNum				= Scene_09_Data.LANDSCAPE_NUM;
			_landScapeList				= new BaseLandScape[_landScapeNum];
			
			for(landScapeID = 0; landScapeID < _landScapeNum; landScapeID++)
				_landScapeList[landScapeID]	= new BaseLandScape(sceneSuiteID, landScapeID, _mainCamera, _sceneTransform);
		}
		else if(sceneSuiteID == SceneData.SCENE_SUITE_10){
			_mainCamera.SetBackGroundColor(Scene_10_Data.SKY_COLOR);
			_landScapeNum				= Scene_10_Data.LANDSCAPE_NUM;
			_landScapeList				= new BaseLandScape[_landScapeNum];
			
			for(landScapeID = 0; landScapeID < _landScapeNum; landScapeID++)
				_landScapeList[landScapeID]	= new BaseLandScape(sceneSuiteID, landScapeID, _mainCamera, _sceneTransform);
		}
		else if(sceneSuiteID == SceneData.SCENE_SUITE_11){
			_mainCamera.SetBackGroundColor(Scene_11_Data.SKY_COLOR);
			_landScapeNum				= Scene_11_Data.LANDSCAPE_NUM;
			_landScapeList				= new BaseLandScape[_landScapeNum];
			
			for(landScapeID = 0; landScapeID < _landScapeNum; landScapeID++)
				_landScapeList[landScapeID]	= new BaseLandScape(sceneSuiteID, landScapeID, _mainCamera, _sceneTransform);
		}
		else{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		// The particle effect needs only the suite id and is created last.
		_fullScreenParticleEffect	= new FullScreenParticleEffect(_sceneSuiteID);
	}
	/// <summary>
	/// Each frame runs the platform first, then the landscapes in index order, then the full-screen
	/// effect.
	/// </summary>
	public virtual void Core() {
		_platform.Core();
		for(int landScapeID = 0; landScapeID < _landScapeNum; landScapeID++)
				_landScapeList[landScapeID].Core();
		_fullScreenParticleEffect.Core();
	}	
	public virtual void Destroy() {
		_mainCamera					= null;
		
		_fullScreenParticleEffect.Destroy();
		
		_platform.Destroy();
		_platform					= null;
		
		// _landScapeNum keeps its value after the list is nulled, so Core must not run after
		// Destroy.
		for(int landScapeID = 0; landScapeID < _landScapeNum; landScapeID++){
			_landScapeList[landScapeID].Destroy();
			_landScapeList[landScapeID]	= null;
		}
		_landScapeList				= null;
		_sceneTransform				= null;
		
		_sceneView					= null;
	}		
}
