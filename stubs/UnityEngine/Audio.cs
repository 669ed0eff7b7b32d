// Stand-in for the engine's sound: AudioSource and AudioClip. Nothing is heard; a source plays on
// the clock (UnityEngine.Time.time) and stops by itself at the end of its clip unless it loops,
// all worked out when asked.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		// A clip the stand-in has no sound file for lasts one second.
		public const float DEFAULT_LENGTH = 1f;

		private float _length = DEFAULT_LENGTH;

		public AudioClip() { }

		// Seconds the clip lasts.
		public float length
		{
			get { return _length; }
			set { _length = value; }
		}
	}

	public class AudioSource : Behaviour
	{
		private AudioClip _clip;
		private bool _clipSet;
		private bool _loop;
		private float _volume = 1f;

		// While playing, the position is _baseTime + (Time.time - _baseClock) (it plays at normal speed).
		private bool _playing;
		private bool _paused;
		private float _baseTime;
		private float _baseClock;

		public AudioSource() { }

		private static float Now { get { return Time.time; } }

		// The clip the scene or prefab gave this source; one never given a clip stands in with a
		// blank clip (of the default length) named after its object, made on the first ask.
		public AudioClip clip
		{
			get
			{
				if (!_clipSet)
				{
					_clip = new AudioClip();
					_clip.name = gameObject != null ? gameObject.name : string.Empty;
					_clipSet = true;
				}
				return _clip;
			}
			set
			{
				Refresh();
				_clip = value;
				_clipSet = true;
			}
		}

		public bool loop
		{
			get { return _loop; }
			set
			{
				Refresh();
				if (_loop && !value)
				{
					// Goes on from the same place within the clip.
					Rebase(Now);
					float len = ClipLength;
					if (len > 0f) _baseTime %= len;
				}
				_loop = value;
			}
		}

		public float volume
		{
			get { return _volume; }
			set { _volume = Mathf.Clamp01(value); }
		}

		public bool isPlaying
		{
			get
			{
				Refresh();
				return _playing;
			}
		}

		// The play position in seconds: within the clip (it wraps when looping), 0 once stopped.
		public float time
		{
			get
			{
				Refresh();
				float t = PositionAt(Now);
				float len = ClipLength;
				if (_loop && len > 0f) t %= len;
				return t;
			}
			set
			{
				Refresh();
				_baseTime = Math.Max(0f, value);
				_baseClock = Now;
			}
		}

		private float ClipLength { get { return clip != null ? clip.length : 0f; } }

		private float PositionAt(float clock)
		{
			if (!_playing) return _baseTime;
			return _baseTime + (clock - _baseClock);
		}

		private void Rebase(float clock)
		{
			_baseTime = PositionAt(clock);
			_baseClock = clock;
		}

		// Plays the clip: a paused source goes on from where it paused, a playing one starts over.
		public void Play()
		{
			Refresh();
			if (clip == null) return;
			float now = Now;
			if (_playing) _baseTime = 0f;
			else if (!_paused && _baseTime >= ClipLength) _baseTime = 0f;
			_baseClock = now;
			_playing = true;
			_paused = false;
			Refresh();
		}

		public void Pause()
		{
			Refresh();
			if (!_playing) return;
			Rebase(Now);
			_playing = false;
			_paused = true;
		}

		public void Stop()
		{
			Refresh();
			_playing = false;
			_paused = false;
			_baseTime = 0f;
			_baseClock = Now;
		}

		// Stops a source that is not looping once it reaches the end of its clip, rewinding it.
		private void Refresh()
		{
			if (!_playing || _loop) return;
			float len = ClipLength;
			float end = _baseClock + (len - _baseTime);
			if (Now >= end)
			{
				_playing = false;
				_paused = false;
				_baseTime = 0f;
				_baseClock = end;
			}
		}
	}
}
