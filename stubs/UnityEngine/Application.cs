// Stand-in for UnityEngine.Application and AsyncOperation: scene loading (a load asked for during a
// frame takes effect at the end of that frame: every object not kept by DontDestroyOnLoad is
// destroyed and the root objects the host registered for the scene are made with their scripts),
// the data paths (a temporary folder), OpenURL (kept in EngineHost.OpenedUrls), CaptureScreenshot
// (writes a blank PNG of the screen's size).
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal bool _isDone;

		public bool isDone { get { return _isDone; } }
		public float progress { get { return _isDone ? 1f : 0f; } }
	}

	public sealed class Application
	{
		static string s_root;
		static int s_targetFrameRate = -1;

		static string Root
		{
			get
			{
				if (s_root == null)
				{
					s_root = Path.Combine(Path.GetTempPath(), "standin-engine");
					Directory.CreateDirectory(s_root);
				}
				return s_root;
			}
		}

		/// <summary>A folder ending in "/Assets", like the editor's.</summary>
		public static string dataPath
		{
			get
			{
				string p = Path.Combine(Root, "Assets");
				Directory.CreateDirectory(p);
				return p.Replace('\\', '/');
			}
		}

		public static string persistentDataPath
		{
			get
			{
				string p = Path.Combine(Root, "persistent");
				Directory.CreateDirectory(p);
				return p.Replace('\\', '/');
			}
		}

		public static int targetFrameRate
		{
			get { return s_targetFrameRate; }
			set { s_targetFrameRate = value; }
		}

		public static string loadedLevelName { get { return World.LoadedLevelName; } }
		public static int loadedLevel { get { return World.LoadedLevel; } }
		public static bool isLoadingLevel { get { return World.IsLoadingLevel; } }

		public static void LoadLevel(string name) { World.RequestLoad(name, false); }
		public static void LoadLevel(int index) { World.RequestLoad(World.SceneNameAt(index), false); }
		public static AsyncOperation LoadLevelAsync(string levelName) { return World.RequestLoad(levelName, false); }
		public static AsyncOperation LoadLevelAsync(int index) { return World.RequestLoad(World.SceneNameAt(index), false); }
		public static AsyncOperation LoadLevelAdditiveAsync(string levelName) { return World.RequestLoad(levelName, true); }

		public static void OpenURL(string url)
		{
			EngineHost.OpenedUrls.Add(url);
			Debug.Log("[engine] OpenURL " + url);
		}

		public static void Quit()
		{
			EngineHost.QuitRequested = true;
		}

		/// <summary>Writes a blank (black) PNG of the screen's size; a relative name goes to persistentDataPath.</summary>
		public static void CaptureScreenshot(string filename)
		{
			string path = Path.IsPathRooted(filename) ? filename : Path.Combine(persistentDataPath, filename);
			try
			{
				string dir = Path.GetDirectoryName(path);
				if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
				File.WriteAllBytes(path, BlankPng(Math.Max(1, Screen.width), Math.Max(1, Screen.height)));
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}

		// ---- a blank PNG (8-bit RGB, all zero) ----

		internal static byte[] BlankPng(int width, int height)
		{
			MemoryStream z = new MemoryStream();
			z.WriteByte(0x78);
			z.WriteByte(0x01);
			uint a = 1, b = 0;
			byte[] row = new byte[1 + width * 3];
			using (DeflateStream deflate = new DeflateStream(z, CompressionMode.Compress, true))
			{
				for (int y = 0; y < height; y++)
				{
					deflate.Write(row, 0, row.Length);
					// adler32 of zeros: a stays 1, b grows by a per byte
					b = (uint)((b + (ulong)a * (ulong)row.Length) % 65521);
				}
			}
			uint adler = (b << 16) | a;
			z.WriteByte((byte)(adler >> 24));
			z.WriteByte((byte)(adler >> 16));
			z.WriteByte((byte)(adler >> 8));
			z.WriteByte((byte)adler);
			return Png.Write(width, height, 2, z.ToArray());  // colour type RGB
		}

		/// <summary>Width and height from a PNG's header, or false when the bytes are no PNG.</summary>
		internal static bool ReadPngSize(byte[] bytes, out int width, out int height)
		{
			width = height = 0;
			if (bytes == null || bytes.Length < 24 || bytes[0] != 137 || bytes[1] != 80 || bytes[2] != 78 || bytes[3] != 71) return false;
			width = (bytes[16] << 24) | (bytes[17] << 16) | (bytes[18] << 8) | bytes[19];
			height = (bytes[20] << 24) | (bytes[21] << 16) | (bytes[22] << 8) | bytes[23];
			return true;
		}
	}
}
