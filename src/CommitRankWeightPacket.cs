/*
 * Builds the rank-submission request. The player's UUID goes out as a UTF-8 token, together with a
 * signature computed over the UUID, rank type and weight. The packet is send-only.
 */
using System;
using System.Text;


/*
 * 这里是排行榜的Packet
 */

//排行榜请求包，将排行榜信息与加密数据写入网络流
//排行榜加密采用的算法是将 uuid,ranktype, rankweight写成加密数据来进行判定
[Serializable]
public class CommitRankWeightPacket : BaseNormalPacket
{
	private DATA_STRING _strToken;
	private DATA_STRING _strSign;
	private short _rankType;
	private int _rankWeight;
	private static int LIMIT_MAX_TOKEN_SIZE = 50;
	private static int LIMIT_MAX_SIGN_TOKEN = 32;

	public CommitRankWeightPacket(string UUID, short rankType,
	                              int rankWeight) : base(CommandType.CMD_COMMIT_RANK_WEIGHT) {
		_rankType = rankType;
		_rankWeight = rankWeight;

		UTF8Encoding _utf8 = new UTF8Encoding();
		byte[] _byteToken = _utf8.GetBytes(UUID);
		_strToken = new DATA_STRING(LIMIT_MAX_TOKEN_SIZE);
		_strToken.SetData(_byteToken, (short)_byteToken.Length);
        
		// For UUID "abc", rankType 2 and rankWeight 900, the hashed text is
		// "uuid=abc&ranktype=2&rankweight=900". The hash result is UTF-8 encoded into a field of
		// capacity 32.
		byte[] _byteSign = _utf8.GetBytes(EncryptedPlayerPrefs.Md5("uuid="+UUID+"&ranktype="+rankType+"&rankweight="+rankWeight));
		_strSign = new DATA_STRING(LIMIT_MAX_SIGN_TOKEN);
		_strSign.SetData(_byteSign, (short)_byteSign.Length);
	}

	//序列化
	public override void Serialize(WriteStream writeStream) {
		// The body order is token, signature, rank type as a short, then rank weight as an int.
		writeStream.Serialize(_strToken);
		writeStream.Serialize(_strSign);
		writeStream.Serialize(_rankType);
		writeStream.Serialize(_rankWeight);
	}

	//当不用进行反序列化时，抛出异常
	public override void Serialize(ReadStream readStream) {
		throw new System.Exception( MoleExceptions.INVALID_STATE_EXCEPTION );
	}
}
