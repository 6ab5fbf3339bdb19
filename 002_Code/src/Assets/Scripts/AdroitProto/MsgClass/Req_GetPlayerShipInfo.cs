/*
 * Request with no fields of its own; it serializes to an empty protobuf body and keeps
 * unrecognized fields only in its extension store.
 */
using System;
using ProtoBuf;

namespace MsgClass
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Req_GetPlayerShipInfo")]
    public class Req_GetPlayerShipInfo : global::ProtoBuf.IExtensible
    {
        public Req_GetPlayerShipInfo() {}
        
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
