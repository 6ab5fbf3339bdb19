/*
 * Pairs a signalType int (field 1, varint) with an optional embedded PositionInfo message (field
 * 2). Fields at their defaults are left off the wire.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Req_MiniMapSignal")]
	public partial class Req_MiniMapSignal : global::ProtoBuf.IExtensible
	{
		private int _signalType = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"signalType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int signalType
		{
			get { return _signalType; }
			set { _signalType = value; }
		}
		/// <summary>
		/// Starts as null, and a null positionInfo is not written. After deserialization it stays
		/// null unless field 2 was present, so readers need a null check before dereferencing it.
		/// </summary>
		private MsgClass.PositionInfo _positionInfo = null;
		/// <summary>
		/// Embedded messages are length-delimited: key 18, then the byte length of the serialized
		/// PositionInfo, then its bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"positionInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public MsgClass.PositionInfo positionInfo
		{
			get { return _positionInfo; }
			set { _positionInfo = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
