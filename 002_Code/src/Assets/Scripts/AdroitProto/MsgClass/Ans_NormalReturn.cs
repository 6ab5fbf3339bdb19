/*
 * Generic reply that holds a result code and an optional message text, mapped to protobuf fields 1
 * and 2.
 */
using System;

using ProtoBuf;

namespace MsgClass
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_NormalReturn")]
    public class Ans_NormalReturn : global::ProtoBuf.IExtensible
    {
        public Ans_NormalReturn() {}
		/// <summary>
		/// Required field 1, written on every serialization even when 0, unlike the optional
		/// retCode in the mail reply.
		/// </summary>
		private int _retCode;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"retCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int retCode
        {
            get { return _retCode; }
            set { _retCode = value; }
        }
		/// <summary>
		/// Starts as an empty string, matching the DefaultValue attribute, so an empty message is
		/// not written and a missing field reads back as empty, not null.
		/// </summary>
		private string _retMsg = string.Empty;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"retMsg", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string retMsg
        {
            get { return _retMsg; }
            set { _retMsg = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
}
