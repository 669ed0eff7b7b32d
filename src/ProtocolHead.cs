/*
 * Describes the fixed packet header through its fields in wire order, the byte offset of each
 * field, static readers and writers that work directly on a raw buffer, and a Serialize pair that
 * moves the fields through a stream in the same order. The buffer readers and writers convert
 * between network and host byte order with IPAddress. This lets a raw buffer be inspected or
 * patched without deserializing the whole packet.
 */
using System;
using System.Runtime.InteropServices;
using System.Net;
using System.Text;

[Serializable]
public class ProtocolHead : BasePacket {
	/// <summary>
	/// Fields are declared and serialized in the same order as the offsets below, 38 bytes in
	/// total.
	/// </summary>
	public int m_uLen;				// 4byte value object
	public short m_uCmd;				// 2byte value object
	public short m_uVer;			// 2byte value object
	public long m_uId;				// 8byte value object
	public long m_uSid;				// 8byte value object
	public short m_uGwId;			// 2byte value object
	public short m_uNSId;			// 2byte value object
	public short m_uWorkType;		// 2byte value object
	public long	m_uRef;				// 8byte

	[NonSerialized]
	public static int ENU_PACKET_SIZE_OFFSET;		// 32bit
	[NonSerialized]
	public static int ENU_PACKET_CMD_OFFSET = ENU_PACKET_SIZE_OFFSET + Marshal.SizeOf(typeof(int));				// 16bit
	[NonSerialized]
	public static int ENU_PACKET_VER_OFFSET = ENU_PACKET_CMD_OFFSET + Marshal.SizeOf(typeof(short));				// 16bit
	[NonSerialized]
	public static int ENU_PACKET_UID_OFFSET = ENU_PACKET_VER_OFFSET + Marshal.SizeOf(typeof(short));				// 64bit
	[NonSerialized]
	public static int ENU_PACKET_SID_OFFSET = ENU_PACKET_UID_OFFSET + Marshal.SizeOf(typeof(long));				// 64bit
	[NonSerialized]
	public static int ENU_PACKET_GWID_OFFSET = ENU_PACKET_SID_OFFSET + Marshal.SizeOf(typeof(long));			// 16bit
	[NonSerialized]
	public static int ENU_PACKET_NSID_OFFSET = ENU_PACKET_GWID_OFFSET + Marshal.SizeOf(typeof(short));			// 16bit
	[NonSerialized]
	public static int ENU_PACKET_WORKTYPE_OFFSET = ENU_PACKET_NSID_OFFSET + Marshal.SizeOf(typeof(short));	// 16bit
	[NonSerialized]
	public static int ENU_PACKET_REF_OFFSET = ENU_PACKET_WORKTYPE_OFFSET + Marshal.SizeOf(typeof(short));	// 64bit

	public ProtocolHead(){
		m_uLen = 0;
		m_uCmd = 0;
		// A new header carries the protocol version constant and the current user ID; length and
		// command start at 0.
		m_uVer = NetworkConstants.PROTOCOL_VERSION;
		m_uId = PlayerGeneralLogic.GetUserID();
		m_uSid = 0;
		m_uGwId = 0;
		m_uNSId = 0;
		m_uWorkType = 0;
		m_uRef = 0;
	}

	public static short GetCmd(byte[] buffer){
		// The two bytes at offset 4 are read in host order and then swapped by NetworkToHostOrder,
		// so wire bytes 00 05 give command 5 on a little-endian machine.
		short cmd = (short)BitConverter.ToUInt16(buffer,ENU_PACKET_CMD_OFFSET);
		return (short)IPAddress.NetworkToHostOrder(cmd);
	}
	
	public static int GetLen(byte[] buffer){
		int len = (int)BitConverter.ToUInt32(buffer,ENU_PACKET_SIZE_OFFSET);
		return (int)IPAddress.NetworkToHostOrder(len);
	}
	
	public static short GetVer(byte[] buffer){
		short ver = (short)BitConverter.ToUInt32(buffer,ENU_PACKET_VER_OFFSET);
		return (short)IPAddress.NetworkToHostOrder(ver);	
	}
	
