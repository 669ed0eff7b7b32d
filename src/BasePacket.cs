using System;

/************************************************************************
 * 所有包的根类型: ProtocolHead derives from it
 */
[Serializable]
public class BasePacket
{
}
