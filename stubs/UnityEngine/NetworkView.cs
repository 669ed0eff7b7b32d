// Stand-in for Unity's legacy NetworkView component: a network id for its GameObject, RPC calls to
// the [RPC] methods of the scripts on that object for the peers an RPCMode names, and the observed
// script whose OnSerializeNetworkView carries state (see NetworkPeer.cs for the peers and how the
// calls travel between them).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class NetworkView : Behaviour
	{
		private NetworkViewID _viewID;
		internal NetworkPeer peer;
		private Component _observed;
		private int _group;

		private static readonly List<NetworkView> registry = new List<NetworkView>();
		private static int nextViewId = 1;

		// Set while Network.Instantiate clones a prefab: the ids to hand out (remote copies) or to record (local copy).
		private static NetworkPeer assignPeer;
		private static Queue<NetworkViewID> assignIds;
		private static List<NetworkViewID> recordIds;

		public NetworkView()
		{
			registry.Add(this);
		}

		protected internal override void OnCloned(Component original)
		{
			base.OnCloned(original);
			_viewID = NetworkViewID.unassigned;
			peer = null;
			registry.Add(this);
		}

		public NetworkViewID viewID
		{
			get
			{
				if (_viewID.id == 0)
				{
					if (assignIds != null && assignIds.Count > 0)
					{
						_viewID = assignIds.Dequeue();
						peer = assignPeer;
					}
					else
					{
						NetworkPeer owner = assignPeer ?? NetworkPeer.Current;
						_viewID = Allocate(owner);
						peer = owner;
						if (recordIds != null)
							recordIds.Add(_viewID);
					}
				}
				return _viewID;
			}
			set
			{
				_viewID = value;
				peer = NetworkPeer.Current;
			}
		}

		public bool isMine { get { return viewID.ownerPlayer.index == NetworkPeer.Current.playerIndex; } }
		public NetworkPlayer owner { get { return viewID.ownerPlayer; } }

		public Component observed
		{
			get { return _observed; }
			set { _observed = value; }
		}

		public int group
		{
			get { return _group; }
			set { _group = value; }
		}

		public void RPC(string name, RPCMode mode, params object[] args)
		{
			NetworkPeer.SendRpc(this, name, mode, args);
		}

		public void RPC(string name, NetworkPlayer target, params object[] args)
		{
			NetworkPeer.SendRpc(this, name, target, args);
		}

		// ---- internals ----

		internal static NetworkViewID Allocate(NetworkPeer owner)
		{
			return new NetworkViewID(nextViewId++, owner.player);
		}

		internal static void BeginAssign(NetworkPeer owner, Queue<NetworkViewID> assign, List<NetworkViewID> record)
		{
			assignPeer = owner;
			assignIds = assign;
			recordIds = record;
		}

		internal static void EndAssign()
		{
			assignPeer = null;
			assignIds = null;
			recordIds = null;
		}

		internal static void ResetRegistry()
		{
			// Ids are never reused, so a view that outlives the reset keeps a unique id.
			registry.RemoveAll(v => v == null);
			EndAssign();
		}

		internal static List<NetworkView> LiveViews()
		{
			registry.RemoveAll(v => v == null);
			List<NetworkView> list = new List<NetworkView>();
			foreach (NetworkView v in registry)
				if (v.gameObject != null && v._viewID.id != 0)
					list.Add(v);
			return list;
		}

		/// <summary>The live view with this id that belongs to peer; else any live view with this id.</summary>
		internal static NetworkView Find(NetworkViewID id, NetworkPeer target)
		{
			NetworkView any = null;
			foreach (NetworkView v in LiveViews())
			{
				if (v._viewID != id)
					continue;
				if (v.peer == target)
					return v;
				if (any == null)
					any = v;
			}
			return any;
		}

		/// <summary>Calls the [RPC] method name on every script of this view's object (an IEnumerator result runs as a coroutine).</summary>
		internal void InvokeRpc(string name, object[] args, NetworkMessageInfo info)
		{
			GameObject go = gameObject;
			if (go == null)
				return;
			bool found = false;
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
			{
				if (mb == null)
					continue;
				MethodInfo method;
				object[] callArgs;
				if (!FindRpcMethod(mb.GetType(), name, args, info, out method, out callArgs))
					continue;
				found = true;
				object result;
				try
				{
					result = method.Invoke(mb, callArgs);
				}
				catch (TargetInvocationException e)
				{
					Debug.LogException(e.InnerException ?? e);
					continue;
				}
				IEnumerator routine = result as IEnumerator;
				if (routine != null)
					mb.StartCoroutine(NetworkPeer.Bind(routine, NetworkPeer.Current));
			}
			if (!found)
				Debug.LogError("RPC call failed because the function '" + name + "' does not exist in any script attached to'" + go.name + "'");
		}

		private static bool FindRpcMethod(Type type, string name, object[] args, NetworkMessageInfo info, out MethodInfo method, out object[] callArgs)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			foreach (MethodInfo m in type.GetMethods(flags))
			{
				if (m.Name != name || !IsRpc(m))
					continue;
				ParameterInfo[] ps = m.GetParameters();
				object[] converted;
				if (ps.Length == args.Length && TryConvert(ps, args, out converted))
				{
					method = m;
					callArgs = converted;
					return true;
				}
				if (ps.Length == args.Length + 1 && ps[ps.Length - 1].ParameterType == typeof(NetworkMessageInfo) && TryConvert(ps, args, out converted))
				{
					object[] withInfo = new object[ps.Length];
					Array.Copy(converted, withInfo, args.Length);
					withInfo[args.Length] = info;
					method = m;
					callArgs = withInfo;
					return true;
				}
			}
			method = null;
			callArgs = null;
			return false;
		}

		private static bool IsRpc(MethodInfo m)
		{
			// Inherited: an override of an [RPC] method is an RPC too.
			return Attribute.IsDefined(m, typeof(RPCAttribute), true);
		}

		private static bool TryConvert(ParameterInfo[] ps, object[] args, out object[] converted)
		{
			converted = new object[args.Length];
			for (int i = 0; i < args.Length; i++)
			{
				Type pt = ps[i].ParameterType;
				object a = args[i];
				if (a == null)
				{
					if (pt.IsValueType)
						return false;
					converted[i] = null;
				}
				else if (pt.IsInstanceOfType(a))
				{
					converted[i] = a;
				}
				else if (pt.IsPrimitive && a is IConvertible && a.GetType().IsPrimitive)
				{
					converted[i] = Convert.ChangeType(a, pt, System.Globalization.CultureInfo.InvariantCulture);
				}
				else
				{
					return false;
				}
			}
			return true;
		}
	}
}
