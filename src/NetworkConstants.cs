/*
 * Shared network settings: protocol version, packet size limits, the default server endpoint, the
 * session timeout and the four session status codes.
 */
using UnityEngine;

[System.Serializable] 
public class NetworkConstants {
	[System.NonSerialized]
	/*通讯协议号*/
	public static short PROTOCOL_VERSION = 1;
	/*最大通讯包大小*/
	public static short MAX_PACKET_SIZE = 32767;
	/*去除包头与尾*/
	public static short MAX_PACKET_DATA_SIZE = (short)(MAX_PACKET_SIZE - 128);
	public static string SERVER_ADDRESS = "dispatch.example";
	public static int SERVER_PORT = 5001;

	/*连接超时*/
	public static float DEFAULT_SESSION_TIME_OUT_LIMIT = 5.0f;

	/*包状态妆态*/
	public static int PENDING_SESSION_STATUS = 1;
	public static int ALIVING_SESSION_STATUS = 2;
	public static int STOPING_SESSION_STATUS = 3;
	public static int ERROR_SESSION_STATUS = 4;	
}
