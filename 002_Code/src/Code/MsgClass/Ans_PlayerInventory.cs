/*
 * Carries a player's inventory as two independent repeated lists: slot records in field 1 and
 * goods records in field 2. This type does not link the two lists to each other.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_PlayerInventory")]
	public partial class Ans_PlayerInventory : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Readonly and never null. Reading into an existing instance appends to the list and does
		/// not clear it first, so reusing one object for several reads piles up entries.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgClass.PlayerGoodsSlotInfo> _playerGoodsSlotInfo = new global::System.Collections.Generic.List<MsgClass.PlayerGoodsSlotInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"playerGoodsSlotInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgClass.PlayerGoodsSlotInfo> playerGoodsSlotInfo
		{
			get { return _playerGoodsSlotInfo; }
		}
		/// <summary>
		/// Appends when read, just like the slot list, and an empty list writes no bytes.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgClass.PlayerGoodsInfo> _playerGoodsInfo = new global::System.Collections.Generic.List<MsgClass.PlayerGoodsInfo>();
		[global::ProtoBuf.ProtoMember(2, Name=@"playerGoodsInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgClass.PlayerGoodsInfo> playerGoodsInfo
		{
			get { return _playerGoodsInfo; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
