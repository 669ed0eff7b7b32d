/*
 * Writes numbers and strings into a caller-supplied buffer in network byte order and advances a
 * write position that GetLen reports; the bytes written so far are the front of GetBuf. Every
 * write goes through Put, which throws before copying anything if the write would pass the limit.
 */
using System;
using System.Net;

/************************************************************************
 * 写包: every number in network byte order
 */
[Serializable]
public class WriteStream
{
	private byte[] _buf;
	private uint _maxLen;
	private int _len;

	public WriteStream(byte[] buf, uint maxLen)
	{
		_buf = buf;
		// The limit never exceeds the array, so Put cannot write past buf even when maxLen is
		// larger.
		_maxLen = Math.Min(maxLen, (uint)buf.Length);
		_len = 0;
	}

	public virtual byte[] GetBuf()
	{
		return _buf;
	}

	public virtual int GetLen()
	{
		return _len;
	}

	private void Put(byte[] data, int count)
	{
		if (_len + count > _maxLen)
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		Array.Copy(data, 0, _buf, _len, count);
		_len += count;
	}

	public virtual void Serialize(byte value)
	{
		Put(new byte[]{ value }, 1);
	}

	public virtual void Serialize(bool value)
	{
		Serialize((byte)(value ? 1 : 0));
	}

	public virtual void Serialize(short value)
	{
		Put(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(value)), 2);
	}

	public virtual void Serialize(int value)
	{
		Put(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(value)), 4);
	}

	public virtual void Serialize(long value)
	{
		Put(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(value)), 8);
	}

	public virtual void Serialize(float value)
	{
		// The float's four IEEE bytes are read as an int, so they get the same byte order as an
		// int.
		Serialize(BitConverter.ToInt32(BitConverter.GetBytes(value), 0));
	}

	// a count checked against its bound
	public virtual void Serialize(short value, short max)
	{
		if (value > max)
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		Serialize(value);
	}

	// raw bytes, as many as the array holds
	public virtual void Serialize(byte[] data)
	{
		Put(data, data.Length);
	}

	public virtual void Serialize(DATA_STRING value)
	{
		// Writes the fixed maximum length, so this field always takes GetMaxLen bytes.
		Put(value.GetRaw(), value.GetMaxLen());
	}

	public virtual void Serialize(VAR_DATA_STRING value)
	{
		byte[] data = value.GetData();
		Serialize((short)data.Length);
		Put(data, data.Length);
	}
}
