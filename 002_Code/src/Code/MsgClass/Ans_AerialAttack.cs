/*
 * Protobuf message with six optional ints as fields 1 to 6: a shooter seat and set ID, a target
 * seat and set ID, curPlaneCount and curPlaneHp. Each is a TwosComplement varint whose default is
 * 0, so zeros are not sent. Unknown fields are held in the extension slot.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_AerialAttack")]
	public partial class Ans_AerialAttack : global::ProtoBuf.IExtensible
	{
		private int _shooterSeatID = default(int);
		/// <summary>
		/// Field numbers, not property names, identify values on the wire. Renumbering any of 1 to
		/// 6 breaks compatibility with peers that use the old numbers.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"shooterSeatID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int shooterSeatID
		{
			get { return _shooterSeatID; }
			set { _shooterSeatID = value; }
		}
		private int _shooterSetID = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"shooterSetID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int shooterSetID
		{
			get { return _shooterSetID; }
			set { _shooterSetID = value; }
		}
		private int _targetSeatID = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"targetSeatID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int targetSeatID
		{
			get { return _targetSeatID; }
			set { _targetSeatID = value; }
		}
		private int _targetSetID = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"targetSetID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int targetSetID
		{
			get { return _targetSetID; }
			set { _targetSetID = value; }
		}
		private int _curPlaneCount = default(int);
		/// <summary>
		/// TwosComplement writes a negative int as a ten-byte varint, so a negative count costs ten
		/// bytes where a count of 5 costs one.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"curPlaneCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int curPlaneCount
		{
			get { return _curPlaneCount; }
			set { _curPlaneCount = value; }
		}
		private int _curPlaneHp = default(int);
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"curPlaneHp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int curPlaneHp
		{
			get { return _curPlaneHp; }
			set { _curPlaneHp = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Explicit interface method that protobuf-net calls to get, or lazily create, the store
		/// for unrecognized fields.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
