/*
 * Runs a screen's audio. The constructor reads the mute flags, then reuses a music object already
 * in the scene under the track's name, or instantiates and names one, and makes it loop. It then
 * instantiates one AudioSource per UI sound. Play calls check the cached flags. The music and
 * sound setters also store their flag through AudioGeneralLogic, while the CV flag is only cached
 * here.
 */
using UnityEngine;

[System.Serializable]
public class UIAudioManager {
	
	private bool _isMusicMute;
	
	private bool _isSoundMute;
	
	private bool _isCVMute;
	
	private int _backGroundMusicID;
	
	private GameObject _backGroundMusic;
	
	private AudioSource _backGroundMusicAudioSource;
	
	private AudioSource[] _soundList;
		
	public UIAudioManager(int backGroundMusicID){
		
		_backGroundMusicID = backGroundMusicID;
		
		_isMusicMute = AudioGeneralLogic.IsMusicMute();
		
		_isSoundMute = AudioGeneralLogic.IsSoundMute();
		
		_isCVMute = AudioGeneralLogic.IsCVMute();
		
		// Finding music by name allows reuse of an object kept with KeepBGM from an earlier scene;
		// StartBGM plays only if it is not already playing, so such music carries on.
		if(GameObject.Find(AudioData.BGM_GAME_OBJECT_NAME[_backGroundMusicID]))
			_backGroundMusic = GameObject.Find(AudioData.BGM_GAME_OBJECT_NAME[_backGroundMusicID]);
		else{
			_backGroundMusic = (GameObject)Object.Instantiate(Resources.Load(AudioData.BGM_RESOURCE_PATH[_backGroundMusicID]) as GameObject);
			_backGroundMusic.name = AudioData.BGM_GAME_OBJECT_NAME[_backGroundMusicID];
		}
		_backGroundMusicAudioSource = (AudioSource)_backGroundMusic.GetComponent(typeof(AudioSource));
		_backGroundMusicAudioSource.loop = true;
		
		SetupSoundList();
	}
	
	public virtual void SetupSoundList(){
		
		// Indexed by sound id, so ids passed to PlaySoundByID must be below UI_SOUND_NUM.
		_soundList = new AudioSource[AudioData.UI_SOUND_NUM];
		
		for(int i = 0 ; i < AudioData.UI_SOUND_NUM ; ++i)
		{
			_soundList[i] = (AudioSource)((GameObject)Object.Instantiate(Resources.Load(AudioData.UI_SOUND_RESOURCE_PATH[i]) as GameObject)).GetComponent(typeof(AudioSource));
			_soundList[i].loop = false;
		}
		
	}

	public virtual void StartBGM(){
		if(!_isMusicMute && !_backGroundMusicAudioSource.isPlaying)
			_backGroundMusicAudioSource.Play();
	}
	
	public virtual void StopBGM(){
		if(_backGroundMusicAudioSource.isPlaying)
			_backGroundMusicAudioSource.Stop();
	}
	
	public virtual void PlaySoundByID(int id){
		if(!_isSoundMute)
			_soundList[id].Play();
	}
	
	/// <summary>
	/// Marks that sound object to survive scene loads so it can finish after a level change;
	/// nothing in this class destroys it later.
	/// </summary>
	public virtual void PlaySoundByIDNotDestroyWhenLoad(int id){
		if(!_isSoundMute)
		{
			_soundList[id].Play();
			Object.DontDestroyOnLoad(_soundList[id].gameObject);
		}
	}
	
	/// <summary>
	/// Empty; the screen manager calls it every frame.
	/// </summary>
	public virtual void Core(){
	}
	
	public virtual void SetMusicMute(bool isMute){
		_isMusicMute = isMute;
		AudioGeneralLogic.SetMusicMute(isMute);	
		if(_isMusicMute)
			StopBGM();
		else
			StartBGM();
	}
	
	public virtual void SetSoundMute(bool isMute){
		_isSoundMute = isMute;
		AudioGeneralLogic.SetSoundMute(isMute);	
	}
	
	public virtual void SetCVMute(bool isMute){
		_isCVMute = isMute;
	}
	
	public virtual void KeepBGM(){
		Object.DontDestroyOnLoad(_backGroundMusic);
	}
	
	/// <summary>
	/// Stops the music before destroying its object and drops the cached source.
	/// </summary>
	public virtual void DestroyBGM(){
		if(_backGroundMusicAudioSource.isPlaying)
			_backGroundMusicAudioSource.Stop();
		_backGroundMusicAudioSource = null;
		Object.Destroy(_backGroundMusic);
	}
}
