/*
 * Plays the player's voice lines (hit, death, victory, NPC arrival, combo, ammo, HP, money and
 * weapon-switch cues) from AudioSource prefabs that the constructor instantiates once, one list
 * per cue, and also gathers every list in _allSoundList so Stop, Pause and Resume can reach every
 * source. Each Play method first applies its own gates (a minimum gap since its last play, and
 * sometimes a random chance), then picks an index and hands off to PlaySoundByID. PlaySoundByID
 * enforces the shared rules: nothing while muted, nothing while _mutex is positive, and no
 * immediate repeat of the same source when a callback is given. Core must be called each frame,
 * because it counts _mutex down and so reopens the channel after a line ends.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 用于播放CV的类
/// </summary>
[System.Serializable()]
public class CVManager {
	/// <summary>
	/// 是否静音
	/// </summary>
	protected bool _isMute;
	
	/// <summary>
	/// 存放玩家第一次受击声音的队列
	/// </summary>
	protected List<AudioSource> _firstHitSoundList;
	
	/// <summary>
	/// 上次播放玩家第一次受击音效的时间
	/// </summary>
	protected float _lastFirstHitTime;
	
	/// <summary>
	/// 存放玩家每次受击声音的队列
	/// </summary>
	protected List<AudioSource> _hitSoundList;
	
	/// <summary>
	/// 上次播放玩家每次受击音效的时间
	/// </summary>
	protected float _lastHitTime;
	
	/// <summary>
	/// 存放玩家死亡的声音队列
	/// </summary>
	protected List<AudioSource> _dieSoundList;
	
	/// <summary>
	/// 存放玩家胜利的声音队列
	/// </summary>
	protected List<AudioSource> _winSoundList;
	
	/// <summary>
	/// 新NPC出现的声音队列
	/// </summary>
	protected List<AudioSource> _newNPCSoundList;
	
	/// <summary>
	/// 上次NPC出现的时间
	/// </summary>
	protected float _lastNewNPCTime;
	
	/// <summary>
	/// 存放大量新NPC出现的声音的队列
	/// </summary>
	protected List<AudioSource> _newNPCCrowdSoundList;
	
	/// <summary>
	/// 上次大量NPC出现的时间
	/// </summary>
	protected float _lastNewNPCCrowdTime;
	
	/// <summary>
	/// 连击声音队列
	/// </summary>
	protected List<AudioSource> _comboSoundList;
	
	/// <summary>
	/// 上次播放连击声音的时间
	/// </summary>
	protected float _lastComboTime;
	
	/// <summary>
	/// 玩家弹药用光声音队列
	/// </summary>
	protected List<AudioSource> _ammoEmptySoundList;
	
	/// <summary>
	/// 播放玩家弹药用光的时间
	/// </summary>
	protected float _lastAmmoEmptyTime;
	
	/// <summary>
	/// 玩家弹药充足的声音队列
	/// </summary>
	protected List<AudioSource> _ammoChargeSoundList;
	
	/// <summary>
	/// 播放玩家弹药充足的时间
	/// </summary>
	protected float _lastAmmoChargeTime;
	
	/// <summary>
	/// 玩家HP补充声音队列
	/// </summary>
	protected List<AudioSource> _HPChargeSoundList;
	
	/// <summary>
	/// 播放玩家HP补充的时间
	/// </summary>
	protected float _lastHPChargeTime;
	
	/// <summary>
	/// 吃到钞票的声音队列
	/// </summary>
	protected List<AudioSource> _pickMoneySoundList;
	
	/// <summary>
	/// 上次钞票声音播放的时间
	/// </summary>
	protected float _lastPickMoneyTime;
	
	/// <summary>
	/// 玩家切换武器的声音队列
	/// </summary>
	protected List<AudioSource> _switchWeaponSoundList;
	
	/// <summary>
	/// 上次玩家切换武器声音播放的时间
	/// </summary>
	protected float _lastSwitchWeaponTime;

    /// <summary>
    /// 避免重复播放同一声音的时间间隔
    /// </summary>
    [System.NonSerialized()]
    protected static float LAST_EFFECT_TIME = 15f;

	/// <summary>
	/// 存放所有声音队列的队列
	/// </summary>
	protected List<List<AudioSource>> _allSoundList;
	
	/// <summary>
	/// 是否在暂停中
	/// </summary>
	protected bool _isPause;
	
	/// <summary>
	/// 音频发生器的互斥变量。如果这个变量大于0，则不播放任何新的声音
	/// </summary>
	protected float _mutex;
	
	/// <summary>
	/// 发出上一个声音的音频发生器
	/// </summary>
	protected AudioSource _lastAudioSource;
	
	/// <summary>
	/// 播放上一个声音的时间
	/// </summary>
	protected float _lastAudioEffectTime;
	
	/// <summary>
	/// 构造函数，加载声音并进行必要的初始化
	/// </summary>
	public CVManager() {
		// The CV mute setting is sampled only here; when it is on, the constructor returns before
		// creating any list, and later calls stay off those null lists because Stop, Pause and
		// Resume return early and each play ends in PlaySoundByID, which returns false before
		// indexing.
		_isMute = AudioGeneralLogic.IsCVMute();
		if (_isMute) {
			return;
		}
		
		// Every cue list is added here in load order; Stop, Pause and Resume use this collection
		// to reach each instantiated source.
		_allSoundList = new List<List<AudioSource>>();
		
		AudioSource audioSource = null;
		
		// 加载第一次受击声音
		_firstHitSoundList = new List<AudioSource>();
		for (int i = 0; i < AudioData.PLAYER_FIRST_HIT_SOUND_NUM; ++i) {
			// Each entry instantiates a prefab found by resource path and takes its AudioSource;
			// the path array must hold at least PLAYER_FIRST_HIT_SOUND_NUM entries, and the same
			// pattern repeats for every cue below.
			audioSource = (AudioSource)((GameObject)Object.Instantiate(Resources.Load(AudioData.PLAYER_FIRST_HIT_SOUND_RESOURCE_PATH[i]) as GameObject)).GetComponent(typeof(AudioSource));
			// Looping is forced off so the clip length stored in _mutex matches how long the
			// source actually sounds.
			audioSource.loop = false;
			_firstHitSoundList.Add(audioSource);
		}
		// Backdating by exactly the minimum gap means the gate (elapsed <= interval) still blocks
		// within this same frame, since Time.time is fixed per frame, but lets the first call on
		// any later frame through; the other cue timestamps below are seeded the same way.
		_lastFirstHitTime = Time.time - AudioData.PLAYER_FIRST_HIT_SOUND_MIN_INTERVAL;
		_allSoundList.Add(_firstHitSoundList);
		
		// 加载每次受击声音
		_hitSoundList = new List<AudioSource>();
		for (int i = 0; i < AudioData.PLAYER_HIT_SOUND_NUM; ++i) {
			audioSource = (AudioSource)((GameObject)Object.Instantiate(Resources.Load(AudioData.PLAYER_HIT_SOUND_RESOURCE_PATH[i]) as GameObject)).GetComponent(typeof(AudioSource));
			audioSource.loop = false;
			_hitSoundList.Add(audioSource);
		}
		_lastHitTime = Time.time - AudioData.PLAYER_HIT_SOUND_MIN_INTERVAL;
		_allSoundList.Add(_hitSoundList);
		
		
		// 加载玩家死亡声音
		_dieSoundList = new List<AudioSource>();
		for (int i = 0; i < AudioData.PLAYER_DIE_SOUND_NUM; ++i) {
			audioSource = (AudioSource)((GameObject)Object.Instantiate(Resources.Load(AudioData.PLAYER_DIE_SOUND_RESOURCE_PATH[i]) as GameObject)).GetComponent(typeof(AudioSource));
			audioSource.loop = false;
			_dieSoundList.Add(audioSource);
		}
		// Death and victory have no timestamp because their Play methods skip rate limiting and
		// call Stop first to cut off whatever is playing.
		_allSoundList.Add(_dieSoundList);
		
		// 加载玩家胜利声音
		_winSoundList = new List<AudioSource>();
		for (int i = 0; i < AudioData.PLAYER_WIN_SOUND_NUM; ++i) {
			audioSource = (AudioSource)((GameObject)Object.Instantiate(Resources.Load(AudioData.PLAYER_WIN_SOUND_RESOURCE_PATH[i]) as GameObject)).GetComponent(typeof(AudioSource));
			audioSource.loop = false;
			_winSoundList.Add(audioSource);
		}
		_allSoundList.Add(_winSoundList);
		
		// 加载新NPC出现声音
		_newNPCSoundList = new List<AudioSource>();
		for (int i = 0; i < AudioData.NEW_NPC_SOUND_NUM; ++i) {
			audioSource = (AudioSource)((GameObject)Object.Instantiate(Resources.Load(AudioData.NEW_NPC_SOUND_RESOURCE_PATH[i]) as GameObject)).GetComponent(typeof(AudioSource));
			audioSource.loop = false;
			_newNPCSoundList.Add(audioSource);
		}
		_lastNewNPCTime = Time.time - AudioData.NEW_NPC_SOUND_MIN_INTERVAL;
		_allSoundList.Add(_newNPCSoundList);
		
		// 加载新NPC择多出现声音
		_newNPCCrowdSoundList = new List<AudioSource>();
		for (int i = 0; i < AudioData.NEW_NPC_CROWD_SOUND_NUM; ++i) {
			audioSource = (AudioSource)((GameObject)Object.Instantiate(Resources.Load(AudioData.NEW_NPC_CROWD_SOUND_RESOURCE_PATH[i]) as GameObject)).GetComponent(typeof(AudioSource));
			audioSource.loop = false;
			_newNPCCrowdSoundList.Add(audioSource);
		}
		_lastNewNPCCrowdTime = Time.time - AudioData.NEW_NPC_CROWD_SOUND_MIN_INTERVAL;
		_allSoundList.Add(_newNPCCrowdSoundList);
		
		// 加载连击声音
		_comboSoundList = new List<AudioSource>();
		for (int i = 0; i < AudioData.COMBO_SOUND_NUM; ++i) {
			audioSource = (AudioSource)((GameObject)Object.Instantiate(Resources.Load(AudioData.COMBO_SOUND_RESOURCE_PATH[i]) as GameObject)).GetComponent(typeof(AudioSource));
			audioSource.loop = false;
			_comboSoundList.Add(audioSource);
		}
		_lastComboTime = Time.time - AudioData.COMBO_SOUND_MIN_INTERVAL;
		_allSoundList.Add(_comboSoundList);
		
		// 加载弹药用光声音
		_ammoEmptySoundList = new List<AudioSource>();
		for (int i = 0; i < AudioData.PLAYER_AMMO_EMPTY_SOUND_NUM; ++i) {
			audioSource = (AudioSource)((GameObject)Object.Instantiate(Resources.Load(AudioData.PLAYER_AMMO_EMPTY_SOUND_RESOURCE_PATH[i]) as GameObject)).GetComponent(typeof(AudioSource));
			audioSource.loop = false;
			_ammoEmptySoundList.Add(audioSource);
		}
		_lastAmmoEmptyTime = Time.time - AudioData.PLAYER_AMMO_EMPTY_SOUND_MIN_INTERVAL;
		_allSoundList.Add(_ammoEmptySoundList);
		
		// 加载弹药充足声音
		_ammoChargeSoundList = new List<AudioSource>();
		for (int i = 0; i < AudioData.PLAYER_AMMO_CHARGE_SOUND_NUM; ++i) {
			audioSource = (AudioSource)((GameObject)Object.Instantiate(Resources.Load(AudioData.PLAYER_AMMO_CHARGE_SOUND_RESOURCE_PATH[i]) as GameObject)).GetComponent(typeof(AudioSource));
			audioSource.loop = false;
			_ammoChargeSoundList.Add(audioSource);
		}
		_lastAmmoChargeTime = Time.time - AudioData.PLAYER_AMMO_CHARGE_SOUND_MIN_INTERVAL;
		_allSoundList.Add(_ammoChargeSoundList);
		
		// 加载HP补充声音
		_HPChargeSoundList = new List<AudioSource>();
		for (int i = 0; i < AudioData.PLAYER_HP_CHARGE_SOUND_NUM; ++i) {
			audioSource = (AudioSource)((GameObject)Object.Instantiate(Resources.Load(AudioData.PLAYER_HP_CHARGE_SOUND_RESOURCE_PATH[i]) as GameObject)).GetComponent(typeof(AudioSource));
			audioSource.loop = false;
			_HPChargeSoundList.Add(audioSource);
		}
		_lastHPChargeTime = Time.time - AudioData.PLAYER_HP_CHARGE_SOUND_MIN_INTERVAL;
		_allSoundList.Add(_HPChargeSoundList);
		
		// 加载钞票声音
		_pickMoneySoundList = new List<AudioSource>();
		for (int i = 0; i < AudioData.PLAYER_PICK_MONEY_SOUND_NUM; ++i) {
			audioSource = (AudioSource)((GameObject)Object.Instantiate(Resources.Load(AudioData.PLAYER_PICK_MONEY_SOUND_RESOURCE_PATH[i]) as GameObject)).GetComponent(typeof(AudioSource));
			audioSource.loop = false;
			_pickMoneySoundList.Add(audioSource);
		}
		_lastPickMoneyTime = Time.time - AudioData.PLAYER_PICK_MONEY_SOUND_MIN_INTERVAL;
		_allSoundList.Add(_pickMoneySoundList);
		
		// 加载切换武器声音
		_switchWeaponSoundList = new List<AudioSource>();
		for (int i = 0; i < AudioData.PLAYER_SWITCH_WEAPON_SOUND_NUM; ++i) {
			audioSource = (AudioSource)((GameObject)Object.Instantiate(Resources.Load(AudioData.PLAYER_SWITCH_WEAPON_SOUND_RESOURCE_PATH[i]) as GameObject)).GetComponent(typeof(AudioSource));
			audioSource.loop = false;
			_switchWeaponSoundList.Add(audioSource);
		}
		_lastSwitchWeaponTime = Time.time - AudioData.PLAYER_SWITCH_WEAPON_SOUND_MIN_INTERVAL;
		_allSoundList.Add(_switchWeaponSoundList);
		
		// 初始化暂停变量
		_isPause = false;
		
		// 初始化音频发生器互斥变量
		_mutex = 0;
		// Starting the repeat-guard timestamp just over LAST_EFFECT_TIME in the past keeps the
		// guard in PlaySoundByID inactive for the first play.
		_lastAudioEffectTime = Time.time - LAST_EFFECT_TIME - 0.1f;
		_lastAudioSource = null;
	}
	
	/// <summary>
	/// 每帧执行核心的函数。只有互斥变量的维护
	/// </summary>
	public virtual void Core() {
		// PlaySoundByID refuses new sounds while this stays above zero, so if Core stops being
		// called the channel remains blocked after the first line.
		_mutex -= Time.deltaTime;
	}

	/// <summary>
	/// 播放主角死亡音效时调用的函数
	/// </summary>
	public virtual void PlayDieSound() {
		// Stop resets _mutex to -1 so the death line plays even if another line is still running;
		// the index is random, e.g. with 3 clips a value of 0.7 gives (int)2.1 = 2.
		Stop();
		int soundID = (int)(Random.value * AudioData.PLAYER_DIE_SOUND_NUM);
		PlaySoundByID(_dieSoundList, soundID);
	}

	/// <summary>
	/// 播放胜利音效时调用的函数
	/// </summary>
	public virtual void PlayWinSound() {
		// As with the death line, Stop first lets the victory line override any line in progress.
		Stop();
		int soundID = (int)(Random.value * AudioData.PLAYER_WIN_SOUND_NUM);
		PlaySoundByID(_winSoundList, soundID);
	}
	
	/// <summary>
	/// 停止当前所有声音
	/// </summary>
	public virtual void Stop() {
		if (_isMute) {
			return;
		}
		
		for (int i = 0; i < _allSoundList.Count; ++i) {
			for (int j = 0; j < _allSoundList[i].Count; ++j) {
				if (_allSoundList[i][j].isPlaying) {
					_allSoundList[i][j].Stop();
				}
			}
		}
		
		// Clearing the last source and timestamp disables the repeat guard, and _mutex = -1 lets
		// the very next play request through without waiting for a Core tick.
		_lastAudioEffectTime = Time.time - LAST_EFFECT_TIME - 0.1f;
		_lastAudioSource = null;
		_mutex = -1;
	}
	
	/// <summary>
	/// 暂停当前声音
	/// </summary>
	public virtual void Pause() {
		if (_isMute) {
			return;
		}
		
		// Only playing sources are paused, which keeps their play position nonzero so Resume can
		// tell them apart from idle ones.
		for (int i = 0; i < _allSoundList.Count; ++i) {
			for (int j = 0; j < _allSoundList[i].Count; ++j) {
				if (_allSoundList[i][j].isPlaying) {
					_allSoundList[i][j].Pause();
				}
			}
		}
		// The play methods do not read this flag; only IsPause reports it.
		_isPause = true;
	}
	
	/// <summary>
	/// 播放玩家受到第一次攻击时声音
	/// </summary>
	public virtual void PlayFirstHitSound() {
		// Both tests use the same elapsed time since the last first-hit line, so whichever of the
		// two intervals is longer decides when the next first-hit line may play.
		if (Time.time - _lastFirstHitTime <= AudioData.PLAYER_FIRST_HIT_SOUND_MIN_INTERVAL || Time.time - _lastFirstHitTime <= AudioData.PLAYER_HIT_SOUND_MIN_INTERVAL) {
			return;
		}
		int soundID = (int)(Random.value * AudioData.PLAYER_FIRST_HIT_SOUND_NUM);
		// Passing itself as the callback lets PlaySoundByID rerun this method to draw a new index
		// when the pick is the source that played last; the timestamp is written only when the
		// call reports true.
		if (PlaySoundByID(_firstHitSoundList, soundID, PlayFirstHitSound)) {
			_lastFirstHitTime = Time.time;
		}
	}
	
	/// <summary>
	/// 播放玩家受到攻击时声音
	/// </summary>
	public virtual void PlayHitSound() {
		// An ordinary hit line waits for its own gap and also stays silent during the first-hit
		// interval after a first-hit line, so the first-hit reaction is not followed straight away
		// by a generic one.
		if (Time.time - _lastHitTime <= AudioData.PLAYER_HIT_SOUND_MIN_INTERVAL || Time.time - _lastFirstHitTime <= AudioData.PLAYER_FIRST_HIT_SOUND_MIN_INTERVAL) {
			return;
		}
		int soundID = (int)(Random.value * AudioData.PLAYER_HIT_SOUND_NUM);
		if (PlaySoundByID(_hitSoundList, soundID, PlayHitSound)) {
			_lastHitTime = Time.time;
		}
	}
	
	/// <summary>
	/// 恢复声音
	/// </summary>
	public virtual void Resume() {
		if (_isMute) {
			return;
		}
		for (int i = 0; i < _allSoundList.Count; ++i) {
			for (int j = 0; j < _allSoundList[i].Count; ++j) {
				// A paused source keeps its play position and a stopped or finished one is back at
				// 0, so only the sources cut off by Pause are replayed. _mutex still holds the
				// remaining time of that line, so only the sound mute is checked here.
				if (_allSoundList[i][j].time != 0 && !AudioGeneralLogic.IsSoundMute()) {
					_allSoundList[i][j].Play();
				}
			}
		}
		_isPause = false;
	}
	
	/// <summary>
	/// 按ID播放特定声音
	/// </summary>
	/// <param name='soundList'>
	/// 声音队列
	/// </param>
	/// <param name='soundID'>
	/// 需要播放的声音的ID
	/// </param>
	private bool PlaySoundByID(List<AudioSource> soundList, int soundID, System.Action callBack) {
		// A muted manager has null lists, so this check must come before any indexing.
		if (_isMute) {
			return false;
		}
		// Sound mute is read on every call, unlike the CV mute flag; _mutex > 0 means the previous
		// line's clip length has not yet been counted down by Core, so only one line sounds at a
		// time.
		if (AudioGeneralLogic.IsSoundMute() || _mutex > 0) {
			return false;
		}

		// Repeat guard: with a callback, more than one clip, and the picked source being the one
		// played within the last LAST_EFFECT_TIME seconds, the caller's Play method runs again,
		// passes through its gates once more and draws a fresh index; true is returned so the
		// outer caller also records its timestamp.
		if (callBack != null && _lastAudioSource == soundList[soundID] && Time.time - _lastAudioEffectTime < LAST_EFFECT_TIME && soundList.Count > 1) {
			callBack();
            return true;
		}
		soundList[soundID].Play();
		// The clip length in seconds becomes the blocking time, e.g. a 2.5 s clip blocks every
		// other cue until Core has subtracted 2.5 s of frame time.
		_mutex = soundList[soundID].clip.length;
		// Source and time recorded here feed the repeat guard on the next call.
		_lastAudioEffectTime = Time.time;
		_lastAudioSource = soundList[soundID];
        return true;
	}

    private bool PlaySoundByID(List<AudioSource> soundList, int soundID)
    {
        // Without a callback the repeat guard is skipped, so the death, win, combo, ammo, HP,
        // money and weapon-switch cues may replay the same source back to back.
        return this.PlaySoundByID(soundList, soundID, null);
    }

    /// <summary>
    /// 判断是否在暂停中
    /// </summary>
    /// <returns>
    /// 是否在暂停中
    /// </returns>
    public virtual bool IsPause() {
		return _isPause;
	}
	
	/// <summary>
	/// 播放NPC出现声音
	/// </summary>
	public virtual void PlayNewNPCSound() {
		// Two gates before the draw: a random roll must fall below the play possibility (e.g. 0.25
		// lets about one call in four through), and the minimum interval must have passed since
		// the last NPC-arrival line.
		if (Random.value >= AudioData.NEW_NPC_SOUND_PLAY_POSSIBILITY || Time.time - _lastNewNPCTime <= AudioData.NEW_NPC_SOUND_MIN_INTERVAL ) {
			return;
		}
        int soundID = (int)(Random.value * AudioData.NEW_NPC_SOUND_NUM);
        if (PlaySoundByID(_newNPCSoundList, soundID, PlayNewNPCSound))
        {
            _lastNewNPCTime = Time.time;
        }
	}
	
	/// <summary>
	/// 播放大量NPC金混杂 声音
	/// </summary>
	public virtual void PlayNewNPCCrowdSound() {
		// Same chance-then-interval gating as single NPC arrivals, with its own possibility,
		// interval and timestamp.
		if (Random.value >= AudioData.NEW_NPC_CROWD_SOUND_PLAY_POSSIBILITY || Time.time - _lastNewNPCCrowdTime <= AudioData.NEW_NPC_CROWD_SOUND_MIN_INTERVAL) {
			return;
		}
		int soundID = (int)(Random.value * AudioData.NEW_NPC_CROWD_SOUND_NUM);
        if (PlaySoundByID(_newNPCCrowdSoundList, soundID, PlayNewNPCCrowdSound))
        {
            _lastNewNPCCrowdTime = Time.time;
        }
	}
	
	/// <summary>
	/// 播放奖励连击声音
	/// </summary>
	public virtual void PlayComboSound(int comboNum) {
		if (Time.time - _lastComboTime <= AudioData.COMBO_SOUND_MIN_INTERVAL) {
			return;
		}
		// Only the exact counts 3, 6, 10 and 15 have a line, mapped to indices 0 to 3, so the
		// combo list needs at least four clips; any other count, such as 4 or 20, plays nothing
		// and leaves the timestamp alone.
		switch (comboNum) {
			case 3:
				if (PlaySoundByID(_comboSoundList, 0)) {
					_lastComboTime = Time.time;
				}
				break;
			case 6:
				if (PlaySoundByID(_comboSoundList, 1)) {
					_lastComboTime = Time.time;
				}
				break;
			case 10:
				if (PlaySoundByID(_comboSoundList, 2)) {
					_lastComboTime = Time.time;
				}
				break;
			case 15:
				if (PlaySoundByID(_comboSoundList, 3)) {
					_lastComboTime = Time.time;
				}
				break;
			default:
				break;
		}
	}
	
	/// <summary>
	/// 播放弹药用光声音
	/// </summary>
	public virtual void PlayAmmoEmptySound() {
		// Short-circuit order matters: PlaySoundByID is tried only once the interval has passed,
		// and the timestamp moves only if it returned true, so a refused play (muted or channel
		// busy) can be retried on the next call.
		if (Time.time - _lastAmmoEmptyTime <= AudioData.PLAYER_AMMO_EMPTY_SOUND_MIN_INTERVAL || !PlaySoundByID(_ammoEmptySoundList, 0 )) {
			return;
		}
		_lastAmmoEmptyTime = Time.time;
	}
	
	/// <summary>
	/// 播放弹药恢复声音
	/// </summary>
	public virtual void PlayAmmoChargeSound() {
		// Same pattern as the ammo-empty cue, always using clip 0.
		if (Time.time - _lastAmmoChargeTime <= AudioData.PLAYER_AMMO_CHARGE_SOUND_MIN_INTERVAL || !PlaySoundByID(_ammoChargeSoundList, 0 )) {
			return;
		}
		_lastAmmoChargeTime = Time.time;
	}
	
	/// <summary>
	/// 播放HP补充声音
	/// </summary>
	public virtual void PlayHPChargeSound(bool low) {
		if (Time.time - _lastHPChargeTime <= AudioData.PLAYER_HP_CHARGE_SOUND_MIN_INTERVAL) {
			return;
		}
		// low selects clip 0 and otherwise clip 1, so the HP list needs at least two clips.
		int id = 0;
		if (!low) {
			id = 1;
		}
		if (!PlaySoundByID(_HPChargeSoundList, id)) {
			return;
		}
		_lastHPChargeTime = Time.time;
	}
	
	/// <summary>
	/// 播放钞票声音
	/// </summary>
	public virtual void PlayPickMoneySound() {
		// Three gates in order: random chance, interval, then the play itself; a failed roll or a
		// refused play leaves the timestamp unchanged.
		if (Random.value >= AudioData.PLAYER_PICK_MONEY_SOUND_PLAY_POSSIBILITY || Time.time - _lastPickMoneyTime <= AudioData.PLAYER_PICK_MONEY_SOUND_MIN_INTERVAL || !PlaySoundByID(_pickMoneySoundList, 0)) {
			return;
		}
		_lastPickMoneyTime = Time.time;
	}
	
	/// <summary>
	/// 播放切换武器声音
	/// </summary>
	public virtual void PlaySwitchWeaponSound() {
		// Same three-step gating as the money cue.
		if (Random.value >= AudioData.PLAYER_SWITCH_WEAPON_SOUND_PLAY_POSSIBILITY || Time.time - _lastSwitchWeaponTime <= AudioData.PLAYER_SWITCH_WEAPON_SOUND_MIN_INTERVAL || !PlaySoundByID(_switchWeaponSoundList, 0)) {
			return;
		}
		_lastSwitchWeaponTime = Time.time;
	}
} 
