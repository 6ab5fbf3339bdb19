/*
 * Carries four optional floats (speed, turn, shootDis and focus) as protobuf fields 1 to 4.
 * protobuf-net writes each as a fixed four-byte value and skips any that equal 0.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ControlInfo")]
	public partial class ControlInfo : global::ProtoBuf.IExtensible
	{
		private float _speed = default(float);
		/// <summary>
		/// FixedSize means every nonzero float costs a tag byte plus four data bytes regardless of
		/// its magnitude, so 0.5 and 1e6 take the same space.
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
		private float _shootDis = default(float);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"shootDis", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float shootDis
		{
			get { return _shootDis; }
			set { _shootDis = value; }
		}
		private float _focus = default(float);
		/// <summary>
		/// Only an exact 0.0 is skipped, so a tiny nonzero value such as 1e-9 is still written and
		/// arrives unchanged.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"focus", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float focus
		{
			get { return _focus; }
			set { _focus = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
