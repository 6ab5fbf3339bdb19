/*
 * Combines one player's settlement data on tags 1 to 6: the seatID and dockID integers, an isMvp
 * flag, two nested messages (PlayerBattleData as battleInfo and SettleInfo as settleInfo) and a
 * repeated DropGoodsInfo list. The nested messages are serialized inside this one as
 * length-delimited fields, so a change in their field layout changes these bytes too.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerBattleSettle")]
	public partial class PlayerBattleSettle : global::ProtoBuf.IExtensible
	{
		private int _seatID = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"seatID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int seatID
		{
			get { return _seatID; }
			set { _seatID = value; }
		}
		private int _dockID = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"dockID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int dockID
		{
			get { return _dockID; }
			set { _dockID = value; }
		}
		/// <summary>
		/// A bool is written as a one-byte varint; false equals the default and is not sent, so
		/// only true appears on the wire.
		/// </summary>
		private bool _isMvp = default(bool);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"isMvp", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool isMvp
		{
			get { return _isMvp; }
			set { _isMvp = value; }
		}
		/// <summary>
		/// Both nested references default to null and are skipped when null; a receiver gets null,
		/// not an empty instance, for any that the sender did not set.
		/// </summary>
		private MsgClass.PlayerBattleData _battleInfo = null;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"battleInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public MsgClass.PlayerBattleData battleInfo
		{
			get { return _battleInfo; }
			set { _battleInfo = value; }
		}
		private MsgClass.SettleInfo _settleInfo = null;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"settleInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public MsgClass.SettleInfo settleInfo
		{
			get { return _settleInfo; }
			set { _settleInfo = value; }
		}
		/// <summary>
		/// Received DropGoodsInfo entries are appended in wire order to this fixed list; the
		/// property has no setter, so callers clear or fill it in place.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgClass.DropGoodsInfo> _dropGoodsInfos = new global::System.Collections.Generic.List<MsgClass.DropGoodsInfo>();
		[global::ProtoBuf.ProtoMember(6, Name=@"dropGoodsInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgClass.DropGoodsInfo> dropGoodsInfos
		{
			get { return _dropGoodsInfos; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
