// Stand-in for UnityEngine.Object: the base of everything the engine owns. Keeps a name and an
// instance id, compares equal to null once destroyed, converts to bool, and gives the static
// Destroy / DestroyImmediate / DontDestroyOnLoad / Instantiate / FindObjectsOfType entry points.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int s_nextId;

		internal int _instanceId;
		internal bool _destroyed;
		string _name;

		public Object()
		{
			_instanceId = System.Threading.Interlocked.Increment(ref s_nextId);
			if (!(this is GameObject) && !(this is Component)) World.TrackAsset(this);
		}

		internal void AssignNewId()
		{
			_instanceId = System.Threading.Interlocked.Increment(ref s_nextId);
		}

		public string name
		{
			get { return GetNameCore(); }
			set { SetNameCore(value); }
		}

		internal virtual string GetNameCore() { return _name ?? string.Empty; }
		internal virtual void SetNameCore(string value) { _name = value; }

		public int GetInstanceID() { return _instanceId; }

		public override int GetHashCode() { return _instanceId; }

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object)) return false;
			return CompareObjects(this, (Object)other);
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		internal static bool IsAlive(Object o)
		{
			return !ReferenceEquals(o, null) && !o._destroyed;
		}

		static bool CompareObjects(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null);
			bool bNull = ReferenceEquals(b, null);
			if (aNull && bNull) return true;
			if (bNull) return a._destroyed;
			if (aNull) return b._destroyed;
			return ReferenceEquals(a, b);
		}

		public static bool operator ==(Object a, Object b) { return CompareObjects(a, b); }
		public static bool operator !=(Object a, Object b) { return !CompareObjects(a, b); }
		public static implicit operator bool(Object exists) { return IsAlive(exists); }

		// ---- destruction ----

		/// <summary>Destroys the object at the end of the current frame (or after t seconds).</summary>
		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (!IsAlive(obj)) return;
			World.QueueDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (!IsAlive(obj)) return;
			World.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			if (!IsAlive(target)) return;
			GameObject go = target as GameObject;
			if (go == null && target is Component) go = ((Component)target).gameObject;
			if (go == null) return;
			Transform t = go.transform;
			while (t._parent != null) t = t._parent;
			t.gameObject._dontDestroy = true;
		}

		// ---- instantiation ----

		public static Object Instantiate(Object original)
		{
			// Unity's Instantiate throws an ArgumentException when original is null. These
			// Instantiate overloads make no such check themselves and pass a null straight to
			// World.CloneObject.
			return World.CloneObject(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return World.CloneObject(original, position, rotation);
		}

		/// <summary>Generic overload (Unity 5+); the scripts call `GameObject.Instantiate(prefab).transform`, which needs it.</summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)World.CloneObject(original, null, null);
		}

		internal Object CloneShallow()
		{
			Object copy = (Object)MemberwiseClone();
			copy.AssignNewId();
			copy._destroyed = false;
			return copy;
		}

		// ---- lookup ----

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = World.FindLiveObjectsOfType(type);
			Array arr = Array.CreateInstance(typeof(Object).IsAssignableFrom(type) ? type : typeof(Object), found.Count);
			for (int i = 0; i < found.Count; i++) arr.SetValue(found[i], i);
			return (Object[])arr;
		}

		public static Object FindObjectOfType(Type type)
		{
			List<Object> found = World.FindLiveObjectsOfType(type);
			return found.Count > 0 ? found[0] : null;
		}
	}
}
