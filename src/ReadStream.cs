/*
 * Decodes big-endian values from a received byte buffer in order from the start. Each Serialize
 * overload uses its argument only to pick the type, or the string object to fill. It claims its
 * bytes through Take and returns the decoded value. A read past the readable length throws.
 */
using System;
using System.Net;

/************************************************************************
 * 读包: every number in network byte order; "x = readStream.Serialize(x)"
 */
[Serializable]
public class ReadStream
{
	private byte[] _buf;
	private uint _len;
	private int _pos;

	public ReadStream(byte[] buf, uint len)
	{
		_buf = buf;
		// A len larger than the buffer is clamped to it; for example, len 100 with a 64-byte
		// buffer allows 64 bytes.
		_len = Math.Min(len, (uint)buf.Length);
		_pos = 0;
	}

	private int Take(int count)
	{
		// The check comes before _pos moves, so a failed read leaves the position unchanged; for
		// example, with _len 6 and _pos 4, reading a 4-byte int throws.
		if (_pos + count > _len)
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		int at = _pos;
		_pos += count;
		return at;
	}

	public virtual byte Serialize(byte value)
	{
		return _buf[Take(1)];
	}

	// a count checked against its bound
	public virtual byte Serialize(byte value, byte max)
	{
		byte count = Serialize(value);
		if (count > max)
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		return count;
	}

	public virtual bool Serialize(bool value)
	{
		return _buf[Take(1)] != 0;
	}

	public virtual short Serialize(short value)
	{
		return IPAddress.NetworkToHostOrder(BitConverter.ToInt16(_buf, Take(2)));
	}

	public virtual int Serialize(int value)
	{
		return IPAddress.NetworkToHostOrder(BitConverter.ToInt32(_buf, Take(4)));
	}

	public virtual long Serialize(long value)
	{
		return IPAddress.NetworkToHostOrder(BitConverter.ToInt64(_buf, Take(8)));
	}

	public virtual float Serialize(float value)
	{
		// The float's 4 bit-pattern bytes are read as an int, which swaps them to host order.
		// GetBytes and ToSingle then reinterpret those bits with no numeric conversion.
		return BitConverter.ToSingle(BitConverter.GetBytes(Serialize(0)), 0);
	}

	public virtual DATA_STRING Serialize(DATA_STRING value)
	{
		byte[] raw = new byte[value.GetMaxLen()];
		Array.Copy(_buf, Take(raw.Length), raw, 0, raw.Length);
		value.SetRaw(raw);
		return value;
	}

	public virtual VAR_DATA_STRING Serialize(VAR_DATA_STRING value)
	{
		// A signed 16-bit length prefix precedes the bytes. A negative value makes the array
		// allocation throw before any bytes are consumed.
		short len = Serialize((short)0);
		byte[] data = new byte[len];
		Array.Copy(_buf, Take(len), data, 0, len);
		value.SetData(data, len);
		return value;
	}
}
