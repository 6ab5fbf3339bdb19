/*
 * Carries one integer, goodsType, as a protobuf message: protobuf-net writes it as a varint under
 * field 1. The extension object keeps any fields this class does not declare.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Req_ArrangeInventory")]
	public partial class Req_ArrangeInventory : global::ProtoBuf.IExtensible
	{
		private int _goodsType = default(int);
		/// <summary>
		/// The member is optional and its default is 0, so a goodsType of 0 is not written. A
		/// reader gets 0 either way.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"goodsType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int goodsType
		{
			get { return _goodsType; }
			set { _goodsType = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
