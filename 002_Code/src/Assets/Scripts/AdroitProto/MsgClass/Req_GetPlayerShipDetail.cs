/*
 * Request that names one dock by a single required protobuf integer in field 1.
 */
using System;
using ProtoBuf;

namespace MsgClass
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Req_GetPlayerShipDetail")]
    public class Req_GetPlayerShipDetail : global::ProtoBuf.IExtensible
    {
        public Req_GetPlayerShipDetail() {}
        
        /// <summary>
        /// Required, so the dock ID is written even when it is 0; it corresponds to the dock field
        /// that the detail reply returns.
        /// </summary>
        private int _dockID;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dockID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int dockID
        {
            get { return _dockID; }
            set { _dockID = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
