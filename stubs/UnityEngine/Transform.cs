// Stand-in for UnityEngine.Transform: parent and children, local position / rotation / scale and
// the world values derived through the hierarchy, lookup of children by name or path "A/B"
// (a placeholder object answers a missing child with a blank placeholder child), foreach over children.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps each object's place in a tree and its local position, rotation and scale; world values
	/// are worked out on each read by walking up through the parents, and setting a world value or
	/// a new parent turns it back into local values against the parent, so the world pose stays
	/// put.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();
		internal Vector3 _localPosition = new Vector3(0f, 0f, 0f);
		internal Quaternion _localRotation = new Quaternion(0f, 0f, 0f, 1f);
		internal Vector3 _localScale = new Vector3(1f, 1f, 1f);

		public Transform() { }

		// ---- local values ----

		public Vector3 localPosition
		{
			get { return _localPosition; }
			set { _localPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return _localRotation; }
			set { _localRotation = Normalize(value); }
		}

		public Vector3 localScale
		{
			get { return _localScale; }
			set { _localScale = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return _localRotation.eulerAngles; }
			set { _localRotation = Normalize(Quaternion.Euler(value)); }
		}

		// ---- world values ----

		public Vector3 position
		{
			get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
			set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
			set { _localRotation = Normalize(_parent == null ? value : Inverse(_parent.rotation) * value); }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		/// <summary>World scale (rotation skew ignored, as an approximation like Unity's).</summary>
		public Vector3 lossyScale
		{
			get
			{
				if (_parent == null) return _localScale;
				Vector3 p = _parent.lossyScale;
				return new Vector3(p.x * _localScale.x, p.y * _localScale.y, p.z * _localScale.z);
			}
		}

		/// <summary>Local point of this transform to world space.</summary>
		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 scaled = new Vector3(p.x * _localScale.x, p.y * _localScale.y, p.z * _localScale.z);
			Vector3 r = Rotate(_localRotation, scaled);
			Vector3 inParent = new Vector3(r.x + _localPosition.x, r.y + _localPosition.y, r.z + _localPosition.z);
			return _parent == null ? inParent : _parent.TransformPoint(inParent);
		}

		/// <summary>World point to this transform's local space.</summary>
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 inParent = _parent == null ? p : _parent.InverseTransformPoint(p);
			Vector3 d = new Vector3(inParent.x - _localPosition.x, inParent.y - _localPosition.y, inParent.z - _localPosition.z);
			Vector3 r = Rotate(Inverse(_localRotation), d);
			return new Vector3(Div(r.x, _localScale.x), Div(r.y, _localScale.y), Div(r.z, _localScale.z));
		}

		// ---- hierarchy ----

		public Transform parent
		{
			get { return _parent; }
			set { SetParentKeepWorld(value); }
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t._parent != null) t = t._parent;
				return t;
			}
		}

		public int childCount { get { return _children.Count; } }

		public Transform GetChild(int index) { return _children[index]; }

		public IEnumerator GetEnumerator()
		{
			return new List<Transform>(_children).GetEnumerator();
		}

		/// <summary>Finds a child by name, or a descendant by path "A/B". On a placeholder a missing child is made blank.</summary>
		public Transform Find(string name)
		{
			if (name == null) throw new ArgumentNullException("name");
			string[] parts = name.Split('/');
			Transform cur = this;
			foreach (string part in parts)
			{
				if (part.Length == 0) continue;
				Transform next = null;
				if (part == "..") next = cur._parent;
				else
				{
					foreach (Transform c in cur._children)
						if (!c._destroyed && c._go._goName == part) { next = c; break; }
					// Unity's Find returns null when no child has the name; here only a
					// non-placeholder object does, while a placeholder object gets a blank child
					// of that name made for it.
					if (next == null && cur._go._placeholder) next = World.MakePlaceholderChild(cur, part);
				}
				if (next == null) return null;
				cur = next;
			}
			return cur;
		}

		public Transform FindChild(string name) { return Find(name); }

		internal void SetParentKeepWorld(Transform newParent)
		{
			if (newParent == _parent) return;
			for (Transform t = newParent; t != null; t = t._parent)
				if (t == this) { Debug.LogError("Cannot make a transform a child of itself"); return; }
			Vector3 worldPos = position;
			Quaternion worldRot = rotation;
			Vector3 worldScale = lossyScale;
			SetParentRaw(newParent);
			position = worldPos;
			rotation = worldRot;
			if (newParent == null) _localScale = worldScale;
			else
			{
				Vector3 ps = newParent.lossyScale;
				_localScale = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
			}
		}

		internal void SetParentRaw(Transform newParent)
		{
			if (_parent != null) _parent._children.Remove(this);
			_parent = newParent;
			if (newParent != null) newParent._children.Add(this);
		}

		// ---- maths on the Quaternion / Vector3 fields ----

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		static Quaternion Normalize(Quaternion q)
		{
			float m = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			if (m < 1e-12f) return new Quaternion(0f, 0f, 0f, 1f);
			return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}

		static Quaternion Inverse(Quaternion q)
		{
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		static Vector3 Rotate(Quaternion q, Vector3 v)
		{
			if (q.x == 0f && q.y == 0f && q.z == 0f) return v;
			// v' = v + 2w(u x v) + 2u x (u x v), u = (x, y, z)
			float tx = 2f * (q.y * v.z - q.z * v.y);
			float ty = 2f * (q.z * v.x - q.x * v.z);
			float tz = 2f * (q.x * v.y - q.y * v.x);
			return new Vector3(
				v.x + q.w * tx + (q.y * tz - q.z * ty),
				v.y + q.w * ty + (q.z * tx - q.x * tz),
				v.z + q.w * tz + (q.x * ty - q.y * tx));
		}
	}
}
