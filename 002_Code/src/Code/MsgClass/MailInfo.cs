/*
 * Carries one mail entry as a protobuf message for protobuf-net: eight scalar fields under tags 1
 * to 8 and a repeated list of MailAwardInfo under tag 9. Every scalar has a DefaultValue that
 * matches its field initializer. A field holding that default is left off the wire, and the
 * receiver's constructor restores the same value. Fields the receiver does not declare are kept in
 * the extension object instead of being dropped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MailInfo")]
	public partial class MailInfo : global::ProtoBuf.IExtensible
	{
		private int _mailID = default(int);
		/// <summary>
		/// Tag numbers, not property names, identify fields on the wire, so renumbering a member
		/// breaks decoding against any peer still using the old numbers. TwosComplement writes a
		/// plain varint, so a negative value costs ten bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"mailID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int mailID
		{
			get { return _mailID; }
			set { _mailID = value; }
		}
		private int _typeID = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"typeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int typeID
		{
			get { return _typeID; }
			set { _typeID = value; }
		}
		private int _status = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int status
		{
			get { return _status; }
			set { _status = value; }
		}
		/// <summary>
		/// An empty string equals the declared default and is not written, so a receiver cannot
		/// tell an empty senderName from an absent one.
		/// </summary>
		private string _senderName = "";
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"senderName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string senderName
		{
			get { return _senderName; }
			set { _senderName = value; }
		}
		private string _title = "";
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"title", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string title
		{
			get { return _title; }
			set { _title = value; }
		}
		private string _content = "";
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string content
		{
			get { return _content; }
			set { _content = value; }
		}
		private int _createTime = default(int);
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"createTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int createTime
		{
			get { return _createTime; }
			set { _createTime = value; }
		}
		private int _expireTime = default(int);
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"expireTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int expireTime
		{
			get { return _expireTime; }
			set { _expireTime = value; }
		}
		/// <summary>
		/// Read-only and created once, so deserialization appends each received element to this
		/// list rather than replacing it. Deserializing into a reused instance keeps the old
		/// entries, and an empty list writes nothing.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgClass.MailAwardInfo> _mailAwardInfo = new global::System.Collections.Generic.List<MsgClass.MailAwardInfo>();
		[global::ProtoBuf.ProtoMember(9, Name=@"mailAwardInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgClass.MailAwardInfo> mailAwardInfo
		{
			get { return _mailAwardInfo; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Lazily holds unknown fields for protobuf-net; with createIfMissing false it hands back
		/// whatever is stored, which may be nothing yet.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
