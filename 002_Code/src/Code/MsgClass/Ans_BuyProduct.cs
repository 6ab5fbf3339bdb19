/*
 * Protobuf message holding one optional int, retCode, as varint field 1. Unknown fields go to the
 * extension slot.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_BuyProduct")]
	public partial class Ans_BuyProduct : global::ProtoBuf.IExtensible
	{
		private int _retCode = default(int);
		/// <summary>
		/// A retCode of 0 is not written because it equals the default, and a missing field reads
		/// back as 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"retCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int retCode
		{
			get { return _retCode; }
			set { _retCode = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
