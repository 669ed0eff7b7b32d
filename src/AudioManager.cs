/*
 * Creates one looping background-music object for a level from a prefab chosen by ID, and keeps
 * local copies of the mute flags held by AudioGeneralLogic. StartBGM plays the track only when
 * music is not muted. Core is meant to run repeatedly, turning the volume down while the level is
 * paused or ended and back to full afterwards. The mute setters change the local flag and pass the
 * same value on to AudioGeneralLogic.
 */
using UnityEngine;

[System.Serializable]
public class AudioManager
{
    private bool _isMusicMute;

    private bool _isSoundMute;

    private bool _isCVMute;

    private int _backGroundMusicID;

    private GameObject _backGroundMusic;

    private AudioSource _backGroundMusicAudioSource;

    public AudioManager(int backGroundMusicID)
    {
        _backGroundMusicID = backGroundMusicID;
        _isMusicMute = AudioGeneralLogic.IsMusicMute();
        _isSoundMute = AudioGeneralLogic.IsSoundMute();
        _isCVMute = AudioGeneralLogic.IsCVMute();

        // The ID indexes AudioData.BGM_RESOURCE_PATH, so it must be in range; the loaded prefab
        // must carry an AudioSource for the cast below to succeed.
        GameObject prefab = Resources.Load(AudioData.BGM_RESOURCE_PATH[_backGroundMusicID]) as GameObject;
        _backGroundMusic = (GameObject)Object.Instantiate(prefab);
        _backGroundMusicAudioSource = (AudioSource)_backGroundMusic.GetComponent(typeof(AudioSource));
        _backGroundMusicAudioSource.loop = true;
    }

    public virtual void StartBGM()
    {
        if (!_isMusicMute)
        {
            _backGroundMusicAudioSource.Play();
        }
    }

    public virtual void StopBGM()
    {
        // Stopping is skipped when the source is not playing, so calling this twice is harmless.
        if (_backGroundMusicAudioSource.isPlaying)
        {
            _backGroundMusicAudioSource.Stop();
        }
    }

    public virtual void Core()
    {
        // Lower the music while the level is paused or over, restore it afterwards.
        if (MonoBasicLevel.levelManager.IsPause() || MonoBasicLevel.levelManager.IsEnd())
        {
            if (_backGroundMusicAudioSource.volume != AudioData.BGM_PAUSE_VOLUME)
            {
                _backGroundMusicAudioSource.volume = AudioData.BGM_PAUSE_VOLUME;
            }
        }
        else if (_backGroundMusicAudioSource.volume == AudioData.BGM_PAUSE_VOLUME)
        {
            _backGroundMusicAudioSource.volume = 1f;
        }
    }

    public virtual void SetMusicMute(bool isMute)
    {
        _isMusicMute = isMute;
        AudioGeneralLogic.SetMusicMute(isMute);
    }

    public virtual void SetSoundMute(bool isMute)
    {
        _isSoundMute = isMute;
        AudioGeneralLogic.SetSoundMute(isMute);
    }
}
