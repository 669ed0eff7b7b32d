using System;

/************************************************************************
 * 变长字符串: on the wire a 2-byte length, then the bytes
 */
[Serializable]
public class VAR_DATA_STRING
{
	private byte[] _data = new byte[0];

	public virtual void SetData(byte[] data, short len)
	{
		_data = new byte[Math.Min((int)len, data.Length)];
		Array.Copy(data, 0, _data, 0, _data.Length);
	}

	public virtual byte[] GetData()
	{
		return _data;
	}
}
