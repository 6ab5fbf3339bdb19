/*
 * Carries a list of GoodsInfo items as repeated protobuf field 1, and keeps unrecognized fields
 * through the extension object.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_NotifyShowGetGoods")]
	public partial class Ans_NotifyShowGetGoods : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Initialized empty and readonly, so goodsInfo can be enumerated without a null check. An
		/// empty list produces no bytes, and reading appends to this instance.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgClass.GoodsInfo> _goodsInfo = new global::System.Collections.Generic.List<MsgClass.GoodsInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"goodsInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgClass.GoodsInfo> goodsInfo
		{
			get { return _goodsInfo; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