	public static long GetUID(byte[] buffer){
		long uid = (long)BitConverter.ToUInt64(buffer,ENU_PACKET_UID_OFFSET);
		return (long)IPAddress.NetworkToHostOrder(uid);	
	}
	
	/// <summary>
	/// This instance form returns the stored user ID cast to int, while the static form reads a
	/// long from a buffer.
	/// </summary>
	public virtual int GetUID(){
		return (int)m_uId;
	}

	public static long GetSID(byte[] buffer){
		long sid = (long)BitConverter.ToUInt64(buffer,ENU_PACKET_SID_OFFSET);
		return (long)IPAddress.NetworkToHostOrder(sid);	
	}

	public static short GetGWID(byte[] buffer){
		short gwid = (short)BitConverter.ToUInt16(buffer,ENU_PACKET_GWID_OFFSET);
		return (short)IPAddress.NetworkToHostOrder(gwid);
	}
	
	public static short GetNSID(byte[] buffer){
		short nsid = (short)BitConverter.ToUInt16(buffer,ENU_PACKET_NSID_OFFSET);
		return (short)IPAddress.NetworkToHostOrder(nsid);	
	}

	public static short GetWorkType(byte[] buffer){
		short wt = (short)BitConverter.ToUInt16(buffer,ENU_PACKET_WORKTYPE_OFFSET);
		return (short)IPAddress.NetworkToHostOrder(wt);	
	}


	/// <summary>
	/// Writes uSendLen in network order over the four bytes at offset 0, patching the length in a
	/// buffer that has already been built.
	/// </summary>
	public static void SetSendLen(byte[] buffer, int uLen, int uSendLen){
		int dwLen = uSendLen;
		dwLen = IPAddress.HostToNetworkOrder(dwLen);
		BitConverter.GetBytes(dwLen).CopyTo(buffer, ENU_PACKET_SIZE_OFFSET);
	}
	
	public static void SetCmd(byte[] buffer, short auCmd){
		short dwCmd = auCmd;
		dwCmd = IPAddress.HostToNetworkOrder(dwCmd);
		BitConverter.GetBytes(dwCmd).CopyTo(buffer, ENU_PACKET_CMD_OFFSET);
	}

	public static void SetWorkType(byte[] buffer, short auWorkType){
		short dwWorkType = auWorkType;
		dwWorkType = IPAddress.HostToNetworkOrder(dwWorkType);
		BitConverter.GetBytes(dwWorkType).CopyTo(buffer, ENU_PACKET_WORKTYPE_OFFSET);
	}

	public static void SetGwID(byte[] buffer, short uGwId){
		short dwGwId = uGwId;
		dwGwId = IPAddress.HostToNetworkOrder(dwGwId);
		BitConverter.GetBytes(dwGwId).CopyTo(buffer, ENU_PACKET_GWID_OFFSET);
	}

	/// <summary>
	/// Writes the fields in offset order. The ReadStream overload reads them back in the same
	/// order, so the two overloads must change together.
	/// </summary>
	public virtual void Serialize(WriteStream writeStream) {
		writeStream.Serialize(m_uLen);
		writeStream.Serialize(m_uCmd);
		writeStream.Serialize(m_uVer);
		writeStream.Serialize(m_uId);
		writeStream.Serialize(m_uSid);
		writeStream.Serialize(m_uGwId);
		writeStream.Serialize(m_uNSId);
		writeStream.Serialize(m_uWorkType);
		writeStream.Serialize(m_uRef);
	}
	
	public virtual void Serialize(ReadStream readStream) {
		m_uLen = readStream.Serialize(m_uLen);
		m_uCmd = readStream.Serialize(m_uCmd);
		m_uVer = readStream.Serialize(m_uVer);
		m_uId = readStream.Serialize(m_uId);
		m_uSid = readStream.Serialize(m_uSid);
		m_uGwId = readStream.Serialize(m_uGwId);
		m_uNSId = readStream.Serialize(m_uNSId);
		m_uWorkType = readStream.Serialize(m_uWorkType);
		m_uRef = readStream.Serialize(m_uRef);
	}
}
