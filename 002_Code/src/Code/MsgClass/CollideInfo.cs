/*
 * Pairs an int, seatID (field 1), with an int, changeHP (field 2), in a protobuf-net message.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CollideInfo")]
	public partial class CollideInfo : global::ProtoBuf.IExtensible
	{
		private int _seatID = default(int);
		/// <summary>
		/// A seatID of 0 is omitted on the wire and decodes back to 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"seatID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int seatID
		{
			get { return _seatID; }
			set { _seatID = value; }
		}
		private int _changeHP = default(int);
		/// <summary>
		/// An int here, unlike the float changeHP of Ans_ShipHPChange. A negative value is
		/// varint-encoded in ten bytes, while 0 is not written at all.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"changeHP", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int changeHP
		{
			get { return _changeHP; }
			set { _changeHP = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
