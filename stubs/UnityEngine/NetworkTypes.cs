// Stand-in for the value types and enums of Unity's legacy networking (UnityEngine.Network era):
// RPCMode, NetworkConnectionError, NetworkDisconnection, NetworkPeerType, MasterServerEvent,
// ConnectionTesterStatus, the [RPC] attribute, NetworkPlayer, NetworkViewID, NetworkMessageInfo and
// BitStream. The peers they describe meet over loopback TCP (see NetworkPeer.cs).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RPCMode
	{
		Server = 0,
		Others = 1,
		OthersBuffered = 5,
		All = 2,
		AllBuffered = 6
	}

	public enum NetworkConnectionError
	{
		NoError = 0,
		RSAPublicKeyMismatch = 21,
		InvalidPassword = 23,
		ConnectionFailed = 15,
		TooManyConnectedPlayers = 18,
		ConnectionBanned = 22,
		AlreadyConnectedToServer = 16,
		AlreadyConnectedToAnotherServer = -1,
		CreateSocketOrThreadFailure = -2,
		IncorrectParameters = -3,
		EmptyConnectTarget = -4,
		InternalDirectConnectFailed = -5,
		NATTargetNotConnected = 69,
		NATTargetConnectionLost = 71,
		NATPunchthroughFailed = 73
	}

	public enum NetworkDisconnection
	{
		LostConnection = 20,
		Disconnected = 19
	}

	public enum NetworkPeerType
	{
		Disconnected = 0,
		Server = 1,
		Client = 2,
		Connecting = 3
	}

	public enum MasterServerEvent
	{
		RegistrationFailedGameName = 0,
		RegistrationFailedGameType = 1,
		RegistrationFailedNoServer = 2,
		RegistrationSucceeded = 3,
		HostListReceived = 4
	}

	public enum ConnectionTesterStatus
	{
		Error = -2,
		Undetermined = -1,
		PublicIPIsConnectable = 2,
		PublicIPPortBlocked = 3,
		PublicIPNoServerStarted = 4,
		LimitedNATPunchthroughPortRestricted = 5,
		LimitedNATPunchthroughSymmetric = 6,
		NATpunchthroughFullCone = 7,
		NATpunchthroughAddressRestrictedCone = 8
	}

	/// <summary>Marks a method that NetworkView.RPC may call by name.</summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
	public sealed class RPCAttribute : Attribute
	{
	}

	/// <summary>
	/// One player of a session: index 0 is the server (and a peer that is not connected), clients
	/// get 1, 2, ... in the order they connect. Compared by index, as Unity does. Every peer listens
	/// and connects on 127.0.0.1.
	/// </summary>
	public struct NetworkPlayer
	{
		internal int index;
		internal string guidText;
		internal int portNumber;

		internal NetworkPlayer(int index, string guid, int port)
		{
			this.index = index;
			this.guidText = guid;
			this.portNumber = port;
		}

		public string ipAddress { get { return guidText != null ? "127.0.0.1" : string.Empty; } }
		public int port { get { return portNumber; } }
		public string externalIP { get { return ipAddress; } }
		public int externalPort { get { return portNumber; } }
		public string guid { get { return guidText ?? string.Empty; } }

		public static bool operator ==(NetworkPlayer a, NetworkPlayer b) { return a.index == b.index; }
		public static bool operator !=(NetworkPlayer a, NetworkPlayer b) { return a.index != b.index; }
		public override bool Equals(object other) { return other is NetworkPlayer && ((NetworkPlayer)other).index == index; }
		public override int GetHashCode() { return index; }
		public override string ToString() { return index.ToString(); }
	}

	/// <summary>
	/// Network-wide id of a NetworkView: a number counted in the allocating process and the player
	/// that allocated it (the pair is unique across the session's processes).
	/// </summary>
	public struct NetworkViewID
	{
		internal int id;
		internal NetworkPlayer ownerPlayer;

		internal NetworkViewID(int id, NetworkPlayer owner)
		{
			this.id = id;
			this.ownerPlayer = owner;
		}

		public static NetworkViewID unassigned { get { return new NetworkViewID(0, new NetworkPlayer()); } }
		public bool isMine { get { return id != 0 && ownerPlayer == Network.player; } }
		public NetworkPlayer owner { get { return ownerPlayer; } }

		public static bool operator ==(NetworkViewID a, NetworkViewID b) { return a.id == b.id && a.ownerPlayer.index == b.ownerPlayer.index; }
		public static bool operator !=(NetworkViewID a, NetworkViewID b) { return !(a == b); }
		public override bool Equals(object other) { return other is NetworkViewID && (NetworkViewID)other == this; }
		public override int GetHashCode() { return id * 31 + ownerPlayer.index; }
		public override string ToString() { return "ViewID " + ownerPlayer.index + " " + id; }
	}

	public struct NetworkMessageInfo
	{
		internal NetworkPlayer senderPlayer;
		internal double time;
		internal NetworkView view;

		public NetworkPlayer sender { get { return senderPlayer; } }
		public double timestamp { get { return time; } }
		public NetworkView networkView { get { return view; } }
	}

	/// <summary>
	/// The state-synchronisation stream handed to OnSerializeNetworkView: the owner's call writes the
	/// values in order, each receiver's call reads them back in the same order.
	/// </summary>
	public class BitStream
	{
		internal readonly List<object> values;
		private readonly bool writing;
		private int readPos;

		internal BitStream(bool writing, List<object> values)
		{
			this.writing = writing;
			this.values = values ?? new List<object>();
		}

		public bool isWriting { get { return writing; } }
		public bool isReading { get { return !writing; } }

		private void Sync<T>(ref T value)
		{
			if (writing)
			{
				values.Add(value);
			}
			else if (readPos < values.Count && values[readPos] is T)
			{
				value = (T)values[readPos++];
			}
			else
			{
				readPos++;
			}
		}

		public void Serialize(ref float value) { Sync(ref value); }
		public void Serialize(ref int value) { Sync(ref value); }
		public void Serialize(ref bool value) { Sync(ref value); }
	}
}
