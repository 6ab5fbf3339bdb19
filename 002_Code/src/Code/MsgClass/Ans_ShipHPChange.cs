/*
 * Combines an int seatID, two repeated int lists (partHP and shipHP), a float changeHP and an int
 * debuffType into one protobuf-net message. The lists are filled in place on decode, and the
 * scalars are skipped when they hold their defaults.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_ShipHPChange")]
	public partial class Ans_ShipHPChange : global::ProtoBuf.IExtensible
	{
		private int _seatID = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"seatID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int seatID
		{
			get { return _seatID; }
			set { _seatID = value; }
		}
		private readonly global::System.Collections.Generic.List<int> _partHP = new global::System.Collections.Generic.List<int>();
		/// <summary>
		/// Written unpacked, one field-2 entry per element. The list keeps the order the sender
		/// used, so index positions carry over unchanged.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, Name=@"partHP", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> partHP
		{
			get { return _partHP; }
		}
		private readonly global::System.Collections.Generic.List<int> _shipHP = new global::System.Collections.Generic.List<int>();
		/// <summary>
		/// Independent of partHP: nothing in this class ties the two list lengths together, so a
		/// reader cannot assume they match.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, Name=@"shipHP", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> shipHP
		{
			get { return _shipHP; }
		}
		private float _changeHP = default(float);
		/// <summary>
		/// FixedSize stores the float as four bytes. A value of 0.0 is the default and is omitted.
		/// The same property is an int in CollideInfo.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"changeHP", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float changeHP
		{
			get { return _changeHP; }
			set { _changeHP = value; }
		}
		private int _debuffType = default(int);
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"debuffType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int debuffType
		{
			get { return _debuffType; }
			set { _debuffType = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
