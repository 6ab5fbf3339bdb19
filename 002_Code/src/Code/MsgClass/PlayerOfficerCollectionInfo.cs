/*
 * Holds two lists of integers as protobuf fields 1 and 2, forming a message nested optionally
 * inside the officer-list reply.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace MsgClass
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerOfficerCollectionInfo")]
    public class PlayerOfficerCollectionInfo : global::ProtoBuf.IExtensible
    {
        public PlayerOfficerCollectionInfo() {}
        
        /// <summary>
        /// A repeated int32 field that is not packed, so each entry costs a tag plus a varint; the
        /// getter-only list is filled in place on read.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _collection = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(1, Name=@"collection", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> collection
        {
            get { return _collection; }
        }
  
        /// <summary>
        /// The two lists are independent, and a value may appear in both or in neither, because
        /// this class does not relate them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _newCollection = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(2, Name=@"newCollection", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> newCollection
        {
            get { return _newCollection; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
