// The stand-in engine's own host API (no Unity counterpart): the start program and the tests use it
// to register scenes, load one, step frames, feed touches, set the screen size, pause and quit.
// One frame (Step): Time advances by DeltaTime; the touches fed are shown; pending Starts run, then
// Update, the coroutines, LateUpdate, OnGUI; then the destroys due and the scene loads asked for.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class EngineHost
	{
		const float DEFAULT_DELTA_TIME = 1f / 30f;

		static float s_deltaTime = DEFAULT_DELTA_TIME;
		static string s_dataFolder = AppDomain.CurrentDomain.BaseDirectory;

		/// <summary>URLs the game asked to open (Application.OpenURL), oldest first.</summary>
		public static readonly List<string> OpenedUrls = new List<string>();
		public static readonly List<string> RequestedUrls = new List<string>(); // URLs the game asked for with new WWW(url), oldest first

		/// <summary>Tags for which GameObject.FindWithTag answers null (not a placeholder) when no live object has the tag.</summary>
		public static readonly HashSet<string> TagsWithoutPlaceholder = new HashSet<string>();

		/// <summary>Names (objects the game makes itself) for which GameObject.Find answers null, not a placeholder, when no live object has the name.</summary>
		public static readonly HashSet<string> NamesWithoutPlaceholder = new HashSet<string>();

		/// <summary>Raised after a scene was loaded, with its name.</summary>
		public static event Action<string> SceneLoaded;

		/// <summary>Set when the game called Application.Quit.</summary>
		public static bool QuitRequested { get; internal set; }

		/// <summary>Folder holding Resources/ (data files for Resources.Load).</summary>
		public static string DataFolder
		{
			get { return s_dataFolder; }
			set { s_dataFolder = value; }
		}

		/// <summary>Game time per frame (Time.deltaTime).</summary>
		public static float DeltaTime
		{
			get { return s_deltaTime; }
			set
			{
				if (value <= 0f) throw new ArgumentOutOfRangeException("value", "DeltaTime must be positive");
				s_deltaTime = value;
			}
		}

		/// <summary>Registers a root object (with these scripts, in order) that loading sceneName creates. Call again to add more roots.</summary>
		public static void RegisterScene(string sceneName, string rootObjectName, params Type[] rootScripts)
		{
			World.RegisterScene(sceneName, rootObjectName, rootScripts ?? new Type[0]);
		}

		/// <summary>Gives the blank prefab at a Resources path the scripts the prefab held (in order); its clones carry them.</summary>
		public static void RegisterPrefab(string path, params Type[] scripts)
		{
			World.RegisterPrefab(path, scripts ?? new Type[0]);
		}

		/// <summary>An inspector field of a script that scenes and prefabs point at a prefab: each copy of the script
		/// a registered scene or prefab holds gets the prefab at that Resources path in the field.</summary>
		public static void BindField(Type script, string field, string prefabPath)
		{
			World.BindField(script, field, prefabPath);
		}

		/// <summary>Same as Application.LoadLevel: at once between frames, at the end of the frame during one.</summary>
		public static void LoadScene(string sceneName)
		{
			World.RequestLoad(sceneName, false);
		}

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++) World.RunFrame();
		}

		/// <summary>Steps as many frames as the game time takes (at least one for a positive time).</summary>
		public static void RunSeconds(float seconds)
		{
			if (seconds <= 0f) return;
			int frames = (int)Math.Ceiling(seconds / s_deltaTime - 1e-4);
			Step(Math.Max(1, frames));
		}

		public static void SetScreenSize(int width, int height)
		{
			Screen.s_width = width;
			Screen.s_height = height;
		}

		public static void TouchBegin(int fingerId, Vector2 pos) { Input.Begin(fingerId, pos); }
		public static void TouchMove(int fingerId, Vector2 pos) { Input.Move(fingerId, pos); }
		public static void TouchEnd(int fingerId) { Input.End(fingerId); }

		/// <summary>A touch that is Began in the next frame and Ended in the frame after.</summary>
		public static void Tap(Vector2 pos) { Input.Tap(pos); }

		/// <summary>Sends OnApplicationPause(paused) to every script.</summary>
		public static void Pause(bool paused)
		{
			SendMessageToAll("OnApplicationPause", paused);
		}

		/// <summary>Sends OnApplicationQuit to every script, then saves PlayerPrefs.</summary>
		public static void Quit()
		{
			SendMessageToAll("OnApplicationQuit");
			PlayerPrefs.Save();
		}

		/// <summary>For tests: drops every object (DontDestroyOnLoad ones too, without calling scripts), the scene,
		/// prefab and field tables, loaded assets, touches, coroutines and pending work; time back to 0; screen and DeltaTime to their
		/// defaults. PlayerPrefs, DataFolder, TagsWithoutPlaceholder and NamesWithoutPlaceholder are kept.</summary>
		public static void Reset()
		{
			World.Reset();
			Input.Clear();
			Time.ResetClock();
			OpenedUrls.Clear();
			RequestedUrls.Clear();
			QuitRequested = false;
			s_deltaTime = DEFAULT_DELTA_TIME;
			Screen.s_width = Screen.DEFAULT_WIDTH;
			Screen.s_height = Screen.DEFAULT_HEIGHT;
		}

		/// <summary>Calls the method (found by name, whatever its access) on every script of every live object.</summary>
		public static void SendMessageToAll(string method, params object[] args)
		{
			World.SendMessageToAll(method, args ?? new object[0]);
		}

		/// <summary>Calls the method on every script of the object; tells whether any had it.</summary>
		public static bool SendMessageTo(GameObject go, string method, params object[] args)
		{
			return World.SendMessageTo(go, method, args ?? new object[0]);
		}

		internal static void RaiseSceneLoaded(string name)
		{
			Action<string> h = SceneLoaded;
			if (h == null) return;
			try { h(name); }
			catch (Exception e) { Debug.LogException(e); }
		}
	}
}
