/*
 * Three optional int fields, numbered 1 to 3, make up this protobuf-net message. All default to 0
 * and are left off the wire when 0.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_ReplenishmentStatus")]
	public partial class Ans_ReplenishmentStatus : global::ProtoBuf.IExtensible
	{
		private int _seatID = default(int);
		/// <summary>
		/// The field numbers, not the property names, identify values on the wire. Renumbering
		/// breaks compatibility with the peer, while renaming does not.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"seatID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int seatID
		{
			get { return _seatID; }
			set { _seatID = value; }
		}
		private int _replenishmentStatus = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"replenishmentStatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int replenishmentStatus
		{
			get { return _replenishmentStatus; }
			set { _replenishmentStatus = value; }
		}
		private int _replenishmentEndTime = default(int);
		/// <summary>
		/// Fields may arrive in any order because protobuf-net matches each by its number. Field 3
		/// can be set while fields 1 and 2 stay 0 when the sender omitted them.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"replenishmentEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int replenishmentEndTime
		{
			get { return _replenishmentEndTime; }
			set { _replenishmentEndTime = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
