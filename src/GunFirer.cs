/// <summary>
/// Shows a gun's muzzle effects: a randomly chosen core flash and a ball flash at the shot point,
/// plus optional tracer lines that travel toward the target. The constructor finds the effect
/// children by name, and Reset hides them all by moving them to GlobalVars.CAMERA_INVISIBLE_Z. An
/// ActFlash overload starts a shot and records the player's position. Core, called every frame,
/// moves the tracers, keeps the core flash following the player's movement, and hides everything
/// once the timers run out. The _shooting flag lets Core skip this work between shots.
/// </summary>
[System.SerializableAttribute]
public class GunFirer {
	private int _coreFireTypeNum;
	private UnityEngine.GameObject _gunFireView;
	private UnityEngine.Animation[] _coreFireAnimation;
	private UnityEngine.Transform[] _coreFireTransform;
	private float _coreAniPlayedTime;
	
	private int _lineFireNum;
	private UnityEngine.Animation[] _lineFireAnimationList;
	private UnityEngine.Transform[] _lineFireTransformList;
	private UnityEngine.Vector3[] _lineEffectSpeedList;
	/// <summary>
	/// Seconds each tracer line still has to travel; at zero or below, Core keeps that line hidden.
	/// </summary>
	private float[] _lineEffectLeftTimeList;
	
	private UnityEngine.Animation _ballFireAnimation;
	private UnityEngine.Transform _ballFireTransform;
	
	[System.NonSerializedAttribute]	
	private static string GUN_FIRE_ANI = "GunFire";
	[System.NonSerializedAttribute]
	private static float CORE_ANI_TIME = 0.15f;
	
	[System.NonSerializedAttribute]
	private static int SHOW_LINE_EFFECT_DISTANCE = 200;
	[System.NonSerializedAttribute]
	private static int SHOW_LINE_EFFECT_SPEED = 5000;
	
	/// <summary>
	/// Zero-based index of the previous core flash, so that consecutive shots do not repeat the
	/// same one.
	/// </summary>
	private int _lastTimeCoreFireType;
	
	private bool _shooting;
	private UnityEngine.Vector3 _playerLastPos;
	
	public GunFirer(int coreFireTypeNum, UnityEngine.GameObject gunFireView, int lineNum) {
		_coreFireTypeNum = coreFireTypeNum;
		_gunFireView = gunFireView;
		
		_coreFireAnimation = new UnityEngine.Animation[_coreFireTypeNum];
		_coreFireTransform = new UnityEngine.Transform[_coreFireTypeNum];
		for (int i = 0; i < _coreFireTypeNum; i += 1){
			// Pads the number to two digits, so i = 0 looks up Fire_01 and i = 11 looks up
			// Fire_12.
			string iStr = string.Empty + (i + 1);
			while (iStr.Length < 2){
				iStr = "0" + iStr;
			}
			iStr = "Fire_" + iStr;
			_coreFireTransform[i] = _gunFireView.transform.Find(iStr);			
			_coreFireAnimation[i] = _coreFireTransform[i].animation;
		}
		
		_lineFireNum = lineNum;
		_lineFireTransformList = new UnityEngine.Transform[_lineFireNum];
		_lineFireAnimationList = new UnityEngine.Animation[_lineFireNum];
		_lineEffectSpeedList = new UnityEngine.Vector3[_lineFireNum];
		_lineEffectLeftTimeList = new float[_lineFireNum];
		for (int lineNo = 0; lineNo < _lineFireNum; lineNo += 1){
			_lineFireTransformList[lineNo] = _gunFireView.transform.Find("FireLine" + (lineNo + 1));
			_lineFireAnimationList[lineNo] = _lineFireTransformList[lineNo].animation;
		}
		
		_ballFireTransform = _gunFireView.transform.Find("FireBall");
		_ballFireAnimation = _ballFireTransform.animation;
		
		// A starting value of 2 makes the first shot avoid index 2 when there are at least three
		// core types; with one or two types it excludes nothing.
		_lastTimeCoreFireType = 2;
		Reset();
	}
	
