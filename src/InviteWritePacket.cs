/*
 * Submits an invitation code for verification together with the user's UUID. Each is UTF-8 encoded
 * into a fixed-capacity string (50 and 10), and the UUID is written first.
 */
using System;
[Serializable]
public class InviteWritePacket : BaseNormalPacket
{
    private static int LIMIT_MAX_TOKEN_SIZE = 50;
    private static int LIMIT_MAX_INVITATION_CODE_LENGTH = 10;
    private DATA_STRING _strUUID;
    private DATA_STRING _code;
    public InviteWritePacket(string UUID, string code)
    : base(CommandType.CMD_VERIFY_INVITATION_CODE_REQ)
    {
        var encoding = new System.Text.UTF8Encoding();
        var packetData = encoding.GetBytes(UUID);
        _strUUID = new DATA_STRING(LIMIT_MAX_TOKEN_SIZE);
        _strUUID.SetData(packetData, (short) packetData.Length);
        // The local buffer is reused for the code. Its byte count, not its character count, is
        // what counts against the capacity of 10.
        packetData = encoding.GetBytes(code);
        _code = new DATA_STRING(LIMIT_MAX_INVITATION_CODE_LENGTH);
        _code.SetData(packetData, (short) packetData.Length);
    }
    
    public override void Serialize(WriteStream writeStream)
    {
        writeStream.Serialize(_strUUID);
        writeStream.Serialize(_code);
    }
    
    public override void Serialize(ReadStream readStream)
    {
        throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }
}
