/*
 * Runs the client's network traffic one session at a time and converts packets to bytes and back.
 * GeneralPackage wraps a packet and drives its BaseSerialize over a WriteStream or ReadStream;
 * when packing, it also patches the final length into the header. MonoNetworkManager is a
 * persistent MonoBehaviour that starts each BaseSession's Run on a worker thread, polls the
 * session status every frame, kills it on timeout, and starts the one queued session once both the
 * session and the thread are cleared. NetworkOperation picks a read packet class from a received
 * header's command and unpacks into it. It also packs outgoing packets onto a NetworkStream or
 * into a byte array.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Net.Sockets;

[System.Serializable] 
public class GeneralPackage
{
		/// <summary>
		/// The packet whose BaseSerialize does the actual reading or writing; Pack and UnPack both
		/// return -1 when it is null.
		/// </summary>
		private BaseNormalPacket _mpoUserLoad;
	
		public GeneralPackage (BaseNormalPacket packet)
		{
				_mpoUserLoad = packet;
		}

		/// <summary>
		/// Returns the number of bytes written, or -1 on bad arguments or any exception; callers
		/// treat any result at or below 0 as failure.
		/// </summary>
		public virtual int Pack (byte[] apBuffer, int alBuffLen)
		{
				try {
						if (null == apBuffer || alBuffLen <= 0 || null == _mpoUserLoad)
								return -1;
						// alBuffLen is the capacity the stream may fill, not the length of any
						// data already in the buffer.
						WriteStream poWriteStream = new WriteStream (apBuffer, (uint)alBuffLen);	
						_mpoUserLoad.BaseSerialize (poWriteStream); 
						/*序列化头长度*/
						ProtocolHead.SetSendLen (poWriteStream.GetBuf (), alBuffLen, (int)poWriteStream.GetLen ());
						// The returned count is the stream length after the body is written, the
						// same value just patched into the header.
						return (int)poWriteStream.GetLen ();
				} catch (System.Exception e) {
						Debug.LogError (e.Message);
						return -1;
				}
		}
		
		/// <summary>
		/// Returns 1 on success and -1 on bad arguments or an exception, so callers only test for a
		/// negative result.
		/// </summary>
		public virtual int UnPack (byte[] apBuffer, int alBuffLen)
		{
				try {
						if (null == apBuffer || alBuffLen <= 0 || null == _mpoUserLoad)
								return -1;
						ReadStream readstream = new ReadStream (apBuffer, (uint)alBuffLen);
						// This is the same BaseSerialize used by Pack; being handed a ReadStream
						// instead of a WriteStream makes it fill the packet from the bytes.
						_mpoUserLoad.BaseSerialize (readstream); 
						return 1;
				} catch (System.Exception e) {
						Debug.LogError (e.Message);
						return -1;
				}
		}
}





[System.Serializable] 
public class MonoNetworkManager : MonoBehaviour {
	/// <summary>
	/// While this is non-null, StartSession refuses new sessions; Update clears it once the session
	/// reaches the stopping or error status.
	/// </summary>
	private BaseSession _currentSession;
	/// <summary>
	/// A single-slot queue: a later AddNextSession call overwrites any session still waiting here.
	/// </summary>
	private BaseSession _nextSession;
	
	/// <summary>
	/// Worker thread running the current session's Run; Update clears it only after the thread
	/// reports Stopped, and no new session starts while it is set.
	/// </summary>
	private System.Threading.Thread _connThread;
	
	/// <summary>
	/// Seconds left before a pending session is killed; loaded from the session's limit when it
	/// starts and reloaded on every frame it is not pending.
	/// </summary>
	protected float _timeOutTimeLeft;
	
	private string _serverAddress;
	private int _serverPort;
	/// <summary>
	/// Stays false until SetServerAddressPort runs; it gates CanUse and makes GetInstance request
	/// server info again.
	/// </summary>
	private bool _connectable;
	
		public virtual void Awake ()
		{
				_currentSession = null;
				_nextSession = null;
				/*设置服务器*/
				_serverAddress = NetworkConstants.SERVER_ADDRESS;
				_serverPort = NetworkConstants.SERVER_PORT;	
				_connectable = false;
				// Keeps the manager, its session and its thread reference alive across scene
				// loads.
				DontDestroyOnLoad (this);
		}

