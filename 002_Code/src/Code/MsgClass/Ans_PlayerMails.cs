/*
 * Returns a list of MailInfo as repeated protobuf field 1. It is shaped like Ans_NotifyNewMail,
 * but the member is named mails.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_PlayerMails")]
	public partial class Ans_PlayerMails : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Never null. The list is written in its stored order, one length-prefixed field-1 record
		/// per mail, and an empty list writes nothing.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgClass.MailInfo> _mails = new global::System.Collections.Generic.List<MsgClass.MailInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"mails", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgClass.MailInfo> mails
		{
			get { return _mails; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
