/*
 * Sends an event number with raw bytes and reports the outcome to DataCollectManager: true after a
 * successful send, false when SetError runs. No reply is read, and the base timeout is kept.
 */
using System;
using System.Net.Sockets;

[Serializable]
public class CommitUAESession : BaseSession {
    private int _uEventNum;
    private byte[] _byteData;

    public CommitUAESession(int eventNum, byte[] rawData):base(CommandType.COMMIT_UAE_SESSION)
    {
        _uEventNum = eventNum;
        _byteData = rawData;
    }

    protected override bool RunToDo(){
        BaseNormalPacket p = new CommitUAEPacket(_uEventNum, _byteData);
        if (!NetworkOperation.SendPack(_stream, p))
            return false;
        DataCollectManager.EventSendOut(true);

        return true;
    }

    public override void SetError() {
        base.SetError();
        DataCollectManager.EventSendOut(false);
    }
}
