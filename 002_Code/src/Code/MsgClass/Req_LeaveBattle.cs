/*
 * Holds isForce as an int in protobuf field 1 rather than as a bool. Values other than 0 and 1 are
 * encoded as given, and 0 is omitted.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Req_LeaveBattle")]
	public partial class Req_LeaveBattle : global::ProtoBuf.IExtensible
	{
		private int _isForce = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"isForce", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int isForce
		{
			get { return _isForce; }
			set { _isForce = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
