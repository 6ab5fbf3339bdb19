/*
 * Carries one targetSeatID as protobuf field 1, a varint omitted when 0. extensionObject keeps
 * fields this contract does not declare so they are written back out on serialization.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Req_ReceiveOtherInfoOk")]
	public partial class Req_ReceiveOtherInfoOk : global::ProtoBuf.IExtensible
	{
		private int _targetSeatID = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"targetSeatID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int targetSeatID
		{
			get { return _targetSeatID; }
			set { _targetSeatID = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
