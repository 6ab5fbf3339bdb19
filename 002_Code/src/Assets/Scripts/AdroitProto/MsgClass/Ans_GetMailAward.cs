/*
 * Holds a reply that carries a list of mail summaries and a result code, which protobuf-net reads
 * and writes through the numbered ProtoMember attributes. Field numbers 1 and 2 identify each
 * value on the wire, so renumbering them breaks peers that use the current layout.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace MsgClass
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_GetMailAward")]
    public class Ans_GetMailAward : global::ProtoBuf.IExtensible
    {
        public Ans_GetMailAward() {}
        
        /// <summary>
        /// The list has no setter, so protobuf-net fills this same instance on read and appends one
        /// entry for each repeated field 1 it decodes.
        /// </summary>
        private readonly global::System.Collections.Generic.List<SimpleMailInfo> _awardMails = new global::System.Collections.Generic.List<SimpleMailInfo>();
        [global::ProtoBuf.ProtoMember(1, Name=@"awardMails", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<SimpleMailInfo> awardMails
        {
            get { return _awardMails; }
        }
  
		/// <summary>
		/// Optional with a default of 0, so a 0 code is never written, and a reader that gets no
		/// field 2 keeps the 0 set by this initializer.
		/// </summary>
		private int _retCode = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"retCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int retCode
        {
            get { return _retCode; }
            set { _retCode = value; }
        }
        /// <summary>
        /// Created lazily; it keeps fields with unknown numbers read from the wire so they are
        /// written back out again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
}
