// Stand-in for Unity's coroutines: YieldInstruction, WaitForSeconds, Coroutine, and the runner the
// frame loop drives. A coroutine runs to its first yield when started, then resumes after the
// frame's Updates: `yield return null` (or WWW, or any other value) next frame, WaitForSeconds once
// that much game time has passed, a Coroutine or IEnumerator when that nested one has finished,
// an AsyncOperation once it is done. It stops when its owner is destroyed.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float _seconds;

		public WaitForSeconds(float seconds)
		{
			_seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator _routine;
		internal MonoBehaviour _owner;
		internal string _methodName;
		internal bool _finished;
		internal bool _stopped;
		internal int _lastFrame = -1;
		internal CoroutineRunner.WaitKind _waitKind;
		internal float _resumeAt;
		internal AsyncOperation _waitOp;
		internal List<Coroutine> _waiters;

		internal Coroutine() { }

		internal bool Done { get { return _finished || _stopped; } }
	}

	internal static class CoroutineRunner
	{
		internal enum WaitKind { NextFrame, Seconds, Nested, Async }

		static readonly List<Coroutine> s_active = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!Object.IsAlive(owner))
			{
				Debug.LogError("Coroutine couldn't be started because the script is destroyed");
				return null;
			}
			Coroutine co = new Coroutine();
			co._routine = routine;
			co._owner = owner;
			co._methodName = methodName;
			s_active.Add(co);
			Advance(co);
			return co;
		}

		static bool OwnerAlive(Coroutine co)
		{
			return Object.IsAlive(co._owner) && co._owner._go != null && !co._owner._go._destroyed;
		}

		/// <summary>Runs the coroutine to its next yield and records what it waits for.</summary>
		static void Advance(Coroutine co)
		{
			while (true)
			{
				if (co.Done) return;
				if (!OwnerAlive(co)) { co._stopped = true; return; }
				co._lastFrame = Time.frameCount;
				co._waitOp = null;
				bool more;
				try
				{
					more = co._routine.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					co._stopped = true;
					return;
				}
				if (!more)
				{
					Finish(co);
					return;
				}
				object y = co._routine.Current;
				if (y is WaitForSeconds)
				{
					co._waitKind = WaitKind.Seconds;
					co._resumeAt = Time.time + ((WaitForSeconds)y)._seconds;
					return;
				}
				if (y is IEnumerator)
				{
					y = Start(co._owner, (IEnumerator)y, null);
					if (y == null) { co._waitKind = WaitKind.NextFrame; return; }
				}
				if (y is Coroutine)
				{
					Coroutine nested = (Coroutine)y;
					if (nested._finished) continue;
					co._waitKind = WaitKind.Nested;
					if (nested._waiters == null) nested._waiters = new List<Coroutine>();
					nested._waiters.Add(co);
					return;
				}
				if (y is AsyncOperation && !((AsyncOperation)y).isDone)
				{
					co._waitKind = WaitKind.Async;
					co._waitOp = (AsyncOperation)y;
					return;
				}
				co._waitKind = WaitKind.NextFrame;
				return;
			}
		}

		static void Finish(Coroutine co)
		{
			co._finished = true;
			List<Coroutine> waiters = co._waiters;
			co._waiters = null;
			if (waiters == null) return;
			foreach (Coroutine w in waiters)
				if (!w.Done && w._waitKind == WaitKind.Nested) Advance(w);
		}

		/// <summary>Resumes the coroutines whose wait is over (once per frame each).</summary>
		internal static void Tick()
		{
			int n = s_active.Count;
			for (int i = 0; i < n && i < s_active.Count; i++)
			{
				Coroutine co = s_active[i];
				if (co.Done || co._lastFrame == Time.frameCount) continue;
				if (!OwnerAlive(co)) { co._stopped = true; continue; }
				switch (co._waitKind)
				{
					case WaitKind.NextFrame:
						Advance(co);
						break;
					case WaitKind.Seconds:
						if (Time.time + 1e-5f >= co._resumeAt) Advance(co);
						break;
					case WaitKind.Async:
						if (co._waitOp == null || co._waitOp.isDone) Advance(co);
						break;
					case WaitKind.Nested:
						break;
				}
			}
			Compact();
		}

		internal static void Compact()
		{
			s_active.RemoveAll(c => c.Done || !OwnerAlive(c));
		}

		internal static void Stop(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine co in s_active)
				if (ReferenceEquals(co._owner, owner) && co._methodName == methodName) co._stopped = true;
		}

		internal static void Stop(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine co in s_active)
				if (ReferenceEquals(co._owner, owner) && co._routine == routine) co._stopped = true;
		}

		internal static void Stop(Coroutine co)
		{
			if (co != null) co._stopped = true;
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine co in s_active)
				if (ReferenceEquals(co._owner, owner)) co._stopped = true;
		}

		internal static void Clear()
		{
			foreach (Coroutine co in s_active) co._stopped = true;
			s_active.Clear();
		}
	}
}
