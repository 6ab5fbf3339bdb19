/*
 * Sends one int, isNextStage, as protobuf field 1. Because it is an int rather than a bool, any
 * value can be sent, and 0 is omitted from the wire.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Req_ConfirmNextStage")]
	public partial class Req_ConfirmNextStage : global::ProtoBuf.IExtensible
	{
		private int _isNextStage = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"isNextStage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int isNextStage
		{
			get { return _isNextStage; }
			set { _isNextStage = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
