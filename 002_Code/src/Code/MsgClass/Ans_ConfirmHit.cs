/*
 * Protobuf message with shooterSeatID and targetSeatID ints, fields 1 and 2, and two repeated int
 * lists, partHP and shipHP, fields 3 and 4.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_ConfirmHit")]
	public partial class Ans_ConfirmHit : global::ProtoBuf.IExtensible
	{
		private int _shooterSeatID = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"shooterSeatID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int shooterSeatID
		{
			get { return _shooterSeatID; }
			set { _shooterSeatID = value; }
		}
		private int _targetSeatID = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"targetSeatID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int targetSeatID
		{
			get { return _targetSeatID; }
			set { _targetSeatID = value; }
		}
		/// <summary>
		/// partHP and shipHP are not packed, so each element carries its own tag. A list of 4
		/// values is written as 4 separate tag-and-varint entries.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _partHP = new global::System.Collections.Generic.List<int>();
		/// <summary>
		/// Entries decode back in the order they were written, so each element keeps its position
		/// in the list between sender and receiver.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, Name=@"partHP", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> partHP
		{
			get { return _partHP; }
		}
		private readonly global::System.Collections.Generic.List<int> _shipHP = new global::System.Collections.Generic.List<int>();
		/// <summary>
		/// Fields 3 and 4 are separate lists, and nothing in this class ties their lengths
		/// together.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, Name=@"shipHP", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> shipHP
		{
			get { return _shipHP; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
