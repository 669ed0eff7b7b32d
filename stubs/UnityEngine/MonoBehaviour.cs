// Stand-in for UnityEngine.MonoBehaviour: the base of the game's scripts. The engine loop
// (World / EngineHost) calls Awake, OnEnable, Start, Update, LateUpdate, OnDisable and OnDestroy,
// found by name whatever their access; coroutines are run by the CoroutineRunner.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool _awoken;
		internal bool _started;
		internal bool _registered;

		public MonoBehaviour() { }

		internal override void OnEnabledChanged()
		{
			if (!_awoken || _destroyed || _go == null || !_go._inScene) return;
			World.CallLifecycle(this, _enabled ? "OnEnable" : "OnDisable");
		}

		internal void ResetEngineState()
		{
			_awoken = false;
			_started = false;
			_registered = false;
		}

		// ---- coroutines ----

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return CoroutineRunner.Start(this, routine, null);
		}

		public Coroutine StartCoroutine_Auto(IEnumerator routine)
		{
			return CoroutineRunner.Start(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = World.FindCoroutineMethod(GetType(), methodName, value != null);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started: no such method on " + GetType().Name);
				return null;
			}
			IEnumerator routine;
			try
			{
				object[] args = m.GetParameters().Length == 0 ? new object[0] : new object[] { value };
				routine = m.Invoke(this, args) as IEnumerator;
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
			if (routine == null) return null;
			return CoroutineRunner.Start(this, routine, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			CoroutineRunner.Stop(this, methodName);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			CoroutineRunner.Stop(this, routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			CoroutineRunner.Stop(routine);
		}

		public void StopAllCoroutines()
		{
			CoroutineRunner.StopAll(this);
		}
	}
}
