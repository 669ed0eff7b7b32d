/*
 * Wraps a camera instantiated from a resource prefab, with a hand-set projection matrix and a
 * starting z chosen by the detected screen mode. Each frame, Core eases the camera toward the
 * point GetTargetPosition derives from the followed player, clamps it to the level bounds and,
 * while a shake is running, adds a random offset that fades over the shake's duration.
 * ActShakeEffect and Core share the three shake fields. RunAtStart snaps straight to the target.
 * The remaining methods map between world and screen space with the same camera.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BasicCamera
{
	// Camera
	[System.NonSerialized]
	public static float CAMERA_SHAKE_RATIO = 1.5f;
	
	/// <summary>
	/// Horizontal lead placed ahead of the followed player. With a 960-wide logical screen it is
	/// (0.618 - 0.5) * 960 = 113.28 world units.
	/// </summary>
	private float _xShiftOffset;
	
	[System.NonSerialized]
	private static float X_SHIFT_RATIO_WHEN_PLAYER_STOP = 0.618f;
	
	private Camera _camera;
	
	private Transform _cameraTransform;
	
	/// <summary>
	/// Clamp bounds for the camera centre, not the level edges. The constructor pulls the x bounds
	/// inward by half the logical screen width.
	/// </summary>
	private int _cameraLowerY;
	
	private int _cameraUpperY;
	
	private int _cameraLeftX;
	
	private int _cameraRightX;
	
	private bool _isFollowPlayer;
	
	private int _cameraNearZ;
	
	/// <summary>
	/// Lerp factor: each Core call moves Time.deltaTime * 4 of the remaining gap, about 6.7% per
	/// frame at 60 fps.
	/// </summary>
	[System.NonSerialized]
	private static int SPRINTNESS = 4;
	
	/// <summary>
	/// Shake state: seconds left, the starting duration used for the fade, and the peak offset
	/// radius.
	/// </summary>
	private float _shakeTimeLeft;
	
	private float _totalShakeTime;
	
	private float _shakeRange;
	
	public BasicCamera(int cameraLowerY, int cameraUpperY, int cameraLeftX, int cameraRightX)
	{
		this._camera = (Camera)(GameObject.Instantiate(Resources.Load(InLevelUIData.MAIN_CAMERA_RESOURCE_PATH)) as GameObject).GetComponent(typeof(Camera));
		this._cameraTransform = this._camera.transform;
		
		Vector3 eulerAngles = this._cameraTransform.localEulerAngles;
		eulerAngles.x = GlobalVars.CAMERA_X_ORIGINAL_ROTATION;
		this._cameraTransform.localEulerAngles = eulerAngles;
		this._cameraNearZ = GlobalVars.CAMERA_NEAR_Z_3_2;
		
		this._cameraLowerY = cameraLowerY;
		this._cameraUpperY = cameraUpperY;
		// With cameraLeftX 0 and a 960 logical width, the centre may go no further left than 480,
		// so the screen's left edge stays on the level edge.
		this._cameraLeftX = cameraLeftX + (GlobalVars.GetScreenWidth() / 2);
		this._cameraRightX = cameraRightX - (GlobalVars.GetScreenWidth() / 2);
		this._xShiftOffset = (X_SHIFT_RATIO_WHEN_PLAYER_STOP - 0.5f) * GlobalVars.GetScreenWidth();
		this._shakeTimeLeft = 0;
		this._totalShakeTime = 0;
		this._shakeRange = 0;
		
		this._isFollowPlayer = false;
		Matrix4x4 perspectiveMatrix = this._camera.projectionMatrix;
		
		// The 3:2 value is the default; the IPAD_SCREEN_MODE and IPHONE_5_SCREEN_MODE branches
		// replace it along with the near z. Writing projectionMatrix back replaces the projection
		// Unity would build from the field of view.
		perspectiveMatrix.m00 = GlobalVars.CAMERA_PERSPECTIVE_MATRIX_00_3_2;
		if (GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
		{
			perspectiveMatrix.m00 = GlobalVars.CAMERA_PERSPECTIVE_MATRIX_00_4_3;
			this._cameraNearZ = GlobalVars.CAMERA_NEAR_Z_4_3;
		} 
		else if (GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE)
		{
			perspectiveMatrix.m00 = GlobalVars.CAMERA_PERSPECTIVE_MATRIX_00_16_9;
			this._cameraNearZ = GlobalVars.CAMERA_NEAR_Z_16_9;
		} 
		
		perspectiveMatrix.m11 = GlobalVars.CAMERA_PERSPECTIVE_MATRIX_11;
		perspectiveMatrix.m22 = GlobalVars.CAMERA_PERSPECTIVE_MATRIX_22;
		perspectiveMatrix.m23 = GlobalVars.CAMERA_PERSPECTIVE_MATRIX_23;
		perspectiveMatrix.m32 = GlobalVars.CAMERA_PERSPECTIVE_MATRIX_32;
		perspectiveMatrix.m33 = GlobalVars.CAMERA_PERSPECTIVE_MATRIX_33;
		
		this._camera.projectionMatrix = perspectiveMatrix;
		
		this._cameraTransform.position = (new Vector3(this._cameraTransform.position.x, this._cameraTransform.position.y, this._cameraNearZ));
	}

	/// <summary>
	/// Snaps without easing. When not following, the target is the current position, so the camera
	/// stays put.
	/// </summary>
	public virtual void RunAtStart() {
		this._cameraTransform.position = this.GetTargetPosition();
	}

	public virtual void Core() {
		// The left bound is re-read from the level manager every frame, so it tracks a moving
		// level left edge. The right bound keeps its constructor value.
		this._cameraLeftX = MonoBasicLevel.levelManager.GetLevelLeftX() + (GlobalVars.GetScreenWidth() / 2);
		Vector3 newLocation = Vector3.Lerp(this._cameraTransform.position, this.GetTargetPosition(), Time.deltaTime * SPRINTNESS);
		
		// Clamping happens before the shake is added, so a shake can briefly carry the camera past
		// the bounds.
		if (newLocation.x < this._cameraLeftX)
		{
			newLocation.x = this._cameraLeftX;
		}
		else
		{
			if (newLocation.x > this._cameraRightX)
			{
				newLocation.x = this._cameraRightX;
			}
		}
		
		if (newLocation.y < this._cameraLowerY)
		{
			newLocation.y = this._cameraLowerY;
		}
		else
		{
			if (newLocation.y > this._cameraUpperY)
			{
				newLocation.y = this._cameraUpperY;
			}
		}
		
		this._cameraTransform.position = newLocation;
		
		// Amplitude fades with the square root of the fraction of time left. With range 10 and
		// half the time remaining, the radius reaches up to about 7.07. The shaken position is
		// written to the transform, so the next frame's Lerp starts from it and eases the offset
		// out.
		if (this._shakeTimeLeft > 0)
		{
			Vector2 randomShake = UnityEngine.Random.insideUnitCircle * this._shakeRange * Mathf.Pow(this._shakeTimeLeft / this._totalShakeTime, 0.5f);
			Vector3 posWithShakeX = this._cameraTransform.position;
			posWithShakeX.x = this._cameraTransform.position.x + randomShake.x;
			this._cameraTransform.position = posWithShakeX;
			Vector3 posWithShakeY = this._cameraTransform.position;
			posWithShakeY.y = this._cameraTransform.position.y + randomShake.y;
			this._cameraTransform.position = posWithShakeY;
			Vector3 posWithShakeZ = this._cameraTransform.position;
			// Z moves by the full range on every shaking frame, without the fade that x and y get.
			posWithShakeZ.z = this._cameraTransform.position.z + this._shakeRange;
			this._cameraTransform.position = posWithShakeZ;
			this._shakeTimeLeft -= Time.deltaTime;
		}
	}

	/// <summary>
	/// Returns the followed player's position shifted ahead in the facing direction, scaled and
	/// raised in y, and placed at the near z. When not following, it returns the camera's own
	/// position.
	/// </summary>
	private Vector3 GetTargetPosition() {
		Vector3 result;
		if (this._isFollowPlayer)
		{
			BasicPlayer followedOne = null;
			
			// In PvP, the remote player is followed only once the local player has died and
			// skipped revive while the remote player has not done both. Otherwise the local player
			// is followed.
			if (MonoBasicLevel.levelManager.IsPvPLevel())
			{
				if (MonoBasicLevel.levelManager.GetPlayer().IsDied() && MonoBasicLevel.levelManager.GetPlayer().IsReviveSkipped()
					&& (!MonoBasicLevel.levelManager.GetRemotePlayer().IsDied() || !MonoBasicLevel.levelManager.GetRemotePlayer().IsReviveSkipped()))
				{
					followedOne = MonoBasicLevel.levelManager.GetRemotePlayer();
				}
				else
				{
					followedOne = MonoBasicLevel.levelManager.GetPlayer();
				}
			}
			else
			{
				followedOne = MonoBasicLevel.levelManager.GetPlayer();
			}
			
			Vector3 pos = followedOne.GetPosition();
			
			if (followedOne.IsFaceLeft())
			{
				pos.x = pos.x - this._xShiftOffset;
			}
			else
			{
				pos.x = pos.x + this._xShiftOffset;
			}
			
			// Example: a player y of 200 becomes 200 * 0.9 + 100 = 280.
			pos.y = pos.y * GlobalVars.CAMERA_FOLLOW_Y_RATIO;
			pos.y = pos.y + GlobalVars.CAMERA_FOCUS_POINT_OFFSET_ON_Y;
			
			// CAMERA_FOLLOW_Z_RATIO defaults to 0, so the target z is then just _cameraNearZ.
			pos.z = this._cameraNearZ + (pos.z * GlobalVars.CAMERA_FOLLOW_Z_RATIO);
			result = pos;
		}
		else
		{
			result = this._cameraTransform.position;
		}
		return result;
	}

	public virtual void SetFollowPlayer(bool isFollow) {
		this._isFollowPlayer = isFollow;
	}

	public virtual Vector3 GetCenterPosition() {
		return this._cameraTransform.position;
	}

	/// <summary>
	/// True when the centre is within one unit of, or beyond, either horizontal clamp bound.
	/// </summary>
	public virtual bool CameraHitBorder() {
		bool result = (this._cameraTransform.position.x - this._cameraLeftX < 1f);
		if (!result)
		{
			result = (this._cameraRightX - this._cameraTransform.position.x < 1f);
		}
		return result;
	}

	/// <summary>
	/// Keeps the point's screen y and depth, then unprojects the screen's left edge (x 0) and right
	/// edge (Screen.width) at that depth. It returns their world x values as x and y.
	/// </summary>
	public virtual Vector2 GetLevelPerspectiveLeftXRightXByWorldPoint(Vector3 worldPoint) {
		Vector2 leftRightX = new Vector2(0, 0);
		Vector3 screenPoint = this._camera.WorldToScreenPoint(worldPoint);
		screenPoint.x = 0;
		leftRightX.x = this._camera.ScreenToWorldPoint(screenPoint).x;
		screenPoint.x = Screen.width;
		leftRightX.y = this._camera.ScreenToWorldPoint(screenPoint).x;
		return leftRightX;
	}

	/// <summary>
	/// Edges count as inside. The test uses the real Screen size, not the logical size from
	/// GlobalVars.
	/// </summary>
	public virtual bool IsWithinScreen(Vector3 worldPoint) {
		Vector3 screenPoint = this._camera.WorldToScreenPoint(worldPoint);
		int result;
		
		if (screenPoint.x > Screen.width || screenPoint.x < 0 || screenPoint.y > Screen.height || screenPoint.y < 0)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result != 0;
	}

	public virtual bool IsWithinScreenWidth(Vector3 worldPoint) {
		Vector3 screenPoint = this._camera.WorldToScreenPoint(worldPoint);
		int result;
		if (screenPoint.x > Screen.width || screenPoint.x < 0)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result != 0;
	}

	public virtual Vector3 GetScreenPositionByWorldPosition(Vector3 worldPoint) {
		return this._camera.WorldToScreenPoint(worldPoint);
	}

	public virtual void SetBackGroundColor(Color bgColor) {
		this._camera.backgroundColor = bgColor;
	}

	public virtual float GetCameraLocalYOffset() {
		return this._cameraTransform.position.y - this._cameraLowerY;
	}

	/// <summary>
	/// A new shake replaces a running one only if its range is at least as large, and an equal
	/// range restarts the timer. With range 10 running, a request of 5 is ignored and a request of
	/// 10 starts over.
	/// </summary>
	public virtual void ActShakeEffect(float time, float range) {
		if (this._shakeTimeLeft <= 0)
		{
			this.StartAShake(time, range);
		}
		else
		{
			if (this._shakeRange <= range)
			{
				this.StartAShake(time, range);
			}
		}
	}

	private void StartAShake(float time, float range) {
		this._shakeTimeLeft = time;
		this._totalShakeTime = time;
		this._shakeRange = range;
	}
}
