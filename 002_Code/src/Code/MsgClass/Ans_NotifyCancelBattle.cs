/*
 * Protobuf-net message with three optional fields, memberID, isAllCancelBattle and reason, each
 * defaulting to its type's zero value. No field is required, so an instance left at 0, false and 0
 * serializes to zero bytes. An empty payload reads back as exactly that instance.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_NotifyCancelBattle")]
	public partial class Ans_NotifyCancelBattle : global::ProtoBuf.IExtensible
	{
		
		private int _memberID = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"memberID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int memberID
		{
			get { return _memberID; }
			set { _memberID = value; }
		}
		/// <summary>
		/// When set, this is encoded as a varint 0 or 1. False is the default and is not written,
		/// so only true puts field 2 on the wire, as two bytes.
		/// </summary>
		private bool _isAllCancelBattle = default(bool);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"isAllCancelBattle", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool isAllCancelBattle
		{
			get { return _isAllCancelBattle; }
			set { _isAllCancelBattle = value; }
		}

		private int _reason = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"reason", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int reason
		{
			get { return _reason; }
			set { _reason = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
