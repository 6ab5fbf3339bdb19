/*
 * A protobuf-net message with two integer fields, mailID at tag 1 and typeID at tag 2, plus
 * storage for unknown tags.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SimpleMailInfo")]
	public partial class SimpleMailInfo : global::ProtoBuf.IExtensible
	{
		private int _mailID = default(int);
		/// <summary>
		/// A mailID of 0 is not sent, and an absent tag reads as 0, so 0 cannot be told apart from
		/// a missing value.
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
		/// <summary>
		/// Holds any tags other than 1 and 2 that a reader meets.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
