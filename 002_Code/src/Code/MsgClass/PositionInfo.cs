/*
 * Carries a position (posX, posY, posZ) and a single rotation angle, rotY, as four float fields on
 * tags 1 to 4 of a protobuf message.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PositionInfo")]
	public partial class PositionInfo : global::ProtoBuf.IExtensible
	{
		private float _posX = default(float);
		/// <summary>
		/// A FixedSize float takes four bytes plus one tag byte, so a fully set position encodes to
		/// 20 bytes. Each value equal to 0.0f is skipped, so a position at the origin with rotY 0
		/// encodes to nothing.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"posX", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float posX
		{
			get { return _posX; }
			set { _posX = value; }
		}
		private float _posY = default(float);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"posY", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float posY
		{
			get { return _posY; }
			set { _posY = value; }
		}
		private float _posZ = default(float);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"posZ", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float posZ
		{
			get { return _posZ; }
			set { _posZ = value; }
		}
		/// <summary>
		/// Only the Y rotation is carried; the message has no fields for other rotation axes.
		/// </summary>
		private float _rotY = default(float);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"rotY", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float rotY
		{
			get { return _rotY; }
			set { _rotY = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
