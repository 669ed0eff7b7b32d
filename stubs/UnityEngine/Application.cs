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

		// ---- a minimal PNG writer (8-bit RGB, all zero) ----

		internal static byte[] BlankPng(int width, int height)
		{
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] ihdr = new byte[13];
			PutInt(ihdr, 0, width);
			PutInt(ihdr, 4, height);
			ihdr[8] = 8;  // bit depth
			ihdr[9] = 2;  // colour type RGB
			WriteChunk(png, "IHDR", ihdr);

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
			WriteChunk(png, "IDAT", z.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void PutInt(byte[] buf, int at, int v)
		{
			buf[at] = (byte)(v >> 24);
			buf[at + 1] = (byte)(v >> 16);
			buf[at + 2] = (byte)(v >> 8);
			buf[at + 3] = (byte)v;
		}

		static void WriteChunk(Stream s, string type, byte[] data)
		{
			byte[] len = new byte[4];
			PutInt(len, 0, data.Length);
			s.Write(len, 0, 4);
			byte[] typeBytes = System.Text.Encoding.ASCII.GetBytes(type);
			s.Write(typeBytes, 0, 4);
			s.Write(data, 0, data.Length);
			uint crc = Crc32(typeBytes, 0xFFFFFFFFu);
			crc = Crc32(data, crc) ^ 0xFFFFFFFFu;
			byte[] c = new byte[4];
			PutInt(c, 0, (int)crc);
			s.Write(c, 0, 4);
		}

		static uint[] s_crcTable;

		static uint Crc32(byte[] data, uint crc)
		{
			if (s_crcTable == null)
			{
				uint[] table = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					table[n] = c;
				}
				s_crcTable = table;
			}
			foreach (byte x in data) crc = s_crcTable[(crc ^ x) & 0xFF] ^ (crc >> 8);
			return crc;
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
