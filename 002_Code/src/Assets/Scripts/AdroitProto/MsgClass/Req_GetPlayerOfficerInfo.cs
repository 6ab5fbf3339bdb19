/*
 * Request with no fields of its own; with an empty extension store it encodes to an empty protobuf
 * payload, and only that store can hold data read from the wire.
 */
using System;

using ProtoBuf;

namespace MsgClass
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Req_GetPlayerOfficerInfo")]
    public class Req_GetPlayerOfficerInfo : global::ProtoBuf.IExtensible
    {
        public Req_GetPlayerOfficerInfo() {}
        
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
