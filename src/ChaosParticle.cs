/*
 * Builds and drives a star-and-particle effect attached to the player: a holder object above the
 * player with three star prefabs orbiting it, a separate particle emitter, and a one-shot sound.
 * The constructor creates everything parented to the player (the sound object excepted) but idle.
 * Act and Stop toggle star visibility, emission and the sound. Core must run each frame to spin
 * the stars and keep the sound in step with the level's pause state, and Destory removes the
 * created objects.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// 狂暴主角子弹将使用到的粒子效果
/// </summary>
[System.Serializable()]
public class ChaosParticle {
	/// <summary>
	/// particle的view
	/// </summary>
	private GameObject _view;
	
	/// <summary>
	/// particle的位置
	/// </summary>
	private Transform _transform;
	
	/// <summary>
	/// 玩家位置
	/// </summary>
	private Transform _playerTransform;
	
	/// <summary>
	/// 星星效果列表
	/// </summary>
	private Transform[] _starList;
	
	/// <summary>
	/// 十字星的数量
	/// </summary>
	[NonSerialized()]
	private static int STAR_NUM = 3;
	
	/// <summary>
	/// 十字星的旋转半径
	/// </summary>
	[NonSerialized()]
	private static float STAR_RADIUS = 50f;
	
	/// <summary>
	/// 十字星的旋转角速度（角度）
	/// </summary>
	[NonSerialized()]
	private static float STAR_OMIGA = 240f;
	
	/// <summary>
	/// 十字星的自动旋转角速度
	/// </summary>
	[NonSerialized()]
	private static float START_ROTATE_OMIGA = 360f;
	
	/// <summary>
	/// 主粒子系统
	/// </summary>
	private GameObject _chaosParticle;
	
	/// <summary>
	/// 主粒子系统的发生器
	/// </summary>
	private ParticleEmitter _chaosParticleEmitter;
	
	/// <summary>
	/// 是否激活中
	/// </summary>
	private bool _isAct;
	
	/// <summary>
	/// 最大缩放
	/// </summary>
	[NonSerialized()]
	private static float STAR_MAX_SCALE = 0.6f;
	
	/// <summary>
	/// 最小缩放
	/// </summary>
	[NonSerialized()]
	private static float STAR_MIN_SCALE = 0.4f;

    /// <summary>
    /// 播放狂暴子弹音效
    /// </summary>
    protected AudioSource _chaosSound;
	
	/// <summary>
	/// 构造函数
	/// </summary>
	/// <param name='playerTransform'>
	/// 玩家物体位置
	/// </param>
	public ChaosParticle(Transform playerTransform) {
		_playerTransform = playerTransform;
		_view = (GameObject)new GameObject();
		_transform = _view.transform;
		
		// The holder sits 210 units above the player; if the player's x scale parses to 1, the
		// holder's x scale is set to -1 with y and z kept, and the same test mirrors the particle
		// object below.
		_transform.position = _playerTransform.position + Vector3.up * 210;
		if (UnityBuiltins.parseInt(_playerTransform.localScale.x) == 1) {
			_transform.localScale = -1 * Vector3.right + _transform.localScale.y * Vector3.up + _transform.localScale.z * Vector3.forward;
		}
		
		_transform.parent = _playerTransform;
		_starList = new Transform[STAR_NUM];
		// Integer division gives the angular spacing, 360 / 3 = 120 degrees.
		float delta = 360 / STAR_NUM;
		for (int i = 0; i < STAR_NUM; ++i) {
			GameObject star = UnityEngine.Object.Instantiate(Resources.Load("Effect/Particle/ChaosEffect")) as GameObject;
			_starList[i] = star.transform;
			_starList[i].transform.position = _transform.position;
			_starList[i].transform.parent = _transform;
			float theta = delta * i;
			// Each star is pushed out by STAR_RADIUS in the XZ plane around the holder, so the
			// three sit at 0, 120 and 240 degrees; e.g. the second is offset by 50·cos120° = -25
			// in x and 50·sin120° ≈ 43.3 in z.
			star.transform.position = Vector3.right * (star.transform.position.x + STAR_RADIUS * Mathf.Cos(theta * Mathf.Deg2Rad)) + Vector3.up * star.transform.position.y + Vector3.forward * (star.transform.position.z + STAR_RADIUS * Mathf.Sin(theta * Mathf.Deg2Rad));
		}
		_chaosParticle = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Effect/PureParticle/ChaosPlayerParticle") as GameObject);
		_chaosParticleEmitter = _chaosParticle.particleEmitter;
		// Emission stays off until Act.
		_chaosParticleEmitter.emit = false;
		
		if (UnityBuiltins.parseInt(_playerTransform.localScale.x) == 1) {
			_chaosParticle.transform.localScale = -1 * Vector3.right + _chaosParticle.transform.localScale.y * Vector3.up + _chaosParticle.transform.localScale.z * Vector3.forward;
			_chaosParticle.transform.position = _playerTransform.position + Vector3.up * 100 + Vector3.forward * (-10);
		} else {
			_chaosParticle.transform.position = _playerTransform.position + Vector3.up * 100 + Vector3.forward * (-10);
		}
		
		// The material's draw order comes from a shared ParticleData constant.
		_chaosParticle.renderer.materials[0].renderQueue = ParticleData.PURE_PARTICLE_RENERDER_QUEUE;
		_chaosParticle.transform.parent = _playerTransform;

        _chaosSound = (AudioSource)((GameObject)UnityEngine.Object.Instantiate(Resources.Load(AudioData.CHAOS_EFFECT_SOUND_RESOURCE_PATH) as GameObject)).GetComponent(typeof(AudioSource));
        _chaosSound.loop = false;
		_isAct = false;
	}
	
	/// <summary>
	/// 激活光效函数
	/// </summary>
	public virtual void Act() {
		_isAct = true;
		for(int i=0; i<STAR_NUM; ++i) {
			// Full scale here is replaced by the depth-based scale on Core's first active frame.
			_starList[i].transform.localScale = Vector3.one;
		}
		_chaosParticleEmitter.emit = true;
        if (!AudioGeneralLogic.IsSoundMute())
        {
            // Rewinding to 0 restarts the clip on every Act, whether or not it was still playing.
            _chaosSound.time = 0;
            _chaosSound.Play();
        }
	}
	
	/// <summary>
	/// 关闭光效函数
	/// </summary>
	public virtual void Stop() {
		_isAct = false;
		for(int i=0; i<STAR_NUM; ++i) {
			// Zero scale hides the stars without destroying them; the sound is not stopped here.
			_starList[i].transform.localScale = Vector3.zero;
		}
		_chaosParticleEmitter.emit = false;
	}
	
	/// <summary>
	/// 每帧调用的光效函数
	/// </summary>
	public virtual void Core() {
        // Pauses the sound while the level manager reports pause; after unpausing it plays again
        // only if it was cut off mid-clip (time not 0) and sound is not muted.
        if (MonoBasicLevel.levelManager.IsPause())
        {
            if (_chaosSound.isPlaying) _chaosSound.Pause();
        }
        else
        {
            if (_chaosSound.time != 0 && !AudioGeneralLogic.IsSoundMute() && !_chaosSound.isPlaying)
            {
                _chaosSound.Play();
            }
        }

		if (_isAct) {
			// Per-frame angle step, e.g. at 60 fps 240 / 60 = 4 degrees; turning the holder about
			// Y by this carries all stars around it.
			float theta = STAR_OMIGA * Time.deltaTime;
			_transform.localEulerAngles = Vector3.right * _transform.localEulerAngles.x + (_transform.localEulerAngles.y + theta) * Vector3.up + _transform.localEulerAngles.z * Vector3.forward;
			for (int i=0; i<_starList.Length; ++i) {
				_starList[i].localEulerAngles = Vector3.right * _starList[i].localEulerAngles.x + (_starList[i].localEulerAngles.y + theta) * Vector3.up + _starList[i].localEulerAngles.z * Vector3.forward;
				// Each star also spins about its own z axis at 360 degrees per second.
				float rTheta = _starList[i].localEulerAngles.z - START_ROTATE_OMIGA * Time.deltaTime;
				_starList[i].localEulerAngles = Vector3.right * _starList[i].localEulerAngles.x + _starList[i].localEulerAngles.y * Vector3.up + rTheta * Vector3.forward;
				// Scale shrinks as the star's world z rises above the holder's: 0.5 minus 0.1 ×
				// offset / 50, so an offset of +50 gives 0.4, 0 gives 0.5 and -50 gives 0.6, a
				// depth cue as the stars orbit.
				float scale = (STAR_MAX_SCALE+STAR_MIN_SCALE)/2 - (STAR_MAX_SCALE-STAR_MIN_SCALE)/2 * (_starList[i].position.z - _transform.position.z) / STAR_RADIUS;
				_starList[i].localScale = new Vector3(scale, scale, scale);
			}
		}
	}

	/// <summary>
	/// 摧毁该粒子系统时调用
	/// </summary>
	public virtual void Destory() {
		// Destroying the holder also removes the star children; the particle and sound objects are
		// not under it, so they are destroyed separately.
		UnityEngine.Object.Destroy(_view);
		UnityEngine.Object.Destroy(_chaosParticle);
        UnityEngine.Object.Destroy(_chaosSound.gameObject);
	}
} 