	public virtual void Reset() {
		for (int lineNo = 0; lineNo < _lineFireNum; lineNo += 1){
			_lineFireTransformList[lineNo].position = new UnityEngine.Vector3(_lineFireTransformList[lineNo].position.x, _lineFireTransformList[lineNo].position.y, GlobalVars.CAMERA_INVISIBLE_Z);
			_lineEffectLeftTimeList[lineNo] = 0;
		}
		// Also hides the FireLine children from lineNum up to PlayerData.LINE_FIRE_TOTAL_NUM,
		// which this instance never drives, so they stay out of view.
		for (int i = _lineFireNum; i < PlayerData.LINE_FIRE_TOTAL_NUM; i += 1){
			_gunFireView.transform.Find("FireLine" + (i + 1)).position = new UnityEngine.Vector3(_gunFireView.transform.Find("FireLine" + (i + 1)).position.x, _gunFireView.transform.Find("FireLine" + (i + 1)).position.y, GlobalVars.CAMERA_INVISIBLE_Z);
		}
		_ballFireTransform.position = new UnityEngine.Vector3(_ballFireTransform.position.x, _ballFireTransform.position.y, GlobalVars.CAMERA_INVISIBLE_Z);
		for (int i = 0; i < _coreFireTypeNum; i += 1){
			_coreFireTransform[i].position = new UnityEngine.Vector3(_coreFireTransform[i].position.x, _coreFireTransform[i].position.y, GlobalVars.CAMERA_INVISIBLE_Z);
		}
		_coreAniPlayedTime = 0;
		_shooting = false;
	}
	
	/// <summary>
	/// The distance, randRadian and relativeTargetPos arrays must each hold at least lineNum
	/// entries, one per tracer line.
	/// </summary>
	public virtual void ActFlash(float shootX, float shootY, float shootZ, float[] distance, float[] randRadian, UnityEngine.Vector3[] relativeTargetPos, bool attackFaceLeft) {
		_shooting = true;
		ShowCoreFire(shootX, shootY, shootZ, attackFaceLeft);
		for (int currentLine = 0; currentLine < _lineFireNum; currentLine += 1){
			ShowLineFire(currentLine, shootX, shootY, shootZ, distance[currentLine], randRadian[currentLine], relativeTargetPos[currentLine]);
		}
		// Baseline for Core, which shifts the core and ball flashes by however far the player
		// moves after this point.
		_playerLastPos = MonoBasicLevel.levelManager.GetPlayer().GetPosition();
	}
	
	public virtual void ActFlash(float shootX, float shootY, float shootZ, float distance, float randRadian, UnityEngine.Vector3 relativeTargetPos, bool attackFaceLeft) {
		_shooting = true;
		ShowCoreFire(shootX, shootY, shootZ, attackFaceLeft);
		ShowLineFire(0, shootX, shootY, shootZ, distance, randRadian, relativeTargetPos);
		_playerLastPos = MonoBasicLevel.levelManager.GetPlayer().GetPosition();
	}
	
	public virtual void ActFlash(float shootX, float shootY, float shootZ, bool attackFaceLeft) {
		_shooting = true;
		ShowCoreFire(shootX, shootY, shootZ, attackFaceLeft);
		_playerLastPos = MonoBasicLevel.levelManager.GetPlayer().GetPosition();
	}

	public virtual void Core () {
		if (!_shooting){
			return;
		}
		for (int i = 0; i < _lineFireNum; i += 1){
			_lineEffectLeftTimeList[i] -= UnityEngine.Time.deltaTime;
			if (_lineEffectLeftTimeList[i] > 0){
				_lineFireTransformList[i].position = _lineFireTransformList[i].position + _lineEffectSpeedList[i]  * UnityEngine.Time.deltaTime;
			} else {
				_lineFireTransformList[i].position = new UnityEngine.Vector3(_lineFireTransformList[i].position.x, _lineFireTransformList[i].position.y, GlobalVars.CAMERA_INVISIBLE_Z);
			}
		}

		_coreAniPlayedTime += UnityEngine.Time.deltaTime;
		if (_coreAniPlayedTime >= CORE_ANI_TIME) {
			//Hide
			_ballFireTransform.position = new UnityEngine.Vector3(_ballFireTransform.position.x, _ballFireTransform.position.y, GlobalVars.CAMERA_INVISIBLE_Z);
			for (int i = 0; i < _coreFireTypeNum; i += 1){
				_coreFireTransform[i].position = new UnityEngine.Vector3(_coreFireTransform[i].position.x, _coreFireTransform[i].position.y, GlobalVars.CAMERA_INVISIBLE_Z);
			}
		} else {
			//Follow player after flash
			UnityEngine.Vector3 playerCurrentPos = MonoBasicLevel.levelManager.GetPlayer().GetPosition() - _playerLastPos;
			_ballFireTransform.position = _ballFireTransform.position + playerCurrentPos;
			for (int i = 0; i < _coreFireTypeNum; i += 1){
				_coreFireTransform[i].position = _coreFireTransform[i].position + playerCurrentPos;
			}
			_playerLastPos = MonoBasicLevel.levelManager.GetPlayer().GetPosition();
		}
		
		bool currentEnded = true;
		for (int i = 0; i < _lineFireNum; i += 1){
			if (_lineEffectLeftTimeList[i] > 0){
				currentEnded = false;
				break;
			}
		}
		// Shooting ends only when every tracer has expired and the core flash has been shown for
		// CORE_ANI_TIME.
		if (currentEnded == true && _coreAniPlayedTime >= CORE_ANI_TIME){
			_shooting = false;
		}
	}
	
