/*
 * Request carrying a required dock ID and a list of armor integers as protobuf fields 1 and 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace MsgClass
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Req_ModifyArmor")]
    public class Req_ModifyArmor : global::ProtoBuf.IExtensible
    {
        public Req_ModifyArmor() {}
        
		private int _dockID;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dockID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int dockID
        {
            get { return _dockID; }
            set { _dockID = value; }
        }
        /// <summary>
        /// The list has no setter, so callers add values to this instance. It is not packed, so
        /// each value is written as its own field-2 entry; list order is kept on the wire, and an
        /// empty list sends no field 2 at all.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _armorValues = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(2, Name=@"armorValues", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> armorValues
        {
            get { return _armorValues; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
