// Stand-in for UnityEngine.Resources and TextAsset. Resources.Load of a data file (a file
// Resources/<path>.<ext> under EngineHost.DataFolder) gives a TextAsset; of anything else a blank
// asset of that name: a placeholder prefab GameObject (outside the scene until Instantiate'd), or a
// blank object of the asked type (Texture2D, AudioClip, Font...); an untyped load of a name ending in
// Material answers a blank Material, and one from a folder named Font... a blank Font. Each path is made once.
// The path of each prefab handed out is kept: Network.Instantiate names the prefab to other peers by it.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal string _text;
		internal byte[] _bytes;

		public string text { get { return _text; } }
		public byte[] bytes { get { return _bytes; } }
	}

	public sealed class Resources
	{
		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null) return null;
			Type type = systemTypeInstance ?? typeof(Object);
			path = path.Replace('\\', '/').Trim('/');

			if (type == typeof(Object) || type == typeof(TextAsset))
			{
				TextAsset data = World.LoadDataFile(path);
				if (data != null) return data;
				if (type == typeof(TextAsset)) return null;
			}
			if (type == typeof(Object) && path.EndsWith("Material", StringComparison.OrdinalIgnoreCase))
				return World.BlankAsset(path, typeof(Material));
			if (type == typeof(Object) && IsInFontFolder(path))
				return World.BlankAsset(path, typeof(Font));
			if (type == typeof(Object) || type == typeof(GameObject))
			{
				GameObject prefab = World.PrefabPlaceholder(path);
				s_prefabPaths[prefab.GetInstanceID()] = path;
				return prefab;
			}
			if (typeof(Component).IsAssignableFrom(type))
				return World.PrefabPlaceholder(path).GetComponent(type);
			return World.BlankAsset(path, type);
		}

		// the Resources path of each prefab handed out: Network.Instantiate names the prefab to the other peers by it
		static readonly Dictionary<int, string> s_prefabPaths = new Dictionary<int, string>();

		internal static string PathOf(Object prefab)
		{
			string path;
			return s_prefabPaths.TryGetValue(prefab.GetInstanceID(), out path) ? path : null;
		}

		/// <summary>An untyped load can't tell what asset the path held; a name ending in Material is taken for a material, one in a folder named Font... for a font, anything else for a prefab.</summary>
		static bool IsInFontFolder(string path)
		{
			string[] segs = path.Split('/');
			for (int i = 0; i < segs.Length - 1; i++)
				if (segs[i].StartsWith("Font", StringComparison.OrdinalIgnoreCase)) return true;
			return false;
		}

		/// <summary>Every object of the type the engine holds: live scene objects, loaded assets, and other engine objects still referenced.</summary>
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			List<Object> found = World.FindAllObjectsOfType(type);
			Array arr = Array.CreateInstance(typeof(Object).IsAssignableFrom(type) ? type : typeof(Object), found.Count);
			for (int i = 0; i < found.Count; i++) arr.SetValue(found[i], i);
			return (Object[])arr;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			World.PruneAssets();
			AsyncOperation op = new AsyncOperation();
			op._isDone = true;
			return op;
		}
	}
}
