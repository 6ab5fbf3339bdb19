/*
 * Protobuf message that carries a list of MsgClass.PlayerGoodsInfo as repeated field 1, with each
 * item encoded as an embedded message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_ArrangeInventory")]
	public partial class Ans_ArrangeInventory : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The list is readonly and getter-only, so deserialization adds to it. An empty list
		/// writes nothing and reads back empty, never null.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgClass.PlayerGoodsInfo> _playerGoodsInfo = new global::System.Collections.Generic.List<MsgClass.PlayerGoodsInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"playerGoodsInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgClass.PlayerGoodsInfo> playerGoodsInfo
		{
			get { return _playerGoodsInfo; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
