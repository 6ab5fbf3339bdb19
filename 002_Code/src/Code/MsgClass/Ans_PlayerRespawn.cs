/*
 * Carries a respawn for one seat. It holds the seat, player and owner-seat IDs and a status as
 * varint fields 1 to 4, a nested SyncInfo in field 5, and hit-point lists in fields 6 and 7. It
 * repeats some of Ans_PlayerBattleInfo's fields under different tag numbers, so bytes of one
 * message cannot be read as the other.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_PlayerRespawn")]
	public partial class Ans_PlayerRespawn : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// seatID is tag 1 here but tag 3 in Ans_PlayerBattleInfo. The default 0 is left out.
		/// </summary>
		private int _seatID = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"seatID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int seatID
		{
			get { return _seatID; }
			set { _seatID = value; }
		}
		private int _playerID = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"playerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int playerID
		{
			get { return _playerID; }
			set { _playerID = value; }
		}
		private int _ownerSeatID = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"ownerSeatID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int ownerSeatID
		{
			get { return _ownerSeatID; }
			set { _ownerSeatID = value; }
		}
		/// <summary>
		/// Any int is stored as given, and 0 is left off the wire.
		/// </summary>
		private int _status = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int status
		{
			get { return _status; }
			set { _status = value; }
		}
		/// <summary>
		/// Null unless set and left out when null, so a reader must check syncInfo before using it.
		/// </summary>
		private MsgClass.SyncInfo _syncInfo = null;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"syncInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public MsgClass.SyncInfo syncInfo
		{
			get { return _syncInfo; }
			set { _syncInfo = value; }
		}
		/// <summary>
		/// Not packed, so each value carries its own one-byte field-6 key. Four values below 128
		/// cost eight bytes.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _partHP = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(6, Name=@"partHP", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> partHP
		{
			get { return _partHP; }
		}
		/// <summary>
		/// Independent of partHP in length and order; an empty list writes nothing.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _shipHP = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(7, Name=@"shipHP", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> shipHP
		{
			get { return _shipHP; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
