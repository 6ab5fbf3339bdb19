/*
 * Carries a list of MailInfo entries as repeated protobuf field 1. It has the same shape as
 * Ans_PlayerMails but its own contract name.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_NotifyNewMail")]
	public partial class Ans_NotifyNewMail : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Get-only and never null, so callers fill it with Add. Each entry is written as its own
		/// length-prefixed field-1 record, in list order.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgClass.MailInfo> _mail = new global::System.Collections.Generic.List<MsgClass.MailInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"mail", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgClass.MailInfo> mail
		{
			get { return _mail; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
