/*
 * Names the mails whose awards are requested as a repeated SimpleMailInfo field under tag 1. Each
 * entry is its own length-delimited message, and an empty list sends nothing.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Req_GetMailAward")]
	public partial class Req_GetMailAward : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The message owns this read-only list, so callers Add to it. Deserializing appends
		/// entries in the order they are read.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgClass.SimpleMailInfo> _awardMails = new global::System.Collections.Generic.List<MsgClass.SimpleMailInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"awardMails", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgClass.SimpleMailInfo> awardMails
		{
			get { return _awardMails; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