		public virtual void Start ()
		{
				StartSession (new GetConnSvrInfoSession ());
		}

		public virtual void Update ()
		{
				if (null != _currentSession) {
						if (NetworkConstants.PENDING_SESSION_STATUS == _currentSession.GetStatus ()) {
								// The countdown runs only while the session is pending, by frame
								// time. Example: with a 5 second limit at 60 fps, it expires after
								// about 300 frames.
								_timeOutTimeLeft -= Time.deltaTime;

								if (_timeOutTimeLeft < 0) {
										/*超时处理*/
										if (null != _connThread) {
												_connThread.Abort ();
										}
										// The session is only marked here, not destroyed; it is
										// removed later, in the non-pending branch of a following
										// frame.
										_currentSession.SetError ();
										Debug.Log ("Session Type:" + _currentSession.GetSessionType () + " Out of Time, Killed");
								}
						} else {
								/*接收完成，重置超时*/
								_timeOutTimeLeft = _currentSession.GetSessionTimeOutLimit ();

								// Any non-pending status reloads the timeout, but only the
								// stopping and error statuses end the session; any other status
								// keeps it current.
								if (NetworkConstants.STOPING_SESSION_STATUS == _currentSession.GetStatus ()) {
										/*成功完成包处理*/
										_currentSession.Destroy ();
										_currentSession = null;
								} else if (NetworkConstants.ERROR_SESSION_STATUS == _currentSession.GetStatus ()) {
										/*错误处理*/
										_currentSession.Destroy ();
										_currentSession = null;	
										Debug.Log ("Session Error");
								}
						}
				}

				/*检查线程状态*/
				if (null != _connThread && (_connThread.ThreadState & System.Threading.ThreadState.Stopped) != 0) {
						// The reference is dropped only once the thread has stopped, which is one
						// of the conditions for starting the queued session below.
						_connThread = null;
				}
				if (DataCollectManager.needHandleCache) {
						// The flag is cleared before HandleCache runs, so the cache is handled
						// once per raise, on the main thread inside Update.
						DataCollectManager.needHandleCache = false;
						DataCollectManager.HandleCache ();
				}
				/*移到下一个*/
				if (null == _currentSession && null != _nextSession && null == _connThread) {
						// The queued session starts only when both the session and its thread are
						// gone, so two session threads never overlap.
						StartSession (_nextSession);
						_nextSession = null;
				}
		}

		public virtual BaseSession GetCurrentSession ()
		{
				return _currentSession;
		}

		public virtual bool CanUse ()
		{
				// True only when nothing is running and a server address has been set.
				return _currentSession == null && _connThread == null && _connectable;
		}

		public virtual void AddNextSession (BaseSession aSession)
		{
				// Starts at once when idle; otherwise it replaces whatever was already queued.
				if (null == _currentSession && null == _connThread) {
						StartSession (aSession);
				} else {
						_nextSession = aSession;
				}
		}

		public virtual void StartSession (BaseSession aSession)
		{
				// A session passed in while another is current, or while the old thread still
				// runs, is dropped rather than queued.
				if (null != _currentSession) {
						return;
				}
		 
				if (null != _connThread) {
						Debug.Log ("Thread still running.");
				} else {
						_currentSession = aSession;
						// The timeout is loaded before the thread starts, so Update counts from
						// this frame.
						_timeOutTimeLeft = aSession.GetSessionTimeOutLimit ();

						// Run executes off the main thread; Update sees its progress only through
						// GetStatus.
						_connThread = new System.Threading.Thread (new System.Threading.ThreadStart (aSession.Run));
						_connThread.Start ();
				}
		}
		
		public virtual string GetServerAddress ()
		{
				return _serverAddress;
		}
		
		public virtual int GetServerPort ()
		{
				return _serverPort;
		}

		public virtual void SetServerAddressPort (string address, int port)
		{
				_serverAddress = address;
				_serverPort = port;
				_connectable = true;
		}

		public virtual IEnumerator SendHeartBeat ()
		{
				while (true) {
						// Once a second this tries to start a keep-alive session; StartSession
						// drops the attempt when another session is current.
						StartSession (new KeepLiveSession ());
						yield return new WaitForSeconds (1);	
				}
		}
		
