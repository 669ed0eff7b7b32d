/// <summary>
/// Network smoke test. Start polls until the MonoNetworkManager on "NetworkManager" is usable, then
/// starts a RegisterSession. TestRemote sends a KeepLivePacket to the configured server over a new
/// TcpClient and unpacks the reply. TestLocal sends the same kind of packet through SendPackToLocal
/// instead. Both methods log the sent and received timestamps for comparison.
/// </summary>
[System.Serializable]
public class MonoTestNet : UnityEngine.MonoBehaviour
{
    private MonoNetworkManager _networkMgr;
    public MonoTestNet()
    {
    }
    public  virtual void Awake()
    {
        UnityEngine.Debug.Log("Start Test");
    }
    public  virtual System.Collections.IEnumerator Start()
    {
        _networkMgr = ((MonoNetworkManager)(UnityEngine.GameObject.Find("NetworkManager").GetComponent(typeof(MonoNetworkManager))));
        // There is no timeout, so this waits for as long as the manager stays unusable, checking
        // once a second.
        while (!_networkMgr.CanUse())
            {
                yield return new UnityEngine.WaitForSeconds(1);
            }
        _networkMgr.StartSession(new RegisterSession());
    }
    public  virtual void Update()
    {
    }
    public  virtual void TestRemote()
    {
        BaseNormalPacket testPacket = new KeepLivePacket() as BaseNormalPacket;
        UnityEngine.Debug.Log("SendInfo:" + (testPacket as KeepLivePacket).GetTimeStamp());
        System.Net.Sockets.TcpClient testTcpClient = new System.Net.Sockets.TcpClient(NetworkConstants.SERVER_ADDRESS, NetworkConstants.SERVER_PORT);
        System.Net.Sockets.NetworkStream testNetStream = testTcpClient.GetStream();
        NetworkOperation.SendPack(testNetStream, testPacket);
        UnityEngine.Debug.Log("SendOut");
        // The buffer is one byte larger than MAX_PACKET_SIZE. A single Read on a TCP stream can
        // return only part of a message, or 0 if the server closed the connection.
        byte[] testRecvByte = new byte[NetworkConstants.MAX_PACKET_SIZE + 1];
        int recvLen = testNetStream.Read(testRecvByte, 0, testRecvByte.Length);
        UnityEngine.Debug.Log(recvLen);
        NetworkOperation.PrintByteArray(testRecvByte, recvLen);
        BaseNormalPacket backPacket = NetworkOperation.UnPack(testRecvByte);
        // The "as" cast yields null if the reply is not a KeepLivePacket, and GetTimeStamp would
        // then throw NullReferenceException.
        UnityEngine.Debug.Log("RecvInfo:" + (backPacket as KeepLivePacket).GetTimeStamp());
        testNetStream.Close();
        testTcpClient.Close();
    }
    public  virtual void TestLocal()
    {
        BaseNormalPacket testPacket = new KeepLivePacket() as BaseNormalPacket;
        UnityEngine.Debug.Log("SendInfo:" + (testPacket as KeepLivePacket).GetTimeStamp());
        byte[] testRecvByte = NetworkOperation.SendPackToLocal(testPacket);
        UnityEngine.Debug.Log("Send Then Recive");
        BaseNormalPacket backPacket = NetworkOperation.UnPack(testRecvByte);
        UnityEngine.Debug.Log("RecvInfo:" + (backPacket as KeepLivePacket).GetTimeStamp());
    }
}
