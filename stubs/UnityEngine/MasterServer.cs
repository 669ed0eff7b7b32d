// Stand-in for Unity's legacy MasterServer and HostData. The list of registered game hosts is kept by
// the master server at MasterServer.ipAddress/port (the game sets them from its server list; here the
// game server stand-in keeps the list, see stubs/GameServer). Each peer talks to it over its own TCP
// connection on 127.0.0.1: a registration lasts while that connection does (a host that is gone
// leaves the list), and the host reports its player count as players come and go. updateRate is a
// plain setting. Requests and answers, each a BinaryWriter record (an answer starts with a byte 1):
//   1 register: gameType, gameName, comment, port, playerLimit, connectedPlayers, useNat, guid -> event byte
//   2 players: connectedPlayers (no answer)
//   3 unregister -> nothing more
//   4 list: gameType -> count, then per host: gameType, gameName, comment, ip, port, connectedPlayers, playerLimit, useNat, guid
using System;
using System.IO;
using System.Net.Sockets;

namespace UnityEngine
{
	public class HostData
	{
		public string gameType;
		public string gameName;
		public string comment;
		public string[] ip;
		public int port;
		public int connectedPlayers;
		public int playerLimit;
		public bool useNat;
		public string guid;
	}

	public static class MasterServer
	{
		private static string _ipAddress = "127.0.0.1";
		private static int _port = 23466;
		private static int _updateRate = 60;

		public static string ipAddress { get { return _ipAddress; } set { _ipAddress = value; } }
		public static int port { get { return _port; } set { _port = value; } }
		public static int updateRate { get { return _updateRate; } set { _updateRate = value; } }

		private const byte REGISTER = 1, PLAYERS = 2, UNREGISTER = 3, LIST = 4, ANSWER = 1;
		// a master server that doesn't answer within this time counts as unreachable
		private const int ANSWER_TIMEOUT_MS = 5000;

		public static void RegisterHost(string gameTypeName, string gameName)
		{
			RegisterHost(gameTypeName, gameName, string.Empty);
		}

		public static void RegisterHost(string gameTypeName, string gameName, string comment)
		{
			NetworkPeer me = NetworkPeer.Current;
			if (me.type != NetworkPeerType.Server)
			{
				me.PostMessage("OnMasterServerEvent", MasterServerEvent.RegistrationFailedNoServer);
				return;
			}
			BinaryReader answer = Ask(me, w =>
			{
				w.Write(REGISTER);
				w.Write(gameTypeName ?? string.Empty);
				w.Write(gameName ?? string.Empty);
				w.Write(comment ?? string.Empty);
				w.Write(me.localPort);
				w.Write(me.maxConnections + 1);
				// the server counts itself, as the master server reports it
				w.Write(1 + me.ConnectedClients);
				w.Write(me.useNat);
				w.Write(me.guid);
			});
			if (answer == null)
				return;
			MasterServerEvent result = (MasterServerEvent)answer.ReadByte();
			me.registered = result == MasterServerEvent.RegistrationSucceeded;
			me.PostMessage("OnMasterServerEvent", result);
		}

		public static void UnregisterHost()
		{
			Unregister(NetworkPeer.Current);
		}

		public static void RequestHostList(string gameTypeName)
		{
			NetworkPeer me = NetworkPeer.Current;
			BinaryReader answer = Ask(me, w => { w.Write(LIST); w.Write(gameTypeName ?? string.Empty); });
			if (answer == null)
				return;
			HostData[] list = new HostData[answer.ReadInt32()];
			for (int i = 0; i < list.Length; i++)
			{
				list[i] = new HostData
				{
					gameType = answer.ReadString(),
					gameName = answer.ReadString(),
					comment = answer.ReadString(),
					ip = new string[] { answer.ReadString() },
					port = answer.ReadInt32(),
					connectedPlayers = answer.ReadInt32(),
					playerLimit = answer.ReadInt32(),
					useNat = answer.ReadBoolean(),
					guid = answer.ReadString()
				};
			}
			me.hostList = list;
			me.PostMessage("OnMasterServerEvent", MasterServerEvent.HostListReceived);
		}

		public static HostData[] PollHostList()
		{
			return (HostData[])NetworkPeer.Current.hostList.Clone();
		}

		public static void ClearHostList()
		{
			NetworkPeer.Current.hostList = new HostData[0];
		}

		// ---- the peer's connection to the master server ----

		internal static void Unregister(NetworkPeer peer)
		{
			if (!peer.registered)
				return;
			peer.registered = false;
			Ask(peer, w => w.Write(UNREGISTER));
		}

		/// <summary>A registered host tells the master server how many players it has now.</summary>
		internal static void ReportPlayers(NetworkPeer peer)
		{
			if (!peer.registered)
				return;
			try
			{
				peer.masterOut.Write(PLAYERS);
				peer.masterOut.Write(1 + peer.ConnectedClients);
				peer.masterOut.Flush();
			}
			catch (Exception)
			{
				CloseLink(peer);
			}
		}

		internal static void CloseLink(NetworkPeer peer)
		{
			peer.registered = false;
			if (peer.masterLink != null)
				peer.masterLink.Close();
			peer.masterLink = null;
		}

		/// <summary>Sends a request and answers the reader of its answer; null (and OnFailedToConnectToMasterServer) when the master server can't be reached.</summary>
		private static BinaryReader Ask(NetworkPeer peer, Action<BinaryWriter> request)
		{
			for (int attempt = 0; attempt < 2; attempt++)
			{
				if (peer.masterLink == null)
				{
					TcpClient tcp = NetworkPeer.ConnectLoopback(_ipAddress, _port);
					if (tcp == null)
						break;
					tcp.ReceiveTimeout = ANSWER_TIMEOUT_MS;
					peer.masterLink = tcp;
					peer.masterIn = new BinaryReader(tcp.GetStream());
					peer.masterOut = new BinaryWriter(tcp.GetStream());
				}
				try
				{
					request(peer.masterOut);
					peer.masterOut.Flush();
					if (peer.masterIn.ReadByte() == ANSWER)
						return peer.masterIn;
				}
				catch (Exception)
				{
					// the master server went away (and with it this peer's registration): one new connection is tried
					CloseLink(peer);
				}
			}
			peer.PostMessage("OnFailedToConnectToMasterServer", NetworkConnectionError.ConnectionFailed);
			return null;
		}
	}
}