		public virtual void Join ()
		{
				if (null != _connThread) {
						// Blocks the caller until the worker thread ends.
						_connThread.Join ();
				}
		}

		public static MonoNetworkManager GetInstance ()
		{
				GameObject go = GameObject.FindWithTag ("NetworkManager");
				if (null != go) {
			
						MonoNetworkManager networkManager = (MonoNetworkManager)go.GetComponent (typeof(MonoNetworkManager));
						// On every lookup while no server is set, a GetConnSvrInfoSession is
						// requested; StartSession ignores it if a session is already running.
						if (!networkManager._connectable) {
								networkManager.StartSession (new GetConnSvrInfoSession ());
						}
						return networkManager;
      
				} else {
						// With no tagged object, the prefab is instantiated from Resources, and
						// its Awake and Start then begin the first session.
						go = (GameObject)Instantiate ((Resources.Load ("Network/NetworkManager") as GameObject));
						go.name = "NetworkManager";
						return (MonoNetworkManager)go.GetComponent (typeof(MonoNetworkManager));
				}
		}
}




/* 包操作*/
[System.Serializable] 
public class NetworkOperation
{
		/******************************  * 功能: 解析包体
     * 参数: byte[] apData 数据
     * 返回: null 或 对象                       */
		public static BaseNormalPacket UnPack (byte[] apData)
		{
				// The body length and command are read from the header. The command picks the
				// packet class, and the length bounds the unpack; an unknown command throws, while
				// a failed unpack returns null.
				int iFactLen = ProtocolHead.GetLen (apData);
				int iPacketType = ProtocolHead.GetCmd (apData);
				
				BaseNormalPacket baseNormalPacket =  null;				
				// Each response command maps to exactly one packet class; a command without a
				// branch here reaches the throw below.
				if (iPacketType == CommandType.CMD_KEEP_LIVE) {
						baseNormalPacket =  new KeepLivePacket ();
				}
				else if (iPacketType == CommandType.CMD_GET_CONNSVRINFO) {
						baseNormalPacket =  new GetConnSvrInfoReadPacket ();
				}
				else if(iPacketType == CommandType.CMD_REGISTER_RSP) {
						baseNormalPacket = new RegisterReadPacket();
				}
				else if(iPacketType == CommandType.CMD_VERIFY_RECEIPT) {
						baseNormalPacket = new IAPReceiptReadPacket();
				}
				else if(iPacketType == CommandType.CMD_SP_STATUS){
						baseNormalPacket = new SPReadPacket();
				}
				else if(iPacketType == CommandType.CMD_USER_STATUS_QUERY_RSP){
						baseNormalPacket = new UserQueryReadPacket();
				}
				else if(iPacketType == CommandType.CMD_USER_BIN_SAVE_RSP){
						baseNormalPacket = new SaveDataReadPacket();
				}
				else if (iPacketType == CommandType.CMD_USER_BIN_GET_RSP){
						baseNormalPacket = new GetDataReadPacket();
				}
				else if (iPacketType == CommandType.CMD_EXCHANGE_KEY_RSP){
						baseNormalPacket = new ExchangeKeyReadPacket();
				}
				else if (iPacketType == CommandType.CMD_BLACKLIST_RSP){
						baseNormalPacket = new BlackListReadPacket();
				}	
				else if (iPacketType == CommandType.CMD_SYNC_TIME){
						baseNormalPacket = new SyncTimePacket();
				}
				//获取调度器服务器列表
				else if(iPacketType==CommandType.CMD_D_SVRLIST_RSP){
						baseNormalPacket=new GetDSvrListReadPacket();
				}
				else if (iPacketType == CommandType.CMD_FETCH_FRIEND_LIST_RSP){
						baseNormalPacket = new QueryFriendListReadPacket();
				}
				else if (iPacketType == CommandType.CMD_FETCH_NOTIFI_LIST_RSP){
						baseNormalPacket = new QueryNotificationListReadPacket();
				}
				else if (iPacketType == CommandType.CMD_ADD_FRIEND_RSP){
						baseNormalPacket = new AddFriendReadPacket();
				}
				else if (iPacketType == CommandType.CMD_REACT_NOTIFI_RSP){
						baseNormalPacket = new AnswerNotificationReadPacket();
				}
				else if (iPacketType == CommandType.CMD_DEL_FRIEND_RSP){
						baseNormalPacket = new DeleteFriendReadPacket();
				}
				else if (iPacketType == CommandType.CMD_MODIFY_NICKNAME_RSP){
						baseNormalPacket = new ModifyNicknameReadPacket();
				}
				else if (iPacketType == CommandType.CMD_FETCH_FRIEND_USERBIN_RSP){
						baseNormalPacket = new GetPlayerMetaReadPacket();
				}
				else if (CommandType.CMD_VERIFY_INVITATION_CODE_RSP == iPacketType){
						baseNormalPacket = new InviteReadPacket();
				}
				else
						throw new Exception (MoleExceptions.INVALID_STATE_EXCEPTION);




				GeneralPackage pack = new GeneralPackage (baseNormalPacket);
				// UnPack returns -1 on failure, so any negative result rejects the packet.
				if (0 > pack.UnPack (apData, iFactLen)) {
						Debug.Log ("Error UnPack " + "PackType: " + baseNormalPacket.ENU_PACKET_TYPE + " uLen: " + iFactLen);
						return null;
				}

				return baseNormalPacket;
		}
	
