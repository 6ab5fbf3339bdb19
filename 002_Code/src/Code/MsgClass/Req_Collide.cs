/*
 * Reports a contact between two seats as four int fields and two float fields, tags 1 to 6. The
 * ints go as varints and the speeds as fixed 4-byte floats. Any field at its default of 0 is not
 * written.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Req_Collide")]
	public partial class Req_Collide : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The shooter and target seat and part IDs are four independent signed ints. None of them
		/// is checked against another here.
		/// </summary>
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
		private int _shooterPartID = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"shooterPartID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int shooterPartID
		{
			get { return _shooterPartID; }
			set { _shooterPartID = value; }
		}
		private int _targetPartID = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"targetPartID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int targetPartID
		{
			get { return _targetPartID; }
			set { _targetPartID = value; }
		}
		private float _shooterSpeed = default(float);
		/// <summary>
		/// FixedSize writes the float as 4 raw bytes after key 45. A value such as 12.5 takes five
		/// bytes in total, whatever its magnitude.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"shooterSpeed", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float shooterSpeed
		{
			get { return _shooterSpeed; }
			set { _shooterSpeed = value; }
		}
		/// <summary>
		/// A speed of exactly 0 matches DefaultValue and is skipped, so a zero speed reads back the
		/// same as an unset one.
		/// </summary>
		private float _targetSpeed = default(float);
		/// <summary>
		/// Field 6 is written as key 53 followed by four bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"targetSpeed", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float targetSpeed
		{
			get { return _targetSpeed; }
			set { _targetSpeed = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
