/*
 * Lists the mails to mark as read as repeated SimpleMailInfo entries under tag 1. Each entry is an
 * embedded message, and an empty list sends no bytes.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Req_ReadMails")]
	public partial class Req_ReadMails : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The message owns this read-only list, so use Add. Deserializing into an instance that
		/// already has entries appends to them.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgClass.SimpleMailInfo> _readMails = new global::System.Collections.Generic.List<MsgClass.SimpleMailInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"readMails", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgClass.SimpleMailInfo> readMails
		{
			get { return _readMails; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
