/*
 * Wraps a reply that lists ship summaries in a single repeated protobuf field numbered 1, together
 * with an extension store for unrecognized fields.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace MsgClass
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_GetPlayerShipInfo")]
    public class Ans_GetPlayerShipInfo : global::ProtoBuf.IExtensible
    {
        public Ans_GetPlayerShipInfo() {}
        
        /// <summary>
        /// Getter-only and initialized, so an empty reply gives an empty list rather than null, and
        /// callers can iterate it directly.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PlayerShipInfo> _playerShipInfos = new global::System.Collections.Generic.List<PlayerShipInfo>();
        [global::ProtoBuf.ProtoMember(1, Name=@"playerShipInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PlayerShipInfo> playerShipInfos
        {
            get { return _playerShipInfos; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