	private void ShowLineFire(int lineNo, float shootX, float shootY, float shootZ, float distance, float randRadian, UnityEngine.Vector3 relativeTargetPos) {
		// Targets within 200 units get no tracer, and the line's stored lifetime and speed are
		// left as they were.
		if (SHOW_LINE_EFFECT_DISTANCE >= UnityEngine.Mathf.Abs(distance)){
			return;
		}
		
		_lineFireTransformList[lineNo].localScale = new UnityEngine.Vector3(-1, _lineFireTransformList[lineNo].localScale.y, _lineFireTransformList[lineNo].localScale.z);
		_lineFireTransformList[lineNo].position = new UnityEngine.Vector3(shootX, shootY, shootZ);
		_lineFireTransformList[lineNo].localEulerAngles = new UnityEngine.Vector3(_lineFireTransformList[lineNo].localEulerAngles.x, _lineFireTransformList[lineNo].localEulerAngles.y, randRadian * 180 / UnityEngine.Mathf.PI);
		_lineEffectSpeedList[lineNo] = SHOW_LINE_EFFECT_SPEED * relativeTargetPos.normalized;
		// The lifetime is the distance beyond 200 divided by the speed. A distance of 700 gives
		// (700 - 200) / 5000 = 0.1 s, so the tracer covers 500 units along the normalised target
		// direction.
		_lineEffectLeftTimeList[lineNo] = (UnityEngine.Mathf.Abs(distance) - SHOW_LINE_EFFECT_DISTANCE) / SHOW_LINE_EFFECT_SPEED;
	}
	
	private void ShowCoreFire(float shootX, float shootY, float shootZ, bool attackFaceLeft) {
		int coreFireType = _lastTimeCoreFireType;
		// Redraws until the index differs from the last one. Random.value can return exactly 1,
		// which would give _coreFireTypeNum, so that case is clamped to the last index. With 3
		// types and a last index of 1, a draw of 0.4 gives 1 and is redrawn, while 0.8 gives 2 and
		// is kept.
		while(coreFireType == _lastTimeCoreFireType){
			coreFireType = (int) (UnityEngine.Random.value * _coreFireTypeNum);
			if (coreFireType == _coreFireTypeNum){
				coreFireType -= 1;
			}
		}
		// With a single type the last index is never recorded. The loop then draws 0 against a
		// last index of 2 and still ends at once.
		if (_coreFireTypeNum > 1){
			_lastTimeCoreFireType = coreFireType;
		}
		// The index becomes one-based here, which is why every array access below subtracts 1.
		coreFireType += 1;
		
		// Facing left uses an x scale of 1 and facing right mirrors with -1, for both the core and
		// the ball flash.
		if (attackFaceLeft) {
			_coreFireTransform[coreFireType - 1].localScale = new UnityEngine.Vector3(1, _coreFireTransform[coreFireType - 1].localScale.y, _coreFireTransform[coreFireType - 1].localScale.z);
			_ballFireTransform.localScale = new UnityEngine.Vector3(1, _ballFireTransform.localScale.y, _ballFireTransform.localScale.z);
		} else {
			_coreFireTransform[coreFireType - 1].localScale = new UnityEngine.Vector3(-1, _coreFireTransform[coreFireType - 1].localScale.y, _coreFireTransform[coreFireType - 1].localScale.z);
			_ballFireTransform.localScale = new UnityEngine.Vector3(-1, _ballFireTransform.localScale.y, _ballFireTransform.localScale.z);
		}
		
		_coreFireTransform[coreFireType - 1].position = new UnityEngine.Vector3(shootX, shootY, shootZ);
		_ballFireTransform.position = new UnityEngine.Vector3(shootX, shootY, shootZ);
		
		// Stopping first means a shot fired during a running flash starts the animation over.
		if (_coreFireAnimation[coreFireType - 1].isPlaying){
			_coreFireAnimation[coreFireType - 1].Stop();
		}
		_coreFireAnimation[coreFireType - 1].Play(GUN_FIRE_ANI);
		
		if (_ballFireAnimation.isPlaying){
			_ballFireAnimation.Stop();
		}
		_ballFireAnimation.Play(GUN_FIRE_ANI);
		_coreAniPlayedTime = 0;
	}	
}
