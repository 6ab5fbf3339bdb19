/*
 * Carries one optional int, srcCmd, as protobuf field 1 in a protobuf-net message with an
 * extension store.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_UnlockScreen")]
	public partial class Ans_UnlockScreen : global::ProtoBuf.IExtensible
	{
		private int _srcCmd = default(int);
		/// <summary>
		/// Varint-encoded and left off the wire when 0, so a receiver sees 0 both for a sent 0 and
		/// for a missing field.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"srcCmd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int srcCmd
		{
			get { return _srcCmd; }
			set { _srcCmd = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
