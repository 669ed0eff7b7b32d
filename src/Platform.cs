/*
 * Tiles the ground platform under the camera and scatters decoration items ahead of it. The
 * constructor reads sizes, depth, offsets, border and item settings from the data of scene suites
 * 6 to 11. Init then finds child transforms named Platform1 to PlatformN and PlatformItem1 to
 * PlatformItemM, lays the tiles edge to edge and parks every item at the hidden z. Each Core call
 * moves at most one tile from one end of the row to the other, so the row keeps covering the
 * screen plus a border on both sides. Core also respawns items that are parked or have passed the
 * level's left edge.
 */
using System;

[System.Serializable]
public class Platform
{
	protected int _sceneSuiteID;
	protected UnityEngine.Transform _sceneTransform;

	/// <summary>
	/// Extra world width beyond each screen edge that the tile row must cover.
	/// </summary>
	protected int _cameraBorder;

	protected int _blockViewWidth;
	protected int _blockViewHeight;
	
	/// <summary>
	/// Tiles ordered left to right; Core rotates the array whenever it moves a tile, so index 0
	/// stays the leftmost.
	/// </summary>
	protected UnityEngine.Transform[] _blockTransformList;
	protected int _blockNum;
	protected int _blockZPos;
	protected int _blockYPos;

	protected int _platformItemNum;
	protected UnityEngine.Transform[] _platformItemList;
	protected int _platformItemIntervalX;
	/// <summary>
	/// Minimum and maximum depth for a randomly placed item.
	/// </summary>
	protected UnityEngine.Vector2 _platformItemZRange;
	
	protected BasicCamera _mainCamera;
	
