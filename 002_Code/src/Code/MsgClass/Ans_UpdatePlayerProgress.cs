/*
 * Holds a single optional int, progress, as protobuf field 1, plus the extension store for
 * unrecognised fields.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_UpdatePlayerProgress")]
	public partial class Ans_UpdatePlayerProgress : global::ProtoBuf.IExtensible
	{
		private int _progress = default(int);
		/// <summary>
		/// No range is enforced. The setter accepts any int, including negatives, and it is encoded
		/// as a varint, with negatives taking ten bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"progress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int progress
		{
			get { return _progress; }
			set { _progress = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
