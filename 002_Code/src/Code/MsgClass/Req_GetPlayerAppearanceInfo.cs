/*
 * Sends one dockID as protobuf field 1, a varint. A dockID of 0 is not sent, and unknown incoming
 * fields are stored in extensionObject.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Req_GetPlayerAppearanceInfo")]
	public partial class Req_GetPlayerAppearanceInfo : global::ProtoBuf.IExtensible
	{
		private int _dockID = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"dockID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int dockID
		{
			get { return _dockID; }
			set { _dockID = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
