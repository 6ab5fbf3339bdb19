/*
 * Holds an error code and optional error text as protobuf fields 1 and 2, laid out the same way as
 * the generic reply.
 */
using System;
using ProtoBuf;

namespace MsgClass
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ErrorMes")]
    public class ErrorMes : global::ProtoBuf.IExtensible
    {
        public ErrorMes() {}
        
		/// <summary>
		/// Required, so the code is always on the wire, including 0.
		/// </summary>
		private int _errorCode;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }
		/// <summary>
		/// The empty-string initializer matches the DefaultValue attribute, so absent text and
		/// empty text read back alike after a round trip.
		/// </summary>
		private string _errorMsg = string.Empty;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"errorMsg", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string errorMsg
        {
            get { return _errorMsg; }
            set { _errorMsg = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
}
