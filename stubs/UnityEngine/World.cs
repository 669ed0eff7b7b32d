// Part of the stand-in engine (no Unity counterpart): the world that Unity keeps inside the engine.
// The live objects and scripts, the frame loop, the lifecycle calls found by reflection, cloning,
// destruction, placeholders, scenes, and the asset cache behind Resources.Load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;

namespace UnityEngine
{
	internal static class World
	{
		const BindingFlags DECLARED = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static readonly List<GameObject> Live = new List<GameObject>();
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<WeakReference> s_assets = new List<WeakReference>();
		static int s_assetPruneAt = 256;
		static readonly Dictionary<string, Object> s_resources = new Dictionary<string, Object>();
		static readonly List<KeyValuePair<Object, double>> s_destroyQueue = new List<KeyValuePair<Object, double>>();
		static bool s_inFrame;

		// ---- registration ----

		static readonly Dictionary<string, List<GameObject>> s_byName = new Dictionary<string, List<GameObject>>();

		// The game's network sessions call in from their worker threads (as on the phone): the object
		// lists and the name index are changed and read under a lock on Live.
		internal static void AddLive(GameObject go)
		{
			lock (Live)
			{
				go._inScene = true;
				Live.Add(go);
				IndexName(go, go._goName);
			}
		}

		static GameObject[] LiveArray()
		{
			lock (Live) return Live.ToArray();
		}

		static void RemoveLive(GameObject go)
		{
			lock (Live)
			{
				go._inScene = false;
				Live.Remove(go);
				UnindexName(go, go._goName);
			}
		}

		static void IndexName(GameObject go, string name)
		{
			List<GameObject> list;
			string key = name ?? string.Empty;
			if (!s_byName.TryGetValue(key, out list))
			{
				list = new List<GameObject>();
				s_byName[key] = list;
			}
			list.Add(go);
		}

		static void UnindexName(GameObject go, string name)
		{
			List<GameObject> list;
			string key = name ?? string.Empty;
			if (s_byName.TryGetValue(key, out list))
			{
				list.Remove(go);
				if (list.Count == 0) s_byName.Remove(key);
			}
		}

		/// <summary>Keeps the name index of live objects right when one is renamed.</summary>
		internal static void Renamed(GameObject go, string oldName, string newName)
		{
			lock (Live)
			{
				if (!go._inScene) return;
				UnindexName(go, oldName);
				IndexName(go, newName);
			}
		}

		internal static void TrackAsset(Object o)
		{
			lock (s_assets)
			{
				s_assets.Add(new WeakReference(o));
				if (s_assets.Count >= s_assetPruneAt)
				{
					s_assets.RemoveAll(w => !w.IsAlive);
					s_assetPruneAt = Math.Max(256, s_assets.Count * 2);
				}
			}
		}

		internal static void PruneAssets()
		{
			lock (s_assets)
			{
				s_assets.RemoveAll(w => { Object o = w.Target as Object; return o == null || o._destroyed; });
			}
		}

		// ---- components ----

		const string GAME_ASSEMBLY = "Assembly-CSharp";

		/// <summary>An engine component a placeholder adds on the first ask; never one of the game's scripts
		/// (Assembly-CSharp): a scene or prefab holds those only where the host registered them.</summary>
		internal static bool CanAutoAdd(Type type)
		{
			return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface
				&& type.Assembly.GetName().Name != GAME_ASSEMBLY
				&& !type.ContainsGenericParameters
				&& type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour)
				&& type != typeof(Transform);
		}

		/// <summary>The class to add to a placeholder asked for this type. The scene never holds a bare Renderer: an
		/// object named like the art's skinned meshes ("..._Skin") gets a SkinnedMeshRenderer, any other a MeshRenderer.</summary>
		internal static Type ConcreteTypeFor(GameObject go, Type type)
		{
			if (type == typeof(Renderer))
				return go._goName != null && go._goName.EndsWith("_Skin", StringComparison.Ordinal) ? typeof(SkinnedMeshRenderer) : typeof(MeshRenderer);
			return type;
		}

