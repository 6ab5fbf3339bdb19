/*
 * Carries a reply holding a slot count, the officer records and an optional collection block,
 * mapped to protobuf fields 1 to 3. The officer entries and the collection block are message types
 * declared in this namespace and are nested on the wire.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace MsgClass
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_GetPlayerOfficerInfo")]
    public class Ans_GetPlayerOfficerInfo : global::ProtoBuf.IExtensible
    {
        public Ans_GetPlayerOfficerInfo() {}
        
		/// <summary>
		/// Required, so it is written on every serialization, even when it is 0.
		/// </summary>
		private int _officerSlotNum;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"officerSlotNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int officerSlotNum
        {
            get { return _officerSlotNum; }
            set { _officerSlotNum = value; }
        }
        /// <summary>
        /// A getter-only list that is filled in place on read; an empty list writes no field 2 at
        /// all.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PlayerOfficerInfo> _officerInfo = new global::System.Collections.Generic.List<PlayerOfficerInfo>();
        [global::ProtoBuf.ProtoMember(2, Name=@"officerInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PlayerOfficerInfo> officerInfo
        {
            get { return _officerInfo; }
        }
  
		/// <summary>
		/// Stays null when field 3 is absent, and a null value is not written, so readers must
		/// check for null before using it.
		/// </summary>
		private PlayerOfficerCollectionInfo _collectionInfo = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"collectionInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public PlayerOfficerCollectionInfo collectionInfo
        {
            get { return _collectionInfo; }
            set { _collectionInfo = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
