/*
 * Sends one int, option, as a varint under protobuf field 1. 0 is the default and is not written,
 * so an unset value and 0 look the same to a reader.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Req_JoinChatChannel")]
	public partial class Req_JoinChatChannel : global::ProtoBuf.IExtensible
	{
		private int _option = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"option", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int option
		{
			get { return _option; }
			set { _option = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
