/*
 * Carries a single drawID as optional protobuf field 1, a varint with key byte 8. A drawID of 0 is
 * not written and reads back as 0 anyway.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Req_Draw")]
	public partial class Req_Draw : global::ProtoBuf.IExtensible
	{
		private int _drawID = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"drawID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int drawID
		{
			get { return _drawID; }
			set { _drawID = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
