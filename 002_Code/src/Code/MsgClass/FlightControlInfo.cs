/*
 * Carries four optional floats (speed, turn, height and climbRate) as protobuf fields 1 to 4.
 * Fields 1 and 2 follow the same layout as ControlInfo, but this is a separate contract.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"FlightControlInfo")]
	public partial class FlightControlInfo : global::ProtoBuf.IExtensible
	{
		private float _speed = default(float);
		/// <summary>
		/// Each nonzero float is written as a tag plus four fixed bytes. An exact 0.0 is skipped
		/// and decodes back to 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"speed", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float speed
		{
			get { return _speed; }
			set { _speed = value; }
		}
		private float _turn = default(float);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"turn", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float turn
		{
			get { return _turn; }
			set { _turn = value; }
		}
		private float _height = default(float);
		/// <summary>
		/// height has no setter checks, so negative or very large values pass through unchanged.
		/// They round-trip exactly, since the four bytes are the float's own bits.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"height", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float height
		{
			get { return _height; }
			set { _height = value; }
		}
		private float _climbRate = default(float);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"climbRate", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float climbRate
		{
			get { return _climbRate; }
			set { _climbRate = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
