using System;

/************************************************************************
 * 定长字符串: on the wire it takes exactly its maximum length, zero-padded
 */
[Serializable]
public class DATA_STRING
{
	private byte[] _data;
	private short _len;

	public DATA_STRING(int maxLen)
	{
		_data = new byte[maxLen];
		_len = 0;
	}

	public virtual void SetData(byte[] data, short len)
	{
		_len = (short)Math.Min(Math.Min((int)len, data.Length), _data.Length);
		Array.Clear(_data, 0, _data.Length);
		Array.Copy(data, 0, _data, 0, _len);
	}

	public virtual byte[] GetData()
	{
		byte[] result = new byte[_len];
		Array.Copy(_data, 0, result, 0, _len);
		return result;
	}

	public virtual int GetMaxLen()
	{
		return _data.Length;
	}

	// the raw field as it is sent
	public virtual byte[] GetRaw()
	{
		return _data;
	}

	// the length ends at the first zero byte
	public virtual void SetRaw(byte[] raw)
	{
		Array.Copy(raw, 0, _data, 0, _data.Length);
		_len = (short)Array.IndexOf(_data, (byte)0);
		if (_len < 0)
			_len = (short)_data.Length;
	}
}
