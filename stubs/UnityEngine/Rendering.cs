// Stand-in for the engine's rendering types: Renderer, MeshRenderer, SkinnedMeshRenderer,
// Material, Shader, Mesh, MeshFilter, Texture, Texture2D, TextureFormat, TextMesh, Font, GUIText.
// Nothing is drawn; every object keeps the state the game gives it. Shared data (material
// properties, mesh arrays, texture pixels) is copied before the first write by a clone, so an
// Instantiate'd copy never changes the original.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Renderer : Component
	{
		// The material slots. Never changed in place: a clone shares the array until it writes.
		private Material[] _slots;

		public Renderer() { }

		public Material sharedMaterial
		{
			get { return (_slots != null && _slots.Length > 0) ? _slots[0] : null; }
			set { SetSlot(0, value); }
		}

		// This renderer's own copy of its first material: made (as "<name> (Instance)") the first
		// time it is asked for, so changing it changes this object only.
		public Material material
		{
			get { return OwnSlot(0); }
			set { SetSlot(0, value); }
		}

		public Material[] materials
		{
			get
			{
				int count = (_slots == null || _slots.Length == 0) ? 1 : _slots.Length;
				Material[] result = new Material[count];
				for (int i = 0; i < count; i++) result[i] = OwnSlot(i);
				return result;
			}
			set { _slots = value == null ? null : (Material[])value.Clone(); }
		}

		private void SetSlot(int index, Material value)
		{
			int count = Math.Max(index + 1, _slots == null ? 0 : _slots.Length);
			Material[] slots = new Material[count];
			if (_slots != null) Array.Copy(_slots, slots, _slots.Length);
			slots[index] = value;
			_slots = slots;
		}

		private Material OwnSlot(int index)
		{
			Material m = (_slots != null && index < _slots.Length) ? _slots[index] : null;
			if (m != null && ReferenceEquals(m._instanceOwner, this)) return m;
			Material instance = m == null ? new Material(Shader.Find("Diffuse")) : new Material(m);
			instance.name = (m == null ? "Default-Diffuse" : m.name) + " (Instance)";
			instance._instanceOwner = this;
			// a scene object's renderer would have drawn its art: a texture of the art's size
			if (m == null && gameObject != null && gameObject._placeholder) instance.mainTexture = new Texture2D();
			SetSlot(index, instance);
			return instance;
		}
	}

	public class MeshRenderer : Renderer
	{
		public MeshRenderer() { }
	}

	public class SkinnedMeshRenderer : Renderer
	{
		private Mesh _sharedMesh;
		private bool _meshSet;

		public SkinnedMeshRenderer() { }

		// The mesh the scene or prefab gave this renderer; one that was never given one stands in
		// with a blank mesh (see Mesh.CreatePlaceholder), made on the first ask.
		public Mesh sharedMesh
		{
			get
			{
				if (!_meshSet)
				{
					_sharedMesh = Mesh.CreatePlaceholder(gameObject != null ? gameObject.name : string.Empty);
					_meshSet = true;
				}
				return _sharedMesh;
			}
			set
			{
				_sharedMesh = value;
				_meshSet = true;
			}
		}
	}

	public class MeshFilter : Component
	{
		private Mesh _sharedMesh;
		private bool _meshSet;

		public MeshFilter() { }

		public Mesh sharedMesh
		{
			get
			{
				if (!_meshSet)
				{
					_sharedMesh = Mesh.CreatePlaceholder(gameObject != null ? gameObject.name : string.Empty);
					_meshSet = true;
				}
				return _sharedMesh;
			}
			set
			{
				_sharedMesh = value;
				_meshSet = true;
			}
		}

		// This filter's own copy of its mesh, made the first time it is asked for.
		public Mesh mesh
		{
			get
			{
				Mesh shared = sharedMesh;
				if (shared != null && ReferenceEquals(shared._instanceOwner, this)) return shared;
				Mesh instance = shared == null ? new Mesh() : shared.Copy();
				instance.name = (shared == null ? string.Empty : shared.name) + " Instance";
				instance._instanceOwner = this;
				_sharedMesh = instance;
				_meshSet = true;
				return instance;
			}
			set
			{
				_sharedMesh = value;
				_meshSet = true;
			}
		}
	}

	public class Mesh : Object
	{
		// How many quads a stand-in for a scene or prefab mesh has. The game's meshes are quads
		// (HP bars, buttons) or sheets of quads whose uv it rewrites four at a time (the player
		// skin uses quads 0..47).
		internal const int PLACEHOLDER_QUADS = 64;

		internal object _instanceOwner;
		// The arrays are never changed in place: getters hand out copies, setters store copies.
		private Vector3[] _vertices = new Vector3[0];
		private Vector2[] _uv = new Vector2[0];
		private int[] _triangles = new int[0];

		public Mesh() { }

		public Vector3[] vertices
		{
			get { return (Vector3[])_vertices.Clone(); }
			set { _vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
		}

		public Vector2[] uv
		{
			get { return (Vector2[])_uv.Clone(); }
			set { _uv = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
		}

		public int[] triangles
		{
			get { return (int[])_triangles.Clone(); }
			set { _triangles = value == null ? new int[0] : (int[])value.Clone(); }
		}

		internal Mesh Copy()
		{
			Mesh m = new Mesh();
			m.name = name;
			m._vertices = _vertices;
			m._uv = _uv;
			m._triangles = _triangles;
			return m;
		}

		// The stand-in for a mesh that came with the scene or a prefab: PLACEHOLDER_QUADS unit
		// quads in the XY plane, each with vertices (-0.5,-0.5) (0.5,-0.5) (-0.5,0.5) (0.5,0.5),
		// uv (0,0) (1,0) (0,1) (1,1), and two triangles.
		internal static Mesh CreatePlaceholder(string name)
		{
			Mesh m = new Mesh();
			m.name = name;
			int count = PLACEHOLDER_QUADS * 4;
			Vector3[] v = new Vector3[count];
			Vector2[] uv = new Vector2[count];
			int[] t = new int[PLACEHOLDER_QUADS * 6];
			for (int q = 0; q < PLACEHOLDER_QUADS; q++)
			{
				int i = q * 4;
				v[i] = new Vector3(-0.5f, -0.5f, 0f);
				v[i + 1] = new Vector3(0.5f, -0.5f, 0f);
				v[i + 2] = new Vector3(-0.5f, 0.5f, 0f);
				v[i + 3] = new Vector3(0.5f, 0.5f, 0f);
				uv[i] = new Vector2(0f, 0f);
				uv[i + 1] = new Vector2(1f, 0f);
				uv[i + 2] = new Vector2(0f, 1f);
				uv[i + 3] = new Vector2(1f, 1f);
				int j = q * 6;
				t[j] = i;
				t[j + 1] = i + 2;
				t[j + 2] = i + 1;
				t[j + 3] = i + 2;
				t[j + 4] = i + 3;
				t[j + 5] = i + 1;
			}
			m._vertices = v;
			m._uv = uv;
			m._triangles = t;
			return m;
		}
	}

	public class Shader : Object
	{
		private static readonly Dictionary<string, Shader> SHADERS = new Dictionary<string, Shader>();

		public Shader() { }

		// Every name gives a shader of that name: the same one each time.
		public static Shader Find(string name)
		{
			if (name == null) return null;
			lock (SHADERS)
			{
				Shader s;
				if (!SHADERS.TryGetValue(name, out s) || s == null)
				{
					s = new Shader();
					s.name = name;
					SHADERS[name] = s;
				}
				return s;
			}
		}

		// The queue the shader draws in: transparent shaders after opaque geometry.
		public int renderQueue
		{
			get { return (name != null && name.IndexOf("Transparent", StringComparison.OrdinalIgnoreCase) >= 0) ? 3000 : 2000; }
		}
	}

	public class Material : Object
	{
		private sealed class Properties
		{
			public object owner;
			public Dictionary<string, Color> colors = new Dictionary<string, Color>();
			public Dictionary<string, float> floats = new Dictionary<string, float>();
			public Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

			public Properties Copy(object newOwner)
			{
				Properties p = new Properties();
				p.owner = newOwner;
				p.colors = new Dictionary<string, Color>(colors);
				p.floats = new Dictionary<string, float>(floats);
				p.textures = new Dictionary<string, Texture>(textures);
				return p;
			}
		}

		// The renderer that made this material as its own instance (see Renderer.material).
		internal object _instanceOwner;
		private Properties _props;
		private Shader _shader;
		private int _renderQueue = -1;

		public Material() : this(Shader.Find("Diffuse")) { }

		public Material(Shader shader)
		{
			_props = new Properties();
			_props.owner = this;
			_shader = shader;
		}

		public Material(Material source)
		{
			_props = source._props.Copy(this);
			_shader = source._shader;
			_renderQueue = source._renderQueue;
			name = source.name;
		}

		// The property table for reading; a clone reads the original's until it writes.
		private Properties Read { get { return _props; } }

		private Properties Write
		{
			get
			{
				if (!ReferenceEquals(_props.owner, this)) _props = _props.Copy(this);
				return _props;
			}
		}

		public Shader shader
		{
			get { return _shader; }
			set { _shader = value; }
		}

		// -1 (the default) means the shader's own queue.
		public int renderQueue
		{
			get { return _renderQueue >= 0 ? _renderQueue : (_shader != null ? _shader.renderQueue : 2000); }
			set { _renderQueue = value; }
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public void SetColor(string propertyName, Color color) { Write.colors[propertyName] = color; }

		// A colour never set reads as white for "_Color" (the shaders' default tint), else clear.
		public Color GetColor(string propertyName)
		{
			Color c;
			if (Read.colors.TryGetValue(propertyName, out c)) return c;
			return propertyName == "_Color" ? Color.white : Color.clear;
		}

		public void SetFloat(string propertyName, float value) { Write.floats[propertyName] = value; }

		public float GetFloat(string propertyName)
		{
			float f;
			return Read.floats.TryGetValue(propertyName, out f) ? f : 0f;
		}

		public void SetTexture(string propertyName, Texture texture) { Write.textures[propertyName] = texture; }

		public Texture GetTexture(string propertyName)
		{
			Texture t;
			return Read.textures.TryGetValue(propertyName, out t) ? t : null;
		}

	}

	public enum TextureFormat
	{
		Alpha8 = 1,
		ARGB4444 = 2,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5,
		RGB565 = 7,
		DXT1 = 10,
		DXT5 = 12,
		RGBA4444 = 13,
		PVRTC_RGB2 = 30,
		PVRTC_RGBA2 = 31,
		PVRTC_RGB4 = 32,
		PVRTC_RGBA4 = 33,
		ETC_RGB4 = 34
	}

	public class Texture : Object
	{
		public Texture() { }

		public virtual int width { get { return 0; } set { throw new Exception("not implemented"); } }
		public virtual int height { get { return 0; } set { throw new Exception("not implemented"); } }
	}

	public class Texture2D : Texture
	{
		// The size of a texture the game loads from its art (Resources) rather than makes: its
		// sheets are 1024 x 1024.
		internal const int PLACEHOLDER_SIZE = 1024;

		private sealed class Pixels
		{
			public object owner;
			public Color[] data;
		}

		private int _width;
		private int _height;
		private TextureFormat _format;
		private bool _mipmap;
		private bool _readable = true;
		// Made on the first write, so a large texture nobody writes costs nothing: until then
		// every pixel reads as clear (0, 0, 0, 0).
		private Pixels _pixels;

		public Texture2D() : this(PLACEHOLDER_SIZE, PLACEHOLDER_SIZE) { }

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			if (width < 0 || height < 0) throw new ArgumentException("Texture dimensions must not be negative");
			_width = width;
			_height = height;
			_format = format;
			_mipmap = mipmap;
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) : this(width, height, format, mipmap) { }

		public override int width { get { return _width; } set { throw new Exception("not implemented"); } }
		public override int height { get { return _height; } set { throw new Exception("not implemented"); } }

		public TextureFormat format { get { return _format; } }

		// The pixels for reading, or null while none was ever written.
		private Color[] ReadData { get { return _pixels != null ? _pixels.data : null; } }

		// This texture's own pixels for writing; a clone copies the original's first.
		private Color[] WriteData
		{
			get
			{
				if (_pixels == null || !ReferenceEquals(_pixels.owner, this))
				{
					Pixels own = new Pixels();
					own.owner = this;
					own.data = _pixels != null ? (Color[])_pixels.data.Clone() : new Color[_width * _height];
					_pixels = own;
				}
				return _pixels.data;
			}
		}

		private Color Pixel(Color[] data, int x, int y)
		{
			return data == null ? default(Color) : data[y * _width + x];
		}

		private void CheckReadable()
		{
			if (!_readable) throw new InvalidOperationException("Texture '" + name + "' is not readable, the texture memory can not be accessed from scripts.");
		}

		// Filtered read at normalized coordinates (0,0 bottom-left; 1,1 top-right), repeating.
		public Color GetPixelBilinear(float u, float v)
		{
			CheckReadable();
			if (_width == 0 || _height == 0) return Color.clear;
			float fx = u * _width - 0.5f;
			float fy = v * _height - 0.5f;
			int x0 = (int)Math.Floor(fx);
			int y0 = (int)Math.Floor(fy);
			float tx = fx - x0;
			float ty = fy - y0;
			Color[] data = ReadData;
			int ax = Wrap(x0, _width), bx = Wrap(x0 + 1, _width);
			int ay = Wrap(y0, _height), by = Wrap(y0 + 1, _height);
			Color c00 = Pixel(data, ax, ay);
			Color c10 = Pixel(data, bx, ay);
			Color c01 = Pixel(data, ax, by);
			Color c11 = Pixel(data, bx, by);
			Color bottom = c00 + (c10 - c00) * tx;
			Color top = c01 + (c11 - c01) * tx;
			return bottom + (top - bottom) * ty;
		}

		private static int Wrap(int i, int size)
		{
			i %= size;
			return i < 0 ? i + size : i;
		}

		// Rows from the bottom up, left to right.
		public Color[] GetPixels() { return GetPixels(0); }

		public Color[] GetPixels(int miplevel)
		{
			CheckReadable();
			if (miplevel == 0) return ReadData != null ? (Color[])ReadData.Clone() : new Color[_width * _height];
			int w = Math.Max(1, _width >> miplevel);
			int h = Math.Max(1, _height >> miplevel);
			Color[] result = new Color[w * h];
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
					result[y * w + x] = GetPixelBilinear((x + 0.5f) / w, (y + 0.5f) / h);
			return result;
		}

		public void SetPixels(Color[] colors) { SetPixels(colors, 0); }

		public void SetPixels(Color[] colors, int miplevel)
		{
			CheckReadable();
			if (miplevel != 0) return;
			if (colors == null || colors.Length < _width * _height) throw new ArgumentException("Array size must be at least width*height");
			Color[] data = WriteData;
			Array.Copy(colors, data, _width * _height);
		}

		public void Apply() { Apply(true, false); }

		public void Apply(bool updateMipmaps) { Apply(updateMipmaps, false); }

		// Uploads to the graphics card (nothing to do here); with makeNoLongerReadable the pixels
		// can no longer be read or written from scripts.
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable)
		{
			if (makeNoLongerReadable)
			{
				_readable = false;
				_pixels = null;
			}
		}

		public void Compress(bool highQuality)
		{
			_format = HasAlpha(_format) ? TextureFormat.DXT5 : TextureFormat.DXT1;
		}

		private static bool HasAlpha(TextureFormat f)
		{
			switch (f)
			{
				case TextureFormat.Alpha8:
				case TextureFormat.ARGB4444:
				case TextureFormat.RGBA32:
				case TextureFormat.ARGB32:
				case TextureFormat.DXT5:
				case TextureFormat.RGBA4444:
				case TextureFormat.PVRTC_RGBA2:
				case TextureFormat.PVRTC_RGBA4:
					return true;
				default:
					return false;
			}
		}

		// The pixels as a PNG file (8-bit RGBA, top row first).
		public byte[] EncodeToPNG()
		{
			CheckReadable();
			Color[] data = ReadData;
			byte[] raw = new byte[(_width * 4 + 1) * _height];
			int p = 0;
			for (int row = _height - 1; row >= 0; row--)
			{
				raw[p++] = 0;
				for (int x = 0; x < _width; x++)
				{
					Color c = Pixel(data, x, row);
					raw[p++] = Color.ToByte(c.r);
					raw[p++] = Color.ToByte(c.g);
					raw[p++] = Color.ToByte(c.b);
					raw[p++] = Color.ToByte(c.a);
				}
			}
			return Png.Write(_width, _height, 6, Zlib(raw));
		}

		private static byte[] Zlib(byte[] data)
		{
			MemoryStream ms = new MemoryStream();
			ms.WriteByte(0x78);
			ms.WriteByte(0x9C);
			using (DeflateStream deflate = new DeflateStream(ms, CompressionMode.Compress, true))
			{
				deflate.Write(data, 0, data.Length);
			}
			uint a = 1, b = 0;
			for (int i = 0; i < data.Length; i++)
			{
				a = (a + data[i]) % 65521;
				b = (b + a) % 65521;
			}
			byte[] adler = new byte[4];
			Png.PutInt(adler, 0, (int)((b << 16) | a));
			ms.Write(adler, 0, 4);
			return ms.ToArray();
		}

	}

	public class Font : Object
	{
		private Material _material;

		public Font() { }

		public Font(string name)
		{
			this.name = name;
		}

		// The material the font's glyphs are drawn with; made on the first ask.
		public Material material
		{
			get
			{
				if (_material == null)
				{
					_material = new Material(Shader.Find("GUI/Text Shader"));
					_material.name = (name ?? string.Empty) + " Material";
				}
				return _material;
			}
			set { _material = value; }
		}
	}

	public class TextMesh : Component
	{
		private string _text = string.Empty;
		private Font _font;
		private float _lineSpacing = 1f;

		public TextMesh() { }

		public string text
		{
			get { return _text; }
			set { _text = value; }
		}

		public Font font
		{
			get { return _font; }
			set { _font = value; }
		}

		public float lineSpacing
		{
			get { return _lineSpacing; }
			set { _lineSpacing = value; }
		}
	}

	public class GUIText : Behaviour
	{
		private string _text = string.Empty;

		public GUIText() { }

		public string text
		{
			get { return _text; }
			set { _text = value; }
		}
	}
}
