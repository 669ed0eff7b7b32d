/// <summary>
/// Drives a timed colour flash on one material property of a renderer. The colour fades from the
/// origin colour to the target, holds, and fades back. ActFlash arms a number of repeats, and Core,
/// called once per frame, advances the cycle by Time.deltaTime. Reset cuts the flash short and
/// restores the origin colour.
/// </summary>
[System.SerializableAttribute]
public class Flasher {
	string _flashType;
	UnityEngine.Renderer _renderer;
	UnityEngine.Color _originColor;
	UnityEngine.Color _targetColor;
	
	int _flashTimes;
	float _upTime;
	float _holdTime;
	float _downTime;
	float _totalRunTime;
	
	[System.NonSerializedAttribute]
	public static int EMISSION = 1;
	[System.NonSerializedAttribute]
	public static int MAINCOLOR = 2;
	[System.NonSerializedAttribute]
	private static UnityEngine.Color ORIGIN_COLOR = new UnityEngine.Color(0.392f, 0.392f, 0.392f, 1);
	
	public Flasher(UnityEngine.Renderer renderer, UnityEngine.Color targetColor, float upTime, float holdTime, float downTime, int flashType) : this(renderer, targetColor, upTime, holdTime, downTime, flashType, ORIGIN_COLOR) {
	}

	public Flasher(UnityEngine.Renderer renderer, UnityEngine.Color targetColor, float upTime, float holdTime, float downTime, int flashType, UnityEngine.Color originColor) {
		_renderer = renderer;
		_targetColor = targetColor;
		_upTime = upTime;
		_holdTime = holdTime;
		_downTime = downTime;
		_flashTimes = 0;
		_totalRunTime = 0;
		// Only 1 and 2 are accepted, selecting the _Emission or _Color material property; any
		// other value throws.
		if (flashType == EMISSION){
			_flashType = "_Emission";
		} else if (flashType == MAINCOLOR){
			_flashType = "_Color";
		} else {
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		_originColor = originColor;
	}	
	
	public virtual void ActFlash(int time){
		_flashTimes = time;
		_totalRunTime = 0;
	}

	public virtual void Core () {
		if (_flashTimes > 0) {
			_totalRunTime += UnityEngine.Time.deltaTime;
			
			// With up 0.1, hold 0.2 and down 0.1, the colour is halfway to the target at 0.05 s
			// and held from 0.1 to 0.3 s, and one repeat ends after 0.4 s. A frame that lands
			// exactly on a boundary matches no branch and leaves the colour unchanged.
			if (_totalRunTime < _upTime){
				_renderer.material.SetColor(_flashType, UnityEngine.Color.Lerp( _originColor, _targetColor, _totalRunTime / _upTime ));
			} else if (_totalRunTime > _upTime && _totalRunTime < _upTime + _holdTime){
				_renderer.material.SetColor(_flashType, _targetColor);
			} else if (_totalRunTime > _upTime + _holdTime && _totalRunTime < _upTime + _holdTime + _downTime){
				_renderer.material.SetColor(_flashType, UnityEngine.Color.Lerp( _targetColor, _originColor, (_totalRunTime - _upTime - _holdTime) / _downTime ));
			} else if (_totalRunTime > _upTime + _holdTime + _downTime) {
				_renderer.material.SetColor(_flashType, _originColor);
				_flashTimes -= 1;
				_totalRunTime = 0;
			}
		}
	}

	public virtual void Reset() {
		_renderer.material.SetColor(_flashType, _originColor);
		_flashTimes = 0;
		_totalRunTime = 0;
	}
	
	public virtual bool IsActing() {
		return _flashTimes > 0;
	}
}
