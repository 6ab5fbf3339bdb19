/*
 * Lists the mails to delete as a repeated field of SimpleMailInfo messages under tag 1. Each entry
 * is written as a length-delimited embedded message, and an empty list writes nothing.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Req_DelMail")]
	public partial class Req_DelMail : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The list exists from construction and cannot be replaced, so fill it with Add.
		/// Deserializing into an instance that already has entries appends to them.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgClass.SimpleMailInfo> _delMails = new global::System.Collections.Generic.List<MsgClass.SimpleMailInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"delMails", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgClass.SimpleMailInfo> delMails
		{
			get { return _delMails; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
