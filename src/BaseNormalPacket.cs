/*
 * Base for request and response packets: it stamps the packet's command code into the head, writes
 * or reads the ProtocolHead fields, then dispatches to the subclass's Serialize for the body,
 * which each subclass must override.
 */
using System;

/************************************************************************
 * 底层包
 */
[Serializable]
public class BaseNormalPacket : ProtocolHead
{
	public short ENU_PACKET_TYPE;

	protected BaseNormalPacket(short cmdType)
	{
		ENU_PACKET_TYPE = cmdType;
	}
	public virtual void BaseSerialize(WriteStream writeStream)
	{
		// The code is copied just before the head is written, so the head carries the code given
		// to the constructor.
		this.m_uCmd = ENU_PACKET_TYPE;
		base.Serialize(writeStream);
		this.Serialize(writeStream);
	}
	//不实现自己的Serialize方法，在子类中实现
	public override void Serialize(WriteStream writeStream)
	{
		throw new System.Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);

	}
	public virtual void BaseSerialize(ReadStream readStream)
	{
		this.m_uCmd = ENU_PACKET_TYPE;
		base.Serialize(readStream);
		this.Serialize(readStream);
	}

	//暂时当成抽象方法来做，不在本级做serialize方法
	public override void Serialize(ReadStream readStream)
	{
		throw new System.Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
	}


}