		/***************************************
     * 功能: 发送数据
     * 参数: NetworkStream s    流信息
     *       byte[]        data 数据
     * 返回: 成功标志                           */
		public static bool SendRawPack (NetworkStream apSocketStream, byte[] rawData)
		{
				if (null == apSocketStream) {
						return false;
				}
				// Writes the bytes unchanged, with no header or length handling; a null stream
				// returns false without writing.
				apSocketStream.Write (rawData, 0, rawData.Length);
				return true;
		}

		public static bool SendPack (NetworkStream apSocketStream, BaseNormalPacket aoPack)
		{
				if (null == apSocketStream) {
						return false;
				}

				// The packet is serialized into a fresh scratch buffer, and only the iRetCode
				// bytes it produced are written.
				byte[] buf = new byte[NetworkConstants.MAX_PACKET_SIZE + 1];
				int iRetCode = 0;
				GeneralPackage pack = new GeneralPackage (aoPack);
				iRetCode = pack.Pack (buf, NetworkConstants.MAX_PACKET_SIZE);
				// Zero is rejected as well as -1, so an empty serialization is never sent.
				if (iRetCode <= 0) {
						Debug.Log ("Error Pack " + "PackType: " + aoPack.ENU_PACKET_TYPE);
						return false;
				}

				apSocketStream.Write (buf, 0, iRetCode);
				return true;
		}

		public static byte[] SendPackToLocal (BaseNormalPacket aoPack)
		{

				byte[] buf = new byte[NetworkConstants.MAX_PACKET_SIZE + 1];
				int iRetCode = 0;
				GeneralPackage pack = new GeneralPackage (aoPack);
				iRetCode = pack.Pack (buf, NetworkConstants.MAX_PACKET_SIZE);
				if (iRetCode <= 0) {
						Debug.LogError ("Error Pack " + "PackType: " + aoPack.ENU_PACKET_TYPE);
						return null;
				}
				// The result is trimmed to exactly the packed bytes, so its Length is the packet
				// size; null means packing failed.
				byte[] result = new byte[iRetCode];
				Array.Copy (buf, 0, result, 0, iRetCode);
				return result;

		}
	
		public static void PrintByteArray (byte[] buf)
		{
				PrintByteArray (buf, buf.Length);
		}
	
		public static void PrintByteArray (byte[] buf, int ulen)
		{
				for (int i = 0; i < ulen; ++i) {
						int[] aBit = new int[8];
						for (int j = 0; j < 8; ++j) {
								// Bit j sets aBit[j], and the log line prints bit 7 first.
								// Example: byte 5 logs as "i:00000101".
								if (0 != (buf [i] & (1 << j))) {
										aBit [j] = 1;
								}
						}
						Debug.Log (i + ":" + aBit [7] + aBit [6] + aBit [5] + aBit [4] + aBit [3] + aBit [2] + aBit [1] + aBit [0]);
				}
				Debug.Log ("*********************");
		}
}
