/*
 * Defines a protobuf-net message with two integer fields and one nested PlaneSyncInfo message. The
 * serializer reads and writes the properties by their tag numbers. Tags it does not recognise are
 * kept in the extension object.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Req_SyncPlane")]
	public partial class Req_SyncPlane : global::ProtoBuf.IExtensible
	{
		private int _seatID = default(int);
		/// <summary>
		/// Written as a varint, so 1 takes one byte on the wire and any negative value takes ten.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"seatID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int seatID
		{
			get { return _seatID; }
			set { _seatID = value; }
		}
		private int _setID = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"setID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int setID
		{
			get { return _setID; }
			set { _setID = value; }
		}
		/// <summary>
		/// Null by default, and a null value is left off the wire. A message without tag 3
		/// deserializes with planeSyncInfo still null, so readers must check it.
		/// </summary>
		private MsgClass.PlaneSyncInfo _planeSyncInfo = null;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"planeSyncInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public MsgClass.PlaneSyncInfo planeSyncInfo
		{
			get { return _planeSyncInfo; }
			set { _planeSyncInfo = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
