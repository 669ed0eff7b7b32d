/*
 * Holds shared multiplayer limits: server list refresh period, room count cap, connect timeout and
 * allowed level gap.
 */
using System;
using UnityEngine;

[Serializable]
public class MultiplayerData {
	public static float SERVER_LIST_REFRESH_DURATION = 8f;
	public static int MAX_ROOM_COUNT = 20;
	public static float CONNECT_TO_SERVER_TIMEOUT = 12f;
	public static int ALLOWED_LEVEL_DIFFERENCE = 0;
}
