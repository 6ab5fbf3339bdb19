/*
 * A protobuf-net message row of four optional int fields, id, count, counter and status, tagged 1
 * to 4. Values are written as plain varints, so a negative number takes ten bytes. Each field
 * defaults to 0, and protobuf-net leaves a field equal to that default out when serializing.
 * Unknown fields read from the wire are kept in the extension object, so they survive a read
 * followed by a write.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AchieveRow")]
	public partial class AchieveRow : global::ProtoBuf.IExtensible
	{
		private int _id = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
		private int _count = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int count
		{
			get { return _count; }
			set { _count = value; }
		}
		private int _counter = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"counter", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int counter
		{
			get { return _counter; }
			set { _counter = value; }
		}
		private int _status = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int status
		{
			get { return _status; }
			set { _status = value; }
		}
		/// <summary>
		/// Created only when GetExtensionObject is called with createIfMissing true; it stays null
		/// until then.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
