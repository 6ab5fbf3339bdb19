/*
 * A protobuf-net message that nests two other messages, PositionInfo at tag 1 and ControlInfo at
 * tag 2, each written length-delimited.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SyncInfo")]
	public partial class SyncInfo : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Null is not written, and a message without tag 1 leaves this null, so readers must test
		/// both members before use.
		/// </summary>
		private MsgClass.PositionInfo _positionInfo = null;
		/// <summary>
		/// Written as a length-prefixed nested message under key byte 10 (tag 1 × 8 + wire type 2).
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"positionInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public MsgClass.PositionInfo positionInfo
		{
			get { return _positionInfo; }
			set { _positionInfo = value; }
		}
		private MsgClass.ControlInfo _controlInfo = null;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"controlInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public MsgClass.ControlInfo controlInfo
		{
			get { return _controlInfo; }
			set { _controlInfo = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
