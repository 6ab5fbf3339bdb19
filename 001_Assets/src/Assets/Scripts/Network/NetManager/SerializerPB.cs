/*
 * Turns a protobuf-net message object into bytes, using its runtime type, through a temporary
 * MemoryStream.
 */
using System.IO;
using ProtoBuf;

public static class SerializerPB
{
    public static byte[] MsgToBytes(object obj)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            Serializer.NonGeneric.Serialize(ms, obj);
            return ms.ToArray();
        }
    }
}