		static readonly Dictionary<string, Type> s_typesByName = new Dictionary<string, Type>();

		/// <summary>A component class by its name: engine classes first, then the game's.</summary>
		internal static Type ResolveComponentType(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			lock (s_typesByName)
			{
				Type found;
				if (s_typesByName.TryGetValue(name, out found)) return found;
				found = FindTypeIn(typeof(Component).Assembly, name);
				if (found == null)
				{
					foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
					{
						if (a == typeof(Component).Assembly) continue;
						found = FindTypeIn(a, name);
						if (found != null) break;
					}
				}
				if (found != null) s_typesByName[name] = found;
				return found;
			}
		}

		static Type FindTypeIn(Assembly a, string name)
		{
			Type[] types;
			try { types = a.GetTypes(); }
			catch (ReflectionTypeLoadException e) { types = e.Types; }
			catch (Exception) { return null; }
			foreach (Type t in types)
			{
				if (t == null || !typeof(Component).IsAssignableFrom(t)) continue;
				if (t.Name == name || t.FullName == name) return t;
			}
			return null;
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
			{
				Debug.LogError("AddComponent asking for invalid type " + type);
				return null;
			}
			if (type == typeof(Transform)) return go._transform;
			Component c = CreateComponent(type);
			if (c == null) return null;
			c._go = go;
			go._components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && go._inScene) Awaken(mb);
			return c;
		}

		static Component CreateComponent(Type type)
		{
			try
			{
				return (Component)Activator.CreateInstance(type, true);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		// ---- lifecycle ----

		static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_methods = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

		/// <summary>Methods of that name declared by the script class or its bases up to MonoBehaviour, most derived first.</summary>
		static MethodInfo[] MethodsNamed(Type type, string name)
		{
			lock (s_methods)
			{
				Dictionary<string, MethodInfo[]> byName;
				if (!s_methods.TryGetValue(type, out byName))
				{
					byName = new Dictionary<string, MethodInfo[]>();
					s_methods[type] = byName;
				}
				MethodInfo[] found;
				if (byName.TryGetValue(name, out found)) return found;
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(DECLARED))
						if (m.Name == name && !m.ContainsGenericParameters) list.Add(m);
				}
				found = list.ToArray();
				byName[name] = found;
				return found;
			}
		}

		/// <summary>The method a message with that many arguments calls: one taking them all, else one taking none.</summary>
		internal static MethodInfo FindMessageMethod(Type type, string name, int argCount)
		{
			MethodInfo[] all = MethodsNamed(type, name);
			foreach (MethodInfo m in all)
				if (m.GetParameters().Length == argCount) return m;
			foreach (MethodInfo m in all)
				if (m.GetParameters().Length == 0) return m;
			return null;
		}

		internal static MethodInfo FindCoroutineMethod(Type type, string name, bool hasArg)
		{
			MethodInfo m = FindMessageMethod(type, name, hasArg ? 1 : 0);
			if (m == null)
			{
				MethodInfo[] all = MethodsNamed(type, name);
				if (all.Length > 0 && all[0].GetParameters().Length <= 1) m = all[0];
			}
			return m;
		}

		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> s_lifecycle = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		/// <summary>The parameterless method of that name the engine calls (Awake, Start, Update...), or null; cached per class.</summary>
		static MethodInfo LifecycleMethod(Type type, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			lock (s_lifecycle)
			{
				MethodInfo m;
				if (s_lifecycle.TryGetValue(key, out m)) return m;
				m = FindMessageMethod(type, name, 0);
				if (m != null && m.GetParameters().Length != 0) m = null;
				s_lifecycle[key] = m;
				return m;
			}
		}

		internal static object CallLifecycle(MonoBehaviour mb, string name)
		{
			MethodInfo m = LifecycleMethod(mb.GetType(), name);
			if (m == null) return null;
			try
			{
				return m.Invoke(mb, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			return null;
		}

		static bool Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				m.Invoke(mb, FitArgs(m, args));
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			return true;
		}

		static object[] FitArgs(MethodInfo m, object[] args)
		{
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 0) return null;
			object[] result = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
			{
				object a = i < args.Length ? args[i] : (ps[i].IsOptional ? ps[i].DefaultValue : null);
				Type pt = ps[i].ParameterType;
				if (a != null && !pt.IsInstanceOfType(a) && a is IConvertible && (pt.IsPrimitive || pt.IsEnum))
				{
					try { a = pt.IsEnum ? Enum.ToObject(pt, a) : Convert.ChangeType(a, pt); } catch (Exception) { }
				}
				result[i] = a;
			}
			return result;
		}

		/// <summary>Awake (and OnEnable) of a script that has just come into the world.</summary>
		internal static void Awaken(MonoBehaviour mb)
		{
			if (mb._awoken || mb._destroyed) return;
			mb._awoken = true;
			if (!mb._registered)
			{
				mb._registered = true;
				lock (s_behaviours) s_behaviours.Add(mb);
			}
			CallLifecycle(mb, "Awake");
			if (mb._enabled && !mb._destroyed) CallLifecycle(mb, "OnEnable");
		}

		static bool Runnable(MonoBehaviour mb)
		{
			return !mb._destroyed && mb._awoken && mb._enabled && mb._go != null && mb._go._inScene;
		}

		// ---- messages ----

		internal static bool SendMessageTo(GameObject go, string method, object[] args)
		{
			if (!Object.IsAlive(go)) return false;
			bool any = false;
			foreach (Component c in go._components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb._destroyed) continue;
				MethodInfo m = FindMessageMethod(mb.GetType(), method, args.Length);
				if (m == null) continue;
				any = true;
				Invoke(mb, m, args);
			}
			return any;
		}

		internal static void SendMessageToAll(string method, object[] args)
		{
			foreach (GameObject go in LiveArray())
				if (!go._destroyed && go._inScene) SendMessageTo(go, method, args);
		}

		// ---- the frame ----

		internal static void RunFrame()
		{
			if (s_inFrame) throw new InvalidOperationException("EngineHost.Step called during a frame");
			s_inFrame = true;
			try
			{
				Time.Advance();
				Input.BeginFrame();

				int n = s_behaviours.Count;
				for (int i = 0; i < n; i++)
				{
					MonoBehaviour mb = s_behaviours[i];
					if (mb._started || !Runnable(mb)) continue;
					mb._started = true;
					IEnumerator routine = CallLifecycle(mb, "Start") as IEnumerator;
					if (routine != null && !mb._destroyed) CoroutineRunner.Start(mb, routine, null);
				}

				n = s_behaviours.Count;
				for (int i = 0; i < n; i++)
				{
					MonoBehaviour mb = s_behaviours[i];
					if (mb._started && Runnable(mb)) CallLifecycle(mb, "Update");
				}

				CoroutineRunner.Tick();

				n = s_behaviours.Count;
				for (int i = 0; i < n; i++)
				{
					MonoBehaviour mb = s_behaviours[i];
					if (mb._started && Runnable(mb)) CallLifecycle(mb, "LateUpdate");
				}

				// OnGUI runs in one pass per frame here, while Unity calls it at least twice a
				// frame (layout and repaint) and again for each input event.
				GUI.BeginPass();
				n = s_behaviours.Count;
				for (int i = 0; i < n; i++)
				{
					MonoBehaviour mb = s_behaviours[i];
					if (mb._started && Runnable(mb)) CallLifecycle(mb, "OnGUI");
				}
				GUI.EndPass();

				ProcessDestroys();
			}
			finally
			{
				s_inFrame = false;
			}
			ProcessLoads();
			lock (s_behaviours) s_behaviours.RemoveAll(mb => mb._destroyed);
			CoroutineRunner.Compact();
			Input.EndFrame();
		}

		// ---- destruction ----

		internal static void QueueDestroy(Object obj, float t)
		{
			s_destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.s_time + Math.Max(0f, t)));
		}

		static void ProcessDestroys()
		{
			if (s_destroyQueue.Count == 0) return;
			double now = Time.s_time + 1e-5;
			List<Object> due = new List<Object>();
			s_destroyQueue.RemoveAll(kv =>
			{
				if (kv.Value > now) return false;
				due.Add(kv.Key);
				return true;
			});
			foreach (Object o in due)
				if (Object.IsAlive(o)) DestroyNow(o);
		}

		internal static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null)
			{
				if (go._beingDestroyed) return;
				if (go._transform._parent != null) go._transform.SetParentRaw(null);
				DestroyTree(go);
				return;
			}
			if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not allowed; destroy the GameObject instead.");
				return;
			}
			Component c = obj as Component;
			if (c != null)
			{
				DestroyComponent(c);
				if (c._go != null) c._go._components.Remove(c);
				return;
			}
			obj._destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c._destroyed) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && mb._awoken && c._go != null && c._go._inScene)
			{
				if (mb._enabled) CallLifecycle(mb, "OnDisable");
				CallLifecycle(mb, "OnDestroy");
				CoroutineRunner.StopAll(mb);
			}
			c._destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			if (go._beingDestroyed || go._destroyed) return;
			go._beingDestroyed = true;
			foreach (Component c in go._components.ToArray()) DestroyComponent(c);
			foreach (Transform child in go._transform._children.ToArray()) DestroyTree(child._go);
			go._destroyed = true;
			if (go._inScene) RemoveLive(go);
		}

		// ---- lookup and placeholders ----

		internal static GameObject FindLiveByPath(string path)
		{
			bool absolute = path.StartsWith("/");
			string[] segs = path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			if (segs.Length == 0) return null;
			List<GameObject> named;
			lock (Live)
			{
				if (!s_byName.TryGetValue(segs[segs.Length - 1], out named)) return null;
				named = new List<GameObject>(named);
			}
			for (int i = 0; i < named.Count; i++)
			{
				GameObject go = named[i];
				if (go._destroyed) continue;
				Transform t = go._transform;
				bool ok = true;
				for (int k = segs.Length - 2; k >= 0 && ok; k--)
				{
					t = t._parent;
					if (t == null || t._go._goName != segs[k]) ok = false;
				}
				if (ok && absolute && t._parent != null) ok = false;
				if (ok) return go;
			}
			return null;
		}

		/// <summary>
		/// A tag that no object carries gives null here, unlike Unity's GameObject.FindWithTag,
		/// which throws for a tag that is not defined in the project.
		/// </summary>
		internal static GameObject FindLiveByTag(string tag)
		{
			foreach (GameObject go in LiveArray())
			{
				if (!go._destroyed && go._tag == tag) return go;
			}
			return null;
		}

		/// <summary>A blank scene object for the name or path "A/B" (the first part is found or made, the rest made below it).</summary>
		internal static GameObject MakePlaceholderPath(string path)
		{
			string[] segs = path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			if (segs.Length == 0) return null;
			GameObject root = FindLiveByPath((path.StartsWith("/") ? "/" : string.Empty) + segs[0]);
			if (root == null)
			{
				root = new GameObject(segs[0], true);
				root._placeholder = true;
			}
			if (segs.Length == 1) return root;
			Transform t = root._transform.Find(string.Join("/", segs, 1, segs.Length - 1));
			return t != null ? t._go : null;
		}

		internal static Transform MakePlaceholderChild(Transform parent, string name)
		{
			GameObject go = new GameObject(name, parent._go._inScene);
			go._placeholder = true;
			go._layer = parent._go._layer;
			go._transform.SetParentRaw(parent);
			return go._transform;
		}

		internal static List<Object> FindLiveObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in LiveArray())
			{
				if (go._destroyed) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go._components)
					if (!c._destroyed && type.IsInstanceOfType(c)) found.Add(c);
			}
			if (!typeof(GameObject).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type))
				AddTrackedAssets(type, found);
			return found;
		}

		internal static List<Object> FindAllObjectsOfType(Type type)
		{
			List<Object> found = FindLiveObjectsOfType(type);
			foreach (Object asset in s_resources.Values)
			{
				GameObject go = asset as GameObject;
				if (go != null && !go._destroyed && !go._inScene) AddTree(go, type, found);
			}
			if (typeof(GameObject).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type))
				AddTrackedAssets(type, found);
			return found;
		}

		static void AddTree(GameObject go, Type type, List<Object> found)
		{
			if (type.IsInstanceOfType(go)) found.Add(go);
			foreach (Component c in go._components)
				if (!c._destroyed && type.IsInstanceOfType(c)) found.Add(c);
			foreach (Transform child in go._transform._children) AddTree(child._go, type, found);
		}

		static void AddTrackedAssets(Type type, List<Object> found)
		{
			lock (s_assets)
			{
				foreach (WeakReference w in s_assets)
				{
					Object o = w.Target as Object;
					if (o != null && !o._destroyed && type.IsInstanceOfType(o)) found.Add(o);
				}
			}
		}

		// ---- cloning ----

		internal static Object CloneObject(Object original, Vector3? position, Quaternion? rotation)
		{
			if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (go == null && comp == null)
			{
				Object copy = original.CloneShallow();
				copy.name = original.name + "(Clone)";
				TrackAsset(copy);
				return copy;
			}
			GameObject source = go ?? comp._go;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject clone = CloneTree(source, map, pairs);
			foreach (KeyValuePair<Component, Component> p in pairs) FixReferences(p.Value, map);
			foreach (KeyValuePair<Component, Component> p in pairs)
			{
				try { p.Value.OnCloned(p.Key); }
				catch (Exception e) { Debug.LogException(e); }
			}
			clone._goName = source._goName + "(Clone)";
			Transform st = source._transform, ct = clone._transform;
			ct._localPosition = position.HasValue ? position.Value : st.position;
			ct._localRotation = rotation.HasValue ? rotation.Value : st.rotation;
			ct._localScale = st._localScale;
			Activate(clone);
			return go != null ? clone : map[comp];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject g = new GameObject(true);
			g._goName = src._goName;
			g._tag = src._tag;
			g._layer = src._layer;
			g._placeholder = src._placeholder;
			map[src] = g;
			foreach (Component c in src._components)
			{
				if (c._destroyed) continue;
				Component copy;
				Transform t = c as Transform;
				if (t != null)
				{
					Transform nt = new Transform();
					nt._localPosition = t._localPosition;
					nt._localRotation = t._localRotation;
					nt._localScale = t._localScale;
					g._transform = nt;
					copy = nt;
				}
				else
				{
					copy = (Component)c.CloneShallow();
					MonoBehaviour mb = copy as MonoBehaviour;
					if (mb != null) mb.ResetEngineState();
					pairs.Add(new KeyValuePair<Component, Component>(c, copy));
				}
				copy._go = g;
				g._components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in src._transform._children)
			{
				if (child._destroyed || child._go._destroyed) continue;
				GameObject cg = CloneTree(child._go, map, pairs);
				cg._transform.SetParentRaw(g._transform);
			}
			return g;
		}

		static readonly Dictionary<Type, FieldInfo[]> s_refFields = new Dictionary<Type, FieldInfo[]>();

		static FieldInfo[] ReferenceFields(Type type)
		{
			lock (s_refFields)
			{
				FieldInfo[] found;
				if (s_refFields.TryGetValue(type, out found)) return found;
				List<FieldInfo> list = new List<FieldInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(DECLARED))
					{
						Type ft = f.FieldType;
						if (f.IsInitOnly && !ft.IsArray) continue;
						if (typeof(Object).IsAssignableFrom(ft) || ft == typeof(object)
							|| (ft.IsArray && (typeof(Object).IsAssignableFrom(ft.GetElementType()) || ft.GetElementType() == typeof(object))))
							list.Add(f);
					}
				}
				found = list.ToArray();
				s_refFields[type] = found;
				return found;
			}
		}

		/// <summary>Points references to objects of the cloned tree at their copies.</summary>
		static void FixReferences(Component copy, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in ReferenceFields(copy.GetType()))
			{
				object v = f.GetValue(copy);
				if (v == null) continue;
				Object o = v as Object;
				Object mapped;
				if (o != null)
				{
					if (map.TryGetValue(o, out mapped)) f.SetValue(copy, mapped);
					continue;
				}
				Array arr = v as Array;
				if (arr == null || arr.Rank != 1) continue;
				Array fixedArr = null;
				for (int i = 0; i < arr.Length; i++)
				{
					Object e = arr.GetValue(i) as Object;
					if (e != null && map.TryGetValue(e, out mapped))
					{
						if (fixedArr == null) fixedArr = (Array)arr.Clone();
						fixedArr.SetValue(mapped, i);
					}
				}
				if (fixedArr != null && !f.IsInitOnly) f.SetValue(copy, fixedArr);
			}
		}

		/// <summary>Puts a tree into the world and wakes its scripts (all objects are in before the first Awake).</summary>
		internal static void Activate(GameObject root)
		{
			Activate(new List<GameObject> { root });
		}

		/// <summary>Puts trees into the world and wakes their scripts (all objects are in before the first Awake).</summary>
		static void Activate(List<GameObject> roots)
		{
			List<GameObject> tree = new List<GameObject>();
			foreach (GameObject root in roots) CollectTree(root, tree);
			foreach (GameObject go in tree)
				if (!go._inScene) AddLive(go);
			foreach (GameObject go in tree)
				foreach (Component c in go._components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !go._destroyed) Awaken(mb);
				}
		}

		static void CollectTree(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (Transform child in go._transform._children) CollectTree(child._go, tree);
		}

		// ---- scenes ----

		sealed class SceneRoot
		{
			public string Name;
			public Type[] Scripts;
		}

		sealed class PendingLoad
		{
			public string Name;
			public bool Additive;
			public AsyncOperation Op;
		}

		static readonly List<string> s_sceneOrder = new List<string>();
		static readonly Dictionary<string, List<SceneRoot>> s_scenes = new Dictionary<string, List<SceneRoot>>();
		static readonly List<PendingLoad> s_loadQueue = new List<PendingLoad>();
		static bool s_processingLoads;
		internal static string LoadedLevelName = string.Empty;
		internal static int LoadedLevel = -1;

		internal static bool IsLoadingLevel { get { return s_loadQueue.Count > 0 || s_processingLoads; } }

		internal static void RegisterScene(string sceneName, string rootObjectName, Type[] scripts)
		{
			if (sceneName == null) throw new ArgumentNullException("sceneName");
			List<SceneRoot> roots;
			if (!s_scenes.TryGetValue(sceneName, out roots))
			{
				roots = new List<SceneRoot>();
				s_scenes[sceneName] = roots;
				s_sceneOrder.Add(sceneName);
			}
			if (rootObjectName == null) return;
			roots.Add(new SceneRoot { Name = rootObjectName, Scripts = scripts });
			s_sceneObjectNames.Add(rootObjectName);
		}

		static readonly HashSet<string> s_sceneObjectNames = new HashSet<string>();

		/// <summary>Whether a registered scene holds an object of that name (so it is there only while its scene is).</summary>
		internal static bool IsSceneObjectName(string name)
		{
			return s_sceneObjectNames.Contains(name);
		}

		internal static string SceneNameAt(int index)
		{
			if (index >= 0 && index < s_sceneOrder.Count) return s_sceneOrder[index];
			Debug.LogError("Scene with build index " + index + " couldn't be loaded: no such registered scene");
			return null;
		}

		internal static AsyncOperation RequestLoad(string name, bool additive)
		{
			AsyncOperation op = new AsyncOperation();
			if (name == null)
			{
				op._isDone = true;
				return op;
			}
			s_loadQueue.Add(new PendingLoad { Name = name, Additive = additive, Op = op });
			// A request made outside a frame is loaded at once here, and one made during a frame
			// is loaded right after that frame's destroys. Unity finishes a requested load only in
			// a later frame.
			if (!s_inFrame && !s_processingLoads) ProcessLoads();
			return op;
		}

		static void ProcessLoads()
		{
			if (s_loadQueue.Count == 0 || s_processingLoads) return;
			s_processingLoads = true;
			try
			{
				PendingLoad[] batch = s_loadQueue.ToArray();
				s_loadQueue.Clear();
				foreach (PendingLoad p in batch) DoLoad(p);
			}
			finally
			{
				s_processingLoads = false;
			}
		}

		static void DoLoad(PendingLoad p)
		{
			if (!p.Additive)
			{
				// a second pass catches objects that OnDestroy code looked up (and so made) during the first
				for (int pass = 0; pass < 3; pass++)
				{
					bool any = false;
					foreach (GameObject go in LiveArray())
						if (!go._destroyed && go._transform._parent == null && !go._dontDestroy) { DestroyNow(go); any = true; }
					if (!any) break;
				}
			}
			LoadedLevelName = p.Name;
			LoadedLevel = s_sceneOrder.IndexOf(p.Name);
			List<SceneRoot> roots;
			if (s_scenes.TryGetValue(p.Name, out roots) && roots.Count > 0)
			{
				// Only the roots registered for the scene are built, each as a blank placeholder
				// holding its registered scripts. Unity instead builds the objects saved in the
				// scene.
				List<GameObject> made = new List<GameObject>();
				foreach (SceneRoot r in roots)
				{
					GameObject go = new GameObject(r.Name, false);
					go._placeholder = true;
					foreach (Type t in r.Scripts) BindFields(AddComponent(go, t));
					made.Add(go);
				}
				Activate(made);
			}
			else
			{
				Debug.Log("[engine] scene '" + p.Name + "' is not registered: loaded as an empty scene");
			}
			p.Op._isDone = true;
			EngineHost.RaiseSceneLoaded(p.Name);
		}

		// ---- assets ----

		internal static TextAsset LoadDataFile(string path)
		{
			// Reads the file from a Resources folder on disk under EngineHost.DataFolder or the
			// base directory, not from built game data as Unity does. Where several files share
			// the base name, the first path in ordinal order is taken.
			string key = "TextAsset|" + path;
			Object cached;
			if (s_resources.TryGetValue(key, out cached) && Object.IsAlive(cached)) return (TextAsset)cached;
			string folder = EngineHost.DataFolder ?? AppDomain.CurrentDomain.BaseDirectory;
			string dir = Path.Combine(Path.Combine(folder, "Resources"), Path.GetDirectoryName(path) ?? string.Empty);
			string file = Path.GetFileName(path);
			if (file.Length == 0 || !Directory.Exists(dir)) return null;
			List<string> candidates = new List<string>();
			foreach (string f in Directory.GetFiles(dir, file + ".*"))
			{
				if (f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)) continue;
				if (Path.GetFileNameWithoutExtension(f) == file) candidates.Add(f);
			}
			if (candidates.Count == 0)
			{
				string exact = Path.Combine(dir, file);
				if (File.Exists(exact)) candidates.Add(exact);
			}
			if (candidates.Count == 0) return null;
			candidates.Sort(StringComparer.Ordinal);
			byte[] bytes = File.ReadAllBytes(candidates[0]);
			TextAsset asset = new TextAsset();
			asset._bytes = bytes;
			using (StreamReader reader = new StreamReader(new MemoryStream(bytes), System.Text.Encoding.UTF8, true))
				asset._text = reader.ReadToEnd();
			asset.name = file;
			s_resources[key] = asset;
			return asset;
		}

		/// <summary>The blank prefab for a Resources path: outside the scene, tagged with its name, made once.</summary>
		internal static GameObject PrefabPlaceholder(string path)
		{
			string key = "GameObject|" + path;
			Object cached;
			// Unity's Resources.Load gives the saved prefab with its own tag, children and
			// components. Here it is a lone object whose tag is its name and which holds only the
			// scripts given to RegisterPrefab.
			if (s_resources.TryGetValue(key, out cached) && Object.IsAlive(cached)) return (GameObject)cached;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			GameObject go = new GameObject(name, false);
			go._placeholder = true;
			go._tag = name;
			s_resources[key] = go;
			Type[] scripts;
			if (s_prefabScripts.TryGetValue(path, out scripts))
				foreach (Type t in scripts) BindFields(go.AddComponent(t));
			return go;
		}

		static readonly Dictionary<string, Type[]> s_prefabScripts = new Dictionary<string, Type[]>();
		static readonly Dictionary<Type, List<KeyValuePair<FieldInfo, string>>> s_fieldPrefabs = new Dictionary<Type, List<KeyValuePair<FieldInfo, string>>>();

		internal static void BindField(Type script, string field, string prefabPath)
		{
			FieldInfo f = script.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (f == null) throw new ArgumentException(script + " has no field " + field);
			List<KeyValuePair<FieldInfo, string>> list;
			if (!s_fieldPrefabs.TryGetValue(script, out list))
			{
				list = new List<KeyValuePair<FieldInfo, string>>();
				s_fieldPrefabs[script] = list;
			}
			list.Add(new KeyValuePair<FieldInfo, string>(f, prefabPath.Replace('\\', '/').Trim('/')));
		}

		/// <summary>Points the inspector fields bound for the script's class at their prefabs.</summary>
		static void BindFields(Component c)
		{
			List<KeyValuePair<FieldInfo, string>> list;
			if (c == null || !s_fieldPrefabs.TryGetValue(c.GetType(), out list)) return;
			foreach (KeyValuePair<FieldInfo, string> kv in list) kv.Key.SetValue(c, PrefabPlaceholder(kv.Value));
		}

		internal static void RegisterPrefab(string path, Type[] scripts)
		{
			s_prefabScripts[path.Replace('\\', '/').Trim('/')] = scripts;
		}

		internal static Object BlankAsset(string path, Type type)
		{
			// No file is looked for. Any path gives a new blank object of the type, cached by type
			// and path, whereas Unity's Resources.Load gives null where no asset exists.
			if (!typeof(Object).IsAssignableFrom(type) || type.IsAbstract) return null;
			string key = type.FullName + "|" + path;
			Object cached;
			if (s_resources.TryGetValue(key, out cached) && Object.IsAlive(cached)) return cached;
			Object asset;
			try
			{
				asset = (Object)Activator.CreateInstance(type, true);
			}
			catch (MissingMethodException)
			{
				asset = (Object)FormatterServices.GetUninitializedObject(type);
				asset.AssignNewId();
				TrackAsset(asset);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
			asset.name = path.Substring(path.LastIndexOf('/') + 1);
			s_resources[key] = asset;
			return asset;
		}

		// ---- reset ----

		internal static void Reset()
		{
			foreach (GameObject go in LiveArray()) MarkTreeDestroyed(go);
			foreach (Object o in s_resources.Values)
			{
				GameObject go = o as GameObject;
				if (go != null) MarkTreeDestroyed(go);
				else o._destroyed = true;
			}
			Live.Clear();
			s_byName.Clear();
			s_behaviours.Clear();
			CoroutineRunner.Clear();
			s_resources.Clear();
			lock (s_assets) s_assets.Clear();
			s_destroyQueue.Clear();
			s_loadQueue.Clear();
			s_processingLoads = false;
			s_scenes.Clear();
			s_sceneOrder.Clear();
			s_sceneObjectNames.Clear();
			s_prefabScripts.Clear();
			s_fieldPrefabs.Clear();
			LoadedLevelName = string.Empty;
			LoadedLevel = -1;
		}

		static void MarkTreeDestroyed(GameObject go)
		{
			go._destroyed = true;
			go._inScene = false;
			foreach (Component c in go._components) c._destroyed = true;
			foreach (Transform child in go._transform._children) MarkTreeDestroyed(child._go);
		}
	}
}
