// Test helpers: each test starts the game's process afresh on the stand-in engine.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace System.Runtime.CompilerServices
{
	[AttributeUsage(AttributeTargets.Method)]
	sealed class ModuleInitializerAttribute : Attribute { }
}

public static class Game
{
	// before any test: no run reaches the server name the game holds, nor writes prefs in the work tree;
	// the start's scenes and prefabs are there from the first moment, as the start sets them up first
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void Init()
	{
		Program.Setup();
		NetworkConstants.SERVER_PORT = 1;
		Environment.SetEnvironmentVariable(PlayerPrefs.FILE_VARIABLE, Path.Combine(Path.GetTempPath(), "prefs-tests.txt"));
	}

	static string _prefsFile;

	// A new process: the engine emptied, the game's singletons dropped and PlayerPrefs read again
	// from the file. keepPrefs = false starts from an empty PlayerPrefs file (a fresh install).
	public static void NewProcess(bool keepPrefs = false)
	{
		if (!keepPrefs || _prefsFile == null)
		{
			_prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
			Environment.SetEnvironmentVariable(PlayerPrefs.FILE_VARIABLE, _prefsFile);
		}
		// the last process's network session ends before this one starts
		foreach (MonoNetworkManager manager in UnityEngine.Object.FindObjectsOfType(typeof(MonoNetworkManager)))
		{
			System.Threading.Thread thread = (System.Threading.Thread)typeof(MonoNetworkManager).GetField("_connThread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(manager);
			if (thread != null && !thread.Join(5000))
				thread.Abort();
		}
		EngineHost.Reset();
		// the engine's reset drops objects without OnDisable: a new process's StoreKit has no listeners
		foreach (FieldInfo e in typeof(StoreKitManager).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
			if (typeof(Delegate).IsAssignableFrom(e.FieldType)) e.SetValue(null, null);
		NetworkPeer.ResetAll();
		PlayerPrefs.Reload();
		typeof(LanraRaGameData).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Program.Setup();
		// no server unless a test starts one: port 1 on this machine refuses at once
		NetworkConstants.SERVER_PORT = 1;
	}

	// the game's own start-up, as its entry scene runs it
	public static void Launch(bool keepPrefs = false)
	{
		NewProcess(keepPrefs);
		GeneralLogicManager.InitAll();
	}

	public static LanraRaGameData Store { get { return LanraRaGameData.GetInstance(); } }
}
