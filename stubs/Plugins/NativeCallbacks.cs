// Stand-in for the native side's UnitySendMessage(objectName, method, argument), the way the phone
// plug-ins answer the game: the call waits for the next frame (a hidden pump object delivers it, or a
// test calls NativeCallbacks.Flush()), then reaches the scripts of the live object of that name that
// has the method. Nothing happens when no such object lives, as on the device.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class NativeCallbacks
{
	private static readonly List<Action> pending = new List<Action>();

	/// <summary>Every UnitySendMessage call made so far: "object.method(argument)".</summary>
	public static readonly List<string> Sent = new List<string>();

	/// <summary>Queues method(argument) for the object named objectName.</summary>
	public static void UnitySendMessage(string objectName, string method, string argument)
	{
		Enqueue(delegate
		{
			Sent.Add(objectName + "." + method + "(" + argument + ")");
			SendNow(objectName, method, argument);
		});
	}

	/// <summary>Queues a C# callback (the plug-ins' events) for the next frame.</summary>
	public static void Enqueue(Action action)
	{
		lock (pending)
			pending.Add(action);
		CallbackPump.Ensure();
	}

	/// <summary>Delivers everything queued so far (what those deliveries queue waits). Returns whether anything ran.</summary>
	public static bool Flush()
	{
		Action[] items;
		lock (pending)
		{
			if (pending.Count == 0)
				return false;
			items = pending.ToArray();
			pending.Clear();
		}
		foreach (Action a in items)
		{
			try
			{
				a();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}
		return true;
	}

	/// <summary>Drops what waits and the record of what was sent (for tests).</summary>
	public static void Reset()
	{
		lock (pending)
			pending.Clear();
		Sent.Clear();
	}

	private static void SendNow(string objectName, string method, string argument)
	{
		// Looks the object up among live scripts, so that no placeholder object is made for a name that is absent.
		foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)))
		{
			MonoBehaviour mb = o as MonoBehaviour;
			if (mb == null || mb.gameObject == null || mb.gameObject.name != objectName)
				continue;
			if (EngineHost.SendMessageTo(mb.gameObject, method, argument))
				return;
		}
	}

	private sealed class CallbackPump : MonoBehaviour
	{
		private static CallbackPump instance;

		internal static void Ensure()
		{
			if (instance != null)
				return;
			GameObject go = new GameObject("~NativeCallbackPump");
			UnityEngine.Object.DontDestroyOnLoad(go);
			instance = go.AddComponent(typeof(CallbackPump)) as CallbackPump;
		}

		private void Update()
		{
			Flush();
		}
	}
}
