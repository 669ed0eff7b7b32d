/*
 * Positions one background landscape block so it scrolls with parallax behind the camera. The
 * constructor reads the block's path, size, start position, repeat interval and follow ratios from
 * the data of scene suites 6 to 11, indexed by the landscape ID. It then calls Init, which records
 * the visible width at the block's depth and places the block at its start. Core is then called
 * repeatedly: it snaps the block to the interval step nearest the camera and offsets it by the
 * follow ratios. Destroy only drops the references it holds.
 */
using System;

[System.Serializable]
public class BaseLandScape
{
	protected int _sceneSuiteID;
	protected UnityEngine.Transform _sceneTransform;

	protected int _landScapeID;
	protected float _perspectiveScreenWidth;
	//Block
	protected UnityEngine.Transform _blockTransform;
	protected int _blockViewWidth;
	protected int _blockViewHeight;
	protected UnityEngine.Vector3 _blockInitPos;
	/// <summary>
	/// Distance in world x between repeats of the landscape; Core snaps the block to the initial x
	/// plus a whole number of these.
	/// </summary>
	protected int _blockInterval;
	/// <summary>
	/// Per-axis share of camera movement the block follows: x scales the camera's distance from the
	/// snapped step, and y scales the camera's local y offset.
	/// </summary>
	protected UnityEngine.Vector2 _followCameraRatio;
	protected BasicCamera _mainCamera;

