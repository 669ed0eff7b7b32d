// Stand-in for UnityEngine.Component and UnityEngine.Behaviour: a part attached to a GameObject,
// with the shortcuts the scripts use (transform, gameObject, renderer, animation, ...) answered by
// its GameObject's GetComponent.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject _go;

		public Component() { }

		internal override string GetNameCore() { return _go != null ? _go.name : string.Empty; }
		internal override void SetNameCore(string value) { if (_go != null) _go.name = value; }

		public GameObject gameObject { get { return _go; } }
		public Transform transform { get { return _go != null ? _go._transform : null; } }

		public string tag
		{
			get { return _go != null ? _go.tag : null; }
			set { if (_go != null) _go.tag = value; }
		}

		/// <summary>Called on the copy after Instantiate cloned this component (fields shallow-copied, tree references fixed).</summary>
		protected internal virtual void OnCloned(Component original) { }

		public Component GetComponent(Type type) { return _go != null ? _go.GetComponent(type) : null; }
		public T GetComponent<T>() { return _go != null ? _go.GetComponent<T>() : default(T); }
		public Component GetComponent(string type) { return _go != null ? _go.GetComponent(type) : null; }
		public Component GetComponentInChildren(Type type) { return _go != null ? _go.GetComponentInChildren(type) : null; }
		public T GetComponentInChildren<T>() { return _go != null ? _go.GetComponentInChildren<T>() : default(T); }
		public Component[] GetComponents(Type type) { return _go != null ? _go.GetComponents(type) : new Component[0]; }
		public T[] GetComponents<T>() { return _go != null ? _go.GetComponents<T>() : new T[0]; }

		public Renderer renderer { get { return _go != null ? _go.renderer : null; } }
		public Animation animation { get { return _go != null ? _go.animation : null; } }
		public AudioSource audio { get { return _go != null ? _go.audio : null; } }
		public Camera camera { get { return _go != null ? _go.camera : null; } }
		public NetworkView networkView { get { return _go != null ? _go.networkView : null; } }
		public ParticleEmitter particleEmitter { get { return _go != null ? _go.particleEmitter : null; } }
		public GUIText guiText { get { return _go != null ? _go.guiText : null; } }

		public void SendMessage(string methodName) { if (_go != null) _go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { if (_go != null) _go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { if (_go != null) _go.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { if (_go != null) _go.SendMessage(methodName, options); }
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;

		public Behaviour() { }

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				OnEnabledChanged();
			}
		}

		/// <summary>
		/// The base hook is empty, and neither AudioSource nor Camera here overrides it, so turning
		/// `enabled` off changes nothing else for them; in Unity, disabling an AudioSource stops
		/// its sound.
		/// </summary>
		internal virtual void OnEnabledChanged() { }
	}
}
