/*
 * Protobuf message for one chat entry: channel, fromPlayerID and msgType ints plus fromPlayerName,
 * msg and msgParam strings, as fields 1 to 6. Strings are UTF-8 and length-prefixed, ints are
 * varints, and any value equal to its declared default is not written.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_Chat")]
	public partial class Ans_Chat : global::ProtoBuf.IExtensible
	{
		private int _channel = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"channel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int channel
		{
			get { return _channel; }
			set { _channel = value; }
		}
		private int _fromPlayerID = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"fromPlayerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int fromPlayerID
		{
			get { return _fromPlayerID; }
			set { _fromPlayerID = value; }
		}
		/// <summary>
		/// The field initializer and DefaultValue agree, so an omitted string reads back as the
		/// same initial value it started with rather than null.
		/// </summary>
		private string _fromPlayerName = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"fromPlayerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string fromPlayerName
		{
			get { return _fromPlayerName; }
			set { _fromPlayerName = value; }
		}
		/// <summary>
		/// msg is field 4. Its length prefix is a varint, so a body under 128 bytes costs one
		/// prefix byte.
		/// </summary>
		private string _msg = "";
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string msg
		{
			get { return _msg; }
			set { _msg = value; }
		}
		private int _msgType = default(int);
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"msgType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int msgType
		{
			get { return _msgType; }
			set { _msgType = value; }
		}
		private string _msgParam = "";
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"msgParam", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string msgParam
		{
			get { return _msgParam; }
			set { _msgParam = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Unknown fields read from a sender that declares more fields are kept here and re-emitted
		/// on write.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