	public BaseLandScape (int sceneSuitID, int landScapeID, BasicCamera mainCamera, UnityEngine.Transform sceneTransform) {
		_sceneSuiteID = sceneSuitID;
		_sceneTransform = sceneTransform;

		_landScapeID = landScapeID;
		_mainCamera = mainCamera;

		if (_sceneSuiteID == SceneData.SCENE_SUITE_6) {
			_blockTransform = _sceneTransform.Find(Scene_06_Data.LANDSCAPE_PATH_LIST[_landScapeID]);
			_blockViewWidth = (int)Scene_06_Data.LANDSCAPE_SIZE[_landScapeID].x;
			_blockViewHeight = (int)Scene_06_Data.LANDSCAPE_SIZE[_landScapeID].y;
			_blockInitPos = Scene_06_Data.LANDSCAPE_INIT_POS[_landScapeID];
			_blockInterval = Scene_06_Data.LANDSCAPE_INTERVAL[_landScapeID];
			_followCameraRatio = Scene_06_Data.LANDSCAPE_CAMERA_FOLLOW_RATIO[_landScapeID];
		} else if (_sceneSuiteID == SceneData.SCENE_SUITE_7) {
			_blockTransform = _sceneTransform.Find(Scene_07_Data.LANDSCAPE_PATH_LIST[_landScapeID]);
			_blockViewWidth = (int)Scene_07_Data.LANDSCAPE_SIZE[_landScapeID].x;
			_blockViewHeight = (int)Scene_07_Data.LANDSCAPE_SIZE[_landScapeID].y;
			_blockInitPos = Scene_07_Data.LANDSCAPE_INIT_POS[_landScapeID];
			_blockInterval = Scene_07_Data.LANDSCAPE_INTERVAL[_landScapeID];
			_followCameraRatio = Scene_07_Data.LANDSCAPE_CAMERA_FOLLOW_RATIO[_landScapeID];
		} else if (_sceneSuiteID == SceneData.SCENE_SUITE_8) {
			_blockTransform = _sceneTransform.Find(Scene_08_Data.LANDSCAPE_PATH_LIST[_landScapeID]);
			_blockViewWidth = (int)Scene_08_Data.LANDSCAPE_SIZE[_landScapeID].x;
			_blockViewHeight = (int)Scene_08_Data.LANDSCAPE_SIZE[_landScapeID].y;
			_blockInitPos = Scene_08_Data.LANDSCAPE_INIT_POS[_landScapeID];
			_blockInterval = Scene_08_Data.LANDSCAPE_INTERVAL[_landScapeID];
			_followCameraRatio = Scene_08_Data.LANDSCAPE_CAMERA_FOLLOW_RATIO[_landScapeID];
		} else if (_sceneSuiteID == SceneData.SCENE_SUITE_9) {
			_blockTransform = _sceneTransform.Find(Scene_09_Data.LANDSCAPE_PATH_LIST[_landScapeID]);
			_blockViewWidth = (int)Scene_09_Data.LANDSCAPE_SIZE[_landScapeID].x;
			_blockViewHeight = (int)Scene_09_Data.LANDSCAPE_SIZE[_landScapeID].y;
			_blockInitPos = Scene_09_Data.LANDSCAPE_INIT_POS[_landScapeID];
			_blockInterval = Scene_09_Data.LANDSCAPE_INTERVAL[_landScapeID];
			_followCameraRatio = Scene_09_Data.LANDSCAPE_CAMERA_FOLLOW_RATIO[_landScapeID];
		} else if (_sceneSuiteID == SceneData.SCENE_SUITE_10) {
			_blockTransform = _sceneTransform.Find(Scene_10_Data.LANDSCAPE_PATH_LIST[_landScapeID]);
			_blockViewWidth = (int)Scene_10_Data.LANDSCAPE_SIZE[_landScapeID].x;
			_blockViewHeight = (int)Scene_10_Data.LANDSCAPE_SIZE[_landScapeID].y;
			_blockInitPos = Scene_10_Data.LANDSCAPE_INIT_POS[_landScapeID];
			_blockInterval = Scene_10_Data.LANDSCAPE_INTERVAL[_landScapeID];
			_followCameraRatio = Scene_10_Data.LANDSCAPE_CAMERA_FOLLOW_RATIO[_landScapeID];
		} else if (_sceneSuiteID == SceneData.SCENE_SUITE_11) {
			_blockTransform = _sceneTransform.Find(Scene_11_Data.LANDSCAPE_PATH_LIST[_landScapeID]);
			_blockViewWidth = (int)Scene_11_Data.LANDSCAPE_SIZE[_landScapeID].x;
			_blockViewHeight = (int)Scene_11_Data.LANDSCAPE_SIZE[_landScapeID].y;
			_blockInitPos = Scene_11_Data.LANDSCAPE_INIT_POS[_landScapeID];
			_blockInterval = Scene_11_Data.LANDSCAPE_INTERVAL[_landScapeID];
			_followCameraRatio = Scene_11_Data.LANDSCAPE_CAMERA_FOLLOW_RATIO[_landScapeID];
		} else
		{
			// A suite ID outside 6 to 11 leaves every field unset, so construction stops here.
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		// Init runs last because it reads _mainCamera, _blockInitPos and _blockTransform set
		// above; as a virtual call from the constructor, a subclass override runs before that
		// subclass's own constructor body.
		Init();
	}
	
	/// <summary>
	/// Only nulls the references and leaves the scene objects in place; Core or Init must not run
	/// afterwards.
	/// </summary>
	public virtual void Destroy() {
		_sceneTransform = null;
		_blockTransform = null;
		_mainCamera = null;
	}
	
	protected virtual void Init() {
		UnityEngine.Vector2 leftXRIghtX = _mainCamera.GetLevelPerspectiveLeftXRightXByWorldPoint(_blockInitPos);
		// x and y of the returned vector are the left and right world x at that depth, so their
		// difference is the visible width there.
		_perspectiveScreenWidth = (float)(leftXRIghtX.y - leftXRIghtX.x);
		_blockTransform.position = _blockInitPos;
	}
	
	public virtual void Core() {
		UnityEngine.Vector3 cameraCenterPosition = _mainCamera.GetCenterPosition();
		float pastBlockXPos = cameraCenterPosition.x;
		// Casting truncates, and the half-interval test below rounds up, so the index lands on the
		// step nearest the camera; with init x 0, interval 1000 and camera x 2600, the index is 2,
		// deltaX is 600, which is over 500, so it becomes 3 and blockXPos is 3000.
		int blockIndex = (int)((pastBlockXPos - _blockInitPos.x) / _blockInterval);
		float deltaX = pastBlockXPos - blockIndex * _blockInterval - _blockInitPos.x;
		// _blockInterval / 2 is integer division, so an odd interval of 1001 compares against 500.
		if (deltaX > _blockInterval / 2) {
			blockIndex++;
		}
		float blockXPos = _blockInitPos.x + blockIndex * _blockInterval;
		
		// The block sits at that step plus ratio.x of the camera's distance from it; with ratio.x
		// 0.5 the example gives 3000 + (2600 - 3000) * 0.5 = 2800, and ratio.x 0 would pin it to
		// the step.
		float currentBlockXPos = blockXPos + (pastBlockXPos - blockXPos) * _followCameraRatio.x;
		float currentBlockYPos = _blockInitPos.y + _mainCamera.GetCameraLocalYOffset() * _followCameraRatio.y;
		
		// Each axis is written back only when it differs, through a copy because a Transform
		// position is a struct value.
		if (_blockTransform.position.x != currentBlockXPos) {
			float tempFloat;
			UnityEngine.Vector3 tempVector3;
			tempVector3 = _blockTransform.position;
			tempVector3.x = tempFloat = currentBlockXPos;
			_blockTransform.position = tempVector3;
		}
		if (_blockTransform.position.y != currentBlockYPos) {
			float tempFloat;
			UnityEngine.Vector3 tempVector3;
			tempVector3 = _blockTransform.position;
			tempVector3.y = tempFloat = currentBlockYPos;
			_blockTransform.position = tempVector3;
		}
	}
}
