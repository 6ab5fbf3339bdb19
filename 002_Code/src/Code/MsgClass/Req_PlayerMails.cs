/*
 * Sends a single typeID as protobuf field 1, varint-encoded. A typeID of 0 matches the default and
 * is not written, so it reads back as 0 either way.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Req_PlayerMails")]
	public partial class Req_PlayerMails : global::ProtoBuf.IExtensible
	{
		private int _typeID = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"typeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int typeID
		{
			get { return _typeID; }
			set { _typeID = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
