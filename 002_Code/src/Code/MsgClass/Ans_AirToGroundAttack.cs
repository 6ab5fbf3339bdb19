/*
 * Protobuf message with a shooter seat and set ID, a nested PositionInfo, hitID, planeWeaponCount
 * and randomID as fields 1 to 6. The int fields are optional varints defaulting to 0. positionInfo
 * is an embedded message that stays null unless it is set or read from the wire.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_AirToGroundAttack")]
	public partial class Ans_AirToGroundAttack : global::ProtoBuf.IExtensible
	{
		private int _shooterSeatID = default(int);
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
		/// <summary>
		/// A null positionInfo is not written, and a message without field 3 leaves it null, so
		/// readers must check it before use.
		/// </summary>
		private MsgClass.PositionInfo _positionInfo = null;
		/// <summary>
		/// DataFormat.Default on a class-typed member encodes it as a length-prefixed embedded
		/// message.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"positionInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public MsgClass.PositionInfo positionInfo
		{
			get { return _positionInfo; }
			set { _positionInfo = value; }
		}
		private int _hitID = default(int);
		/// <summary>
		/// Like the other ints, a hitID equal to 0 is omitted and reads back as 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"hitID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int hitID
		{
			get { return _hitID; }
			set { _hitID = value; }
		}
		private int _planeWeaponCount = default(int);
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"planeWeaponCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int planeWeaponCount
		{
			get { return _planeWeaponCount; }
			set { _planeWeaponCount = value; }
		}
		private int _randomID = default(int);
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"randomID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int randomID
		{
			get { return _randomID; }
			set { _randomID = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Stores field numbers this class does not declare, so they are written back out
		/// unchanged.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
