// Stand-in for UnityEngine.WWW: done at once. A file:// URL is read from disk (its texture takes the
// PNG's size); nothing is fetched from the network: any other URL ends with an error and a blank texture.
// Each URL asked for is kept in EngineHost.RequestedUrls.
using System;
using System.IO;

namespace UnityEngine
{
	public sealed class WWW
	{
		readonly string _url;
		readonly byte[] _bytes;
		readonly string _error;
		Texture2D _texture;

		public WWW(string url)
		{
			_url = url;
			EngineHost.RequestedUrls.Add(url);
			if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				string path = Uri.UnescapeDataString(url.Substring("file://".Length));
				try { _bytes = File.ReadAllBytes(path); }
				catch (Exception e) { _error = e.Message; }
			}
			else _error = "no network in the stand-in engine";
		}

		public string url { get { return _url; } }
		public bool isDone { get { return true; } }
		public string error { get { return _error; } }
		public byte[] bytes { get { return _bytes ?? new byte[0]; } }

		/// <summary>A blank texture: the PNG's size when the bytes are a PNG, else 8x8 (Unity's error texture size).</summary>
		public Texture2D texture
		{
			get
			{
				if (_texture == null)
				{
					int w, h;
					if (!Application.ReadPngSize(_bytes, out w, out h)) { w = 8; h = 8; }
					_texture = new Texture2D(w, h);
				}
				return _texture;
			}
		}
	}
}
