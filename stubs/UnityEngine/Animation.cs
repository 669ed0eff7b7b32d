// Stand-in for the engine's legacy animation: Animation, AnimationState, AnimationClip and the
// AnimationBlendMode, WrapMode, QueueMode and PlayMode enums. Nothing moves; each state keeps its
// settings and plays on the clock: its time runs from UnityEngine.Time.time at its speed, and a
// Once/Default state stops by itself at the end of its clip. All of it is worked out when asked,
// so nothing needs a call each frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AnimationBlendMode
	{
		Blend = 0,
		Additive = 1
	}

	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Clamp = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}

	public enum QueueMode
	{
		CompleteOthers = 0,
		PlayNow = 2
	}

	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4
	}

	public class AnimationClip : Object
	{
		// A clip the game names but the stand-in has no art for lasts one second.
		public const float DEFAULT_LENGTH = 1f;

		private float _length = DEFAULT_LENGTH;
		private WrapMode _wrapMode = WrapMode.Default;

		public AnimationClip() { }

		// Seconds the clip lasts at speed 1.
		public float length
		{
			get { return _length; }
			set { _length = value; }
		}

		public WrapMode wrapMode
		{
			get { return _wrapMode; }
			set { _wrapMode = value; }
		}
	}

	public sealed class AnimationState
	{
		internal Animation _owner;
		private AnimationClip _clip;
		private string _name;
		private float _speed = 1f;
		private float _weight;
		private int _layer;
		private AnimationBlendMode _blendMode = AnimationBlendMode.Blend;
		private WrapMode _wrapMode;

		// Playing state. While enabled, time = _baseTime + (Time.time - _baseClock) * speed.
		internal bool _enabled;
		private float _baseTime;
		private float _baseClock;
		// When a cross-fade fades this state out, the moment it stops.
		internal float _fadeOutAt = float.PositiveInfinity;
		// The clock at which it last stopped.
		internal float _stoppedAt = float.NegativeInfinity;

		internal AnimationState(Animation owner, AnimationClip clip, string name)
		{
			_owner = owner;
			_clip = clip;
			_name = name;
			_wrapMode = clip != null ? clip.wrapMode : WrapMode.Default;
		}

		internal AnimationState Copy(Animation owner)
		{
			AnimationState s = (AnimationState)MemberwiseClone();
			s._owner = owner;
			return s;
		}

		private static float Now { get { return Time.time; } }

		public string name
		{
			get { return _name; }
			set { _name = value; }
		}

		public AnimationClip clip { get { return _clip; } }

		public float length { get { return _clip != null ? _clip.length : AnimationClip.DEFAULT_LENGTH; } }

		public int layer
		{
			get { return _layer; }
			set { _layer = value; }
		}

		public AnimationBlendMode blendMode
		{
			get { return _blendMode; }
			set { _blendMode = value; }
		}

		public float weight
		{
			get { return _weight; }
			set { _weight = value; }
		}

		public WrapMode wrapMode
		{
			get { return _wrapMode; }
			set
			{
				_owner.Refresh();
				_wrapMode = value;
			}
		}

		// Changing the speed keeps the current time and goes on from it at the new rate.
		public float speed
		{
			get { return _speed; }
			set
			{
				_owner.Refresh();
				Rebase(Now);
				_speed = value;
			}
		}

		// Seconds into the clip. It keeps growing past the clip's length for Loop and ClampForever.
		public float time
		{
			get
			{
				_owner.Refresh();
				return TimeAt(Now);
			}
			set
			{
				_owner.Refresh();
				_baseTime = value;
				_baseClock = Now;
				_owner.Refresh();
			}
		}

		public float normalizedTime
		{
			get
			{
				float len = length;
				return len > 0f ? time / len : 0f;
			}
			set { time = value * length; }
		}

		internal WrapMode EffectiveWrapMode
		{
			get
			{
				if (_wrapMode != WrapMode.Default) return _wrapMode;
				if (_owner != null && _owner.wrapMode != WrapMode.Default) return _owner.wrapMode;
				return WrapMode.Once;
			}
		}

		internal float TimeAt(float clock)
		{
			if (!_enabled) return _baseTime;
			return _baseTime + (clock - _baseClock) * _speed;
		}

		private void Rebase(float clock)
		{
			_baseTime = TimeAt(clock);
			_baseClock = clock;
		}

		// Starts playing at the given clock; rewind starts from the clip's start (its end when
		// the speed is negative).
		internal void Start(float clock, bool rewind)
		{
			if (rewind || !_enabled)
			{
				if (rewind) _baseTime = _speed < 0f ? length : 0f;
				else if (_speed < 0f && _baseTime <= 0f) _baseTime = length;
			}
			else
			{
				_baseTime = TimeAt(clock);
			}
			_baseClock = clock;
			_enabled = true;
			_weight = 1f;
			_fadeOutAt = float.PositiveInfinity;
		}

		// Stops and rewinds to the start of the clip.
		internal void StopAt(float clock)
		{
			_enabled = false;
			_stoppedAt = clock;
			_baseTime = 0f;
			_baseClock = clock;
			_weight = 0f;
			_fadeOutAt = float.PositiveInfinity;
		}

		// The clock at which this state stops by itself (infinity if it plays on).
		internal float EndClock
		{
			get
			{
				if (!_enabled) return float.NegativeInfinity;
				float end = _fadeOutAt;
				WrapMode mode = EffectiveWrapMode;
				if ((mode == WrapMode.Once || mode == WrapMode.Default) && _speed != 0f)
				{
					float remaining = _speed > 0f ? (length - _baseTime) / _speed : (0f - _baseTime) / _speed;
					end = Math.Min(end, _baseClock + Math.Max(0f, remaining));
				}
				return end;
			}
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		private sealed class StateTable
		{
			public Animation owner;
			public List<AnimationState> states = new List<AnimationState>();
			public List<Queued> queue = new List<Queued>();
		}

		// A play waiting in the queue, with the clock it was queued at.
		private sealed class Queued
		{
			public AnimationState state;
			public float clock;

			public Queued(AnimationState state, float clock)
			{
				this.state = state;
				this.clock = clock;
			}
		}

		private StateTable _table;
		private AnimationClip _clip;
		private WrapMode _wrapMode = WrapMode.Default;

		public Animation() { }

		// The states, this component's own: a clone (Instantiate) copies them on first use.
		private StateTable Table
		{
			get
			{
				if (_table == null)
				{
					_table = new StateTable();
					_table.owner = this;
				}
				else if (!ReferenceEquals(_table.owner, this))
				{
					StateTable own = new StateTable();
					own.owner = this;
					Dictionary<AnimationState, AnimationState> map = new Dictionary<AnimationState, AnimationState>();
					foreach (AnimationState s in _table.states)
					{
						AnimationState c = s.Copy(this);
						map[s] = c;
						own.states.Add(c);
					}
					foreach (Queued q in _table.queue)
						own.queue.Add(new Queued(map[q.state], q.clock));
					_table = own;
				}
				return _table;
			}
		}

		private static float Now { get { return Time.time; } }

		// The state of the clip of that name, made (with a clip of the default length) the first
		// time the name is asked for: the scene or prefab would have held it.
		public AnimationState this[string name]
		{
			get
			{
				if (name == null) return null;
				Refresh();
				return GetOrMake(name);
			}
		}

		private AnimationState Find(string name)
		{
			foreach (AnimationState s in Table.states)
				if (s.name == name) return s;
			return null;
		}

		private AnimationState GetOrMake(string name)
		{
			AnimationState s = Find(name);
			if (s == null)
			{
				AnimationClip clip = new AnimationClip();
				clip.name = name;
				s = new AnimationState(this, clip, name);
				Table.states.Add(s);
			}
			return s;
		}

		// The default clip; without one set, the clip of the first state (a blank "Default" one
		// when there is none yet: the prefab would have held it).
		public AnimationClip clip
		{
			get
			{
				if (_clip != null) return _clip;
				StateTable t = Table;
				if (t.states.Count == 0) return GetOrMake("Default").clip;
				return t.states[0].clip;
			}
			set { _clip = value; }
		}

		// Setting it sets the wrap mode of every state too.
		public WrapMode wrapMode
		{
			get { return _wrapMode; }
			set
			{
				Refresh();
				_wrapMode = value;
				foreach (AnimationState s in Table.states) s.wrapMode = value;
			}
		}

		public bool isPlaying
		{
			get
			{
				Refresh();
				foreach (AnimationState s in Table.states)
					if (s._enabled) return true;
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			Refresh();
			AnimationState s = Find(name);
			return s != null && s._enabled;
		}

		public IEnumerator GetEnumerator()
		{
			Refresh();
			return new List<AnimationState>(Table.states).GetEnumerator();
		}

		public bool Play() { return Play(PlayMode.StopSameLayer); }

		public bool Play(PlayMode mode)
		{
			AnimationClip c = clip;
			if (c == null) return false;
			return Play(c.name, mode);
		}

		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

		// Plays at once, without blending, stopping the others in its layer (or all). A state
		// already playing goes on from where it is.
		public bool Play(string animation, PlayMode mode)
		{
			if (animation == null) return false;
			Refresh();
			float now = Now;
			AnimationState target = GetOrMake(animation);
			DropQueued(target.layer, mode);
			foreach (AnimationState s in Table.states)
			{
				if (s == target || !s._enabled) continue;
				if (mode == PlayMode.StopAll || s.layer == target.layer) s.StopAt(now);
			}
			target.Start(now, false);
			return true;
		}

		public void CrossFade(string animation) { CrossFade(animation, 0.3f, PlayMode.StopSameLayer); }

		public void CrossFade(string animation, float fadeLength) { CrossFade(animation, fadeLength, PlayMode.StopSameLayer); }

		// Fades the state in and the others in its layer (or all) out over fadeLength seconds:
		// they stop playing once the fade is over.
		public void CrossFade(string animation, float fadeLength, PlayMode mode)
		{
			if (animation == null) return;
			Refresh();
			float now = Now;
			AnimationState target = GetOrMake(animation);
			DropQueued(target.layer, mode);
			FadeOthers(target, fadeLength, mode, now);
			target.Start(now, false);
		}

		public AnimationState PlayQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers, PlayMode.StopSameLayer); }

		public AnimationState PlayQueued(string animation, QueueMode queue) { return PlayQueued(animation, queue, PlayMode.StopSameLayer); }

		// Plays the state from its start once every other state has stopped (CompleteOthers),
		// or at once (PlayNow).
		public AnimationState PlayQueued(string animation, QueueMode queue, PlayMode mode)
		{
			return Queue(animation, 0f, queue, mode);
		}

		public AnimationState CrossFadeQueued(string animation) { return CrossFadeQueued(animation, 0.3f, QueueMode.CompleteOthers, PlayMode.StopSameLayer); }

		public AnimationState CrossFadeQueued(string animation, float fadeLength) { return CrossFadeQueued(animation, fadeLength, QueueMode.CompleteOthers, PlayMode.StopSameLayer); }

		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { return CrossFadeQueued(animation, fadeLength, queue, PlayMode.StopSameLayer); }

		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue, PlayMode mode)
		{
			return Queue(animation, fadeLength, queue, mode);
		}

		private AnimationState Queue(string animation, float fadeLength, QueueMode queue, PlayMode mode)
		{
			if (animation == null) return null;
			Refresh();
			float now = Now;
			AnimationState target = GetOrMake(animation);
			if (queue == QueueMode.PlayNow)
			{
				FadeOthers(target, fadeLength, mode, now);
				target.Start(now, true);
			}
			else
			{
				Table.queue.RemoveAll(q => q.state == target);
				Table.queue.Add(new Queued(target, now));
				Refresh();
			}
			return target;
		}

		private void FadeOthers(AnimationState target, float fadeLength, PlayMode mode, float now)
		{
			foreach (AnimationState s in Table.states)
			{
				if (s == target || !s._enabled) continue;
				if (mode != PlayMode.StopAll && s.layer != target.layer) continue;
				if (fadeLength <= 0f) s.StopAt(now);
				else s._fadeOutAt = Math.Min(s._fadeOutAt, now + fadeLength);
			}
		}

		// A direct Play or CrossFade in a layer cancels what was queued to follow in that layer.
		private void DropQueued(int layer, PlayMode mode)
		{
			Table.queue.RemoveAll(q => mode == PlayMode.StopAll || q.state.layer == layer);
		}

		// Stops every state (rewinding them) and forgets the queue.
		public void Stop()
		{
			Refresh();
			float now = Now;
			Table.queue.Clear();
			foreach (AnimationState s in Table.states) s.StopAt(now);
		}

		public void Stop(string name)
		{
			Refresh();
			AnimationState s = Find(name);
			if (s == null) return;
			Table.queue.RemoveAll(q => q.state == s);
			s.StopAt(Now);
		}

		// Brings every state up to Time.time: stops the ones whose clip (or fade) has ended, and
		// starts queued ones once all the others are done, in the order they ended.
		internal void Refresh()
		{
			StateTable t = Table;
			float now = Now;
			while (true)
			{
				// The earliest event still due: a state ending or the head of the queue starting.
				AnimationState ending = null;
				float endClock = float.PositiveInfinity;
				foreach (AnimationState s in t.states)
				{
					if (!s._enabled) continue;
					float e = s.EndClock;
					if (e < endClock)
					{
						endClock = e;
						ending = s;
					}
				}

				float queueClock = float.PositiveInfinity;
				if (t.queue.Count > 0)
				{
					// When every playing state (the head's own included) has stopped, and not
					// before the play was queued.
					queueClock = t.queue[0].clock;
					foreach (AnimationState s in t.states)
						queueClock = Math.Max(queueClock, s._enabled ? s.EndClock : s._stoppedAt);
				}

				if (ending != null && endClock <= now && endClock <= queueClock)
				{
					ending.StopAt(endClock);
					continue;
				}
				if (t.queue.Count > 0 && queueClock <= now)
				{
					AnimationState head = t.queue[0].state;
					t.queue.RemoveAt(0);
					foreach (AnimationState s in t.states)
						if (s != head && s._enabled) s.StopAt(queueClock);
					head.Start(queueClock, true);
					continue;
				}
				break;
			}
		}
	}
}