	public Platform (int sceneSuitID, UnityEngine.Transform sceneTransform, BasicCamera mainCamera) {
		_sceneSuiteID = sceneSuitID;
		_sceneTransform = sceneTransform;
		_mainCamera = mainCamera;

		if (_sceneSuiteID == SceneData.SCENE_SUITE_6) {
			_blockViewWidth = (int)Scene_06_Data.PLATFORM_SIZE.x;
			_blockViewHeight = (int)Scene_06_Data.PLATFORM_SIZE.y;
			_blockZPos = Scene_06_Data.PLATFORM_START_Z;
			_blockYPos = Scene_06_Data.PLATFORM_OFFSET_Y;
			_cameraBorder = Scene_06_Data.PLATFORM_CAMERA_BORDER;
			_platformItemNum = Scene_06_Data.PLATFROM_ITEM_NUM;
			_platformItemIntervalX = Scene_06_Data.PLATFORM_ITEM_RANDOM_INTERVAL;
			_platformItemZRange = Scene_06_Data.PLATFORM_ITEM_Z_RANGE;
		} else if (_sceneSuiteID == SceneData.SCENE_SUITE_7) {
			_blockViewWidth = (int)Scene_07_Data.PLATFORM_SIZE.x;
			_blockViewHeight = (int)Scene_07_Data.PLATFORM_SIZE.y;
			_blockZPos = Scene_07_Data.PLATFORM_START_Z;
			_blockYPos = Scene_07_Data.PLATFORM_OFFSET_Y;
			_cameraBorder = Scene_07_Data.PLATFORM_CAMERA_BORDER;
			_platformItemNum = Scene_07_Data.PLATFROM_ITEM_NUM;
			_platformItemIntervalX = Scene_07_Data.PLATFORM_ITEM_RANDOM_INTERVAL;
			_platformItemZRange = Scene_07_Data.PLATFORM_ITEM_Z_RANGE;
		} else if (_sceneSuiteID == SceneData.SCENE_SUITE_8) {
			_blockViewWidth = (int)Scene_08_Data.PLATFORM_SIZE.x;
			_blockViewHeight = (int)Scene_08_Data.PLATFORM_SIZE.y;
			_blockZPos = Scene_08_Data.PLATFORM_START_Z;
			_blockYPos = Scene_08_Data.PLATFORM_OFFSET_Y;
			_cameraBorder = Scene_08_Data.PLATFORM_CAMERA_BORDER;
			_platformItemNum = Scene_08_Data.PLATFROM_ITEM_NUM;
			_platformItemIntervalX = Scene_08_Data.PLATFORM_ITEM_RANDOM_INTERVAL;
			_platformItemZRange = Scene_08_Data.PLATFORM_ITEM_Z_RANGE;
		} else if (_sceneSuiteID == SceneData.SCENE_SUITE_9) {
			_blockViewWidth = (int)Scene_09_Data.PLATFORM_SIZE.x;
			_blockViewHeight = (int)Scene_09_Data.PLATFORM_SIZE.y;
			_blockZPos = Scene_09_Data.PLATFORM_START_Z;
			_blockYPos = Scene_09_Data.PLATFORM_OFFSET_Y;
			_cameraBorder = Scene_09_Data.PLATFORM_CAMERA_BORDER;
			_platformItemNum = Scene_09_Data.PLATFROM_ITEM_NUM;
			_platformItemIntervalX = Scene_09_Data.PLATFORM_ITEM_RANDOM_INTERVAL;
			_platformItemZRange = Scene_09_Data.PLATFORM_ITEM_Z_RANGE;
		} else if (_sceneSuiteID == SceneData.SCENE_SUITE_10) {
			_blockViewWidth = (int)Scene_10_Data.PLATFORM_SIZE.x;
			_blockViewHeight = (int)Scene_10_Data.PLATFORM_SIZE.y;
			_blockZPos = Scene_10_Data.PLATFORM_START_Z;
			_blockYPos = Scene_10_Data.PLATFORM_OFFSET_Y;
			_cameraBorder = Scene_10_Data.PLATFORM_CAMERA_BORDER;
			_platformItemNum = Scene_10_Data.PLATFROM_ITEM_NUM;
			_platformItemIntervalX = Scene_10_Data.PLATFORM_ITEM_RANDOM_INTERVAL;
			_platformItemZRange = Scene_10_Data.PLATFORM_ITEM_Z_RANGE;
		} else if (_sceneSuiteID == SceneData.SCENE_SUITE_11) {
			_blockViewWidth = (int)Scene_11_Data.PLATFORM_SIZE.x;
			_blockViewHeight = (int)Scene_11_Data.PLATFORM_SIZE.y;
			_blockZPos = Scene_11_Data.PLATFORM_START_Z;
			_blockYPos = Scene_11_Data.PLATFORM_OFFSET_Y;
			_cameraBorder = Scene_11_Data.PLATFORM_CAMERA_BORDER;
			_platformItemNum = Scene_11_Data.PLATFROM_ITEM_NUM;
			_platformItemIntervalX = Scene_11_Data.PLATFORM_ITEM_RANDOM_INTERVAL;
			_platformItemZRange = Scene_11_Data.PLATFORM_ITEM_Z_RANGE;
		} else
		{
			// A suite ID outside 6 to 11 throws before Init.
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		Init();
	}
	
	/// <summary>
	/// Only drops references; the tile and item objects stay in the scene.
	/// </summary>
	public virtual void Destroy() {
		_sceneTransform = null;
		_mainCamera = null;
		for (int i = 0; i < _blockNum; i++){
			_blockTransformList[i] = null;
		}
		_blockTransformList = null;
		
		for (int i = 0; i < _platformItemNum; i++){
			_platformItemList[i] = null;
		}
		_platformItemList = null;
	}
	
	/// <summary>
	/// The tile is tilted by PLANTFORM_RATATION_X degrees, so its centre sits half its height times
	/// the sine of that angle above the y given by its start z times Z_Y_RATIO plus the y offset;
	/// the result is truncated to int.
	/// </summary>
	protected virtual int CalculateYPos() {
		return (int)(_blockZPos * LevelConstants.Z_Y_RATIO + _blockViewHeight * UnityEngine.Mathf.Sin(LevelConstants.PLANTFORM_RATATION_X * Mole2dxMath.ANGLE_TO_RADI) * 0.5f + _blockYPos);
	}
	
	/// <summary>
	/// Moves the centre back by half the height times the cosine of the tilt; with start z 100,
	/// height 200 and a 60 degree tilt this gives 100 + 200 * 0.5 * 0.5 = 150.
	/// </summary>
	protected virtual int CalculateZPos() {
		return (int)(_blockZPos + _blockViewHeight * UnityEngine.Mathf.Cos(LevelConstants.PLANTFORM_RATATION_X * Mole2dxMath.ANGLE_TO_RADI) * 0.5f);
	}
	
	protected virtual void Init () {
		// Enough tiles to span the screen plus both borders, plus two spares for recycling; with
		// screen width 1136, border 100 and tile width 400, (1136 + 200) / 400 truncates to 3, so
		// there are 5 tiles.
		_blockNum = (int)((GlobalVars.GetScreenWidth() + _cameraBorder * 2) / _blockViewWidth) + 2;
		_blockTransformList = new UnityEngine.Transform[_blockNum];
		for (int i = 0; i < _blockNum; i++) {
			_blockTransformList[i] = _sceneTransform.Find("Platform" + (i + 1));
			// Centres go at width * (i + 0.5) - border, so the first tile's left edge is at minus
			// the border; the example gives centres 100, 500, 900, 1300 and 1700.
			_blockTransformList[i].position = new UnityEngine.Vector3(_blockViewWidth * (i + 0.5f) - _cameraBorder, CalculateYPos(), CalculateZPos());
		}
		_platformItemList = new UnityEngine.Transform[_platformItemNum];
		for (int i = 0; i < _platformItemNum; i++) {
			_platformItemList[i] = _sceneTransform.Find ("PlatformItem" + (i + 1));
			// Parking at CAMERA_INVISIBLE_Z marks the item as unplaced, which Core checks to spawn
			// it.
			_platformItemList[i].position = new UnityEngine.Vector3(0, 0, GlobalVars.CAMERA_INVISIBLE_Z);
		}
	}
	
	public virtual void Core () {
		UnityEngine.Vector3 cameraCenterPosition = MonoBasicLevel.levelManager.GetMainCamera().GetCenterPosition();
		// When the leftmost tile's left edge is right of the needed left bound, the rightmost tile
		// moves one width left of it and the array shifts right by one; only one tile moves per
		// call, so a sudden camera jump is caught up over several calls.
		if (_blockTransformList[0].position.x - _blockViewWidth / 2 > cameraCenterPosition.x - GlobalVars.GetScreenWidth() / 2 - _cameraBorder) {
			UnityEngine.Transform blockTransform = _blockTransformList[_blockNum - 1];
			float tempFloat = _blockTransformList[0].position.x - _blockViewWidth;
			UnityEngine.Vector3 tempVector = blockTransform.position;
			tempVector.x = tempFloat;
			blockTransform.position = tempVector;
			for (int i = _blockNum - 1; i > 0; i--) {
				_blockTransformList[i] = _blockTransformList[i - 1];
			}
			_blockTransformList[0] = blockTransform;
		} else if (_blockTransformList[_blockNum - 1].position.x + _blockViewWidth / 2 < cameraCenterPosition.x + GlobalVars.GetScreenWidth () / 2 + _cameraBorder) {
			UnityEngine.Transform blockTransform = _blockTransformList[0];
			float tempFloat = _blockTransformList[_blockNum - 1].position.x + _blockViewWidth;
			UnityEngine.Vector3 tempVector = blockTransform.position;
			tempVector.x = tempFloat;
			blockTransform.position = tempVector;
			for (int i = 0; i < _blockNum - 1; i++) {
				_blockTransformList[i] = _blockTransformList[i + 1];
			}
			_blockTransformList[_blockNum - 1] = blockTransform;
		}
		for (int i = 0; i < _platformItemNum; i++) {
			//檢查Z值，位於隱藏位置就是達成條件
			if (_platformItemList[i].position.z == GlobalVars.CAMERA_INVISIBLE_Z) {
				// Each placement picks a random depth and measures the visible width there, so the
				// spawn window scales with that width.
				float tempFloat = UnityEngine.Random.Range(_platformItemZRange.x, _platformItemZRange.y);
				UnityEngine.Vector2 leftXRIghtX = _mainCamera.GetLevelPerspectiveLeftXRightXByWorldPoint(new UnityEngine.Vector3(0, 0, tempFloat));
				float calculationScreenWidth = leftXRIghtX.y - leftXRIghtX.x;
				// x falls between half a visible width and one and a half widths right of the
				// camera centre, shifted by i intervals; with camera x 0, width 1000, interval 300
				// and i 1 the range is 800 to 1800, and y is the depth times Z_Y_RATIO.
				float posX = UnityEngine.Random.Range(cameraCenterPosition.x + calculationScreenWidth / 2 + i * _platformItemIntervalX, cameraCenterPosition.x + calculationScreenWidth / 2 * 3 + i * _platformItemIntervalX);
				_platformItemList[i].position = new UnityEngine.Vector3(posX, tempFloat * LevelConstants.Z_Y_RATIO, tempFloat);
			} else if (_platformItemList[i].position.x < MonoBasicLevel.levelManager.GetLevelLeftX()) {//會跳至最前面繼續尋找下一個z值生成
				// The search includes this item itself, and the new window is measured from the
				// largest item x plus one interval instead of from the camera.
				float maxX = _platformItemList[i].position.x;
				for (int j = 0; j < _platformItemNum; j++) {
					if (maxX < _platformItemList[j].position.x) {
						maxX = _platformItemList[j].position.x;
					}
				}
				float tempFloat = UnityEngine.Random.Range(_platformItemZRange.x, _platformItemZRange.y);
				UnityEngine.Vector2 leftXRIghtX = _mainCamera.GetLevelPerspectiveLeftXRightXByWorldPoint(new UnityEngine.Vector3(0, 0, tempFloat));
				float calculationScreenWidth = leftXRIghtX.y - leftXRIghtX.x;
				float posX = UnityEngine.Random.Range(maxX + calculationScreenWidth / 2 + _platformItemIntervalX, maxX + calculationScreenWidth / 2 * 3 + _platformItemIntervalX);
				_platformItemList[i].position = new UnityEngine.Vector3(posX, tempFloat * LevelConstants.Z_Y_RATIO, tempFloat);
			}
		}
	}
}
