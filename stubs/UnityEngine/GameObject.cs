// Stand-in for UnityEngine.GameObject: a named, tagged node of the object tree holding its
// components (a Transform first). Scene objects the code only looks up (GameObject.Find /
// FindWithTag) are answered with blank placeholders of that name, made once and found again;
// a placeholder adds an engine component asked of it on the first ask (see World.CanAutoAdd),
// never one of the game's scripts: those it holds only where the host registered them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal Transform _transform;
		internal string _goName;
		internal string _tag = "Untagged";
		internal int _layer;
		/// <summary>Stands for an object of a scene or prefab that isn't here: engine components asked of it are added blank.</summary>
		internal bool _placeholder;
		/// <summary>Part of the running world (false for prefab assets from Resources.Load and destroyed objects).</summary>
		internal bool _inScene;
		internal bool _dontDestroy;
		internal bool _beingDestroyed;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, true) { }

		public GameObject(string name, params Type[] components) : this(name, true)
		{
			if (components != null)
				foreach (Type t in components) AddComponent(t);
		}

		internal GameObject(string name, bool inScene)
		{
			_goName = name;
			Transform t = new Transform();
			t._go = this;
			_transform = t;
			_components.Add(t);
			if (inScene) World.AddLive(this);
		}

		/// <summary>Bare object for cloning: no transform yet, not in the world.</summary>
		internal GameObject(bool bare)
		{
		}

		internal override string GetNameCore() { return _goName ?? string.Empty; }
		internal override void SetNameCore(string value)
		{
			string old = _goName;
			_goName = value;
			if (_inScene && old != value) World.Renamed(this, old, value);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }

		public string tag
		{
			get { return _tag; }
			set { _tag = value; }
		}

		public int layer
		{
			get { return _layer; }
			set { _layer = value; }
		}

		// ---- components ----

		public Component GetComponent(Type type)
		{
			if (type == null) return null;
			Component c = FindComponent(type);
			if (c != null) return c;
			if (_placeholder && World.CanAutoAdd(type)) return AddComponent(World.ConcreteTypeFor(this, type));
			return null;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(string type)
		{
			Type t = World.ResolveComponentType(type);
			return t == null ? null : GetComponent(t);
		}

		internal Component FindComponent(Type type)
		{
			for (int i = 0; i < _components.Count; i++)
			{
				Component c = _components[i];
				if (!c._destroyed && type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		public Component GetComponentInChildren(Type type)
		{
			if (type == null) return null;
			Component c = FindInChildren(this, type);
			if (c != null) return c;
			if (_placeholder && World.CanAutoAdd(type)) return AddComponent(World.ConcreteTypeFor(this, type));
			return null;
		}

		public T GetComponentInChildren<T>()
		{
			return (T)(object)GetComponentInChildren(typeof(T));
		}

		static Component FindInChildren(GameObject go, Type type)
		{
			Component c = go.FindComponent(type);
			if (c != null) return c;
			List<Transform> children = go._transform._children;
			for (int i = 0; i < children.Count; i++)
			{
				c = FindInChildren(children[i]._go, type);
				if (c != null) return c;
			}
			return null;
		}

		public Component[] GetComponents(Type type)
		{
			List<Component> found = new List<Component>();
			foreach (Component c in _components)
				if (!c._destroyed && type.IsInstanceOfType(c)) found.Add(c);
			Array arr = Array.CreateInstance(typeof(Component).IsAssignableFrom(type) ? type : typeof(Component), found.Count);
			for (int i = 0; i < found.Count; i++) arr.SetValue(found[i], i);
			return (Component[])arr;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in _components)
				if (!c._destroyed && c is T) found.Add((T)(object)c);
			return found.ToArray();
		}

		public Component AddComponent(Type componentType)
		{
			return World.AddComponent(this, componentType);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)World.AddComponent(this, typeof(T));
		}

		public Component AddComponent(string className)
		{
			Type t = World.ResolveComponentType(className);
			if (t == null)
			{
				Debug.LogError("AddComponent: no component class named '" + className + "'");
				return null;
			}
			return AddComponent(t);
		}

		// ---- component shortcuts ----

		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
		public Animation animation { get { return (Animation)GetComponent(typeof(Animation)); } }
		public AudioSource audio { get { return (AudioSource)GetComponent(typeof(AudioSource)); } }
		public Camera camera { get { return (Camera)GetComponent(typeof(Camera)); } }
		public NetworkView networkView { get { return (NetworkView)GetComponent(typeof(NetworkView)); } }
		public ParticleEmitter particleEmitter { get { return (ParticleEmitter)GetComponent(typeof(ParticleEmitter)); } }
		public GUIText guiText { get { return (GUIText)GetComponent(typeof(GUIText)); } }

		// ---- messages ----

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			object[] args = value == null ? new object[0] : new object[] { value };
			bool any = World.SendMessageTo(this, methodName, args);
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		// ---- lookup ----

		/// <summary>Finds a live object by name or path "A/B"; answers a placeholder of that name when none is there
		/// (unless the host listed the name in EngineHost.NamesWithoutPlaceholder or registered a scene object so named).</summary>
		public static GameObject Find(string name)
		{
			if (name == null) throw new ArgumentNullException("name");
			GameObject found = World.FindLiveByPath(name);
			if (found != null) return found;
			if (EngineHost.NamesWithoutPlaceholder.Contains(name) || World.IsSceneObjectName(name)) return null;
			return World.MakePlaceholderPath(name);
		}

		/// <summary>Finds a live object with this tag; answers a placeholder named and tagged so when none is there
		/// (unless the host listed the tag in EngineHost.TagsWithoutPlaceholder).</summary>
		public static GameObject FindWithTag(string tag)
		{
			if (tag == null) throw new ArgumentNullException("tag");
			GameObject found = World.FindLiveByTag(tag);
			if (found != null) return found;
			if (EngineHost.TagsWithoutPlaceholder.Contains(tag)) return null;
			GameObject go = new GameObject(tag, true);
			go._placeholder = true;
			go._tag = tag;
			return go;
		}
	}
}
