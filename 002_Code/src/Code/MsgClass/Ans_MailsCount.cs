/*
 * Wraps one integer, total, as protobuf field 1 so the count travels as a message of its own.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_MailsCount")]
	public partial class Ans_MailsCount : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// A total of 0 matches the DefaultValue and is skipped when writing, so a count of zero
		/// serializes to zero bytes.
		/// </summary>
		private int _total = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"total", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int total
		{
			get { return _total; }
			set { _total = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
