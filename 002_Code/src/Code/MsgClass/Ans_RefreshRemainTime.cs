/*
 * Carries a single optional int, endTime, as protobuf field 1, plus the extension store that keeps
 * unrecognised fields for round-tripping.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_RefreshRemainTime")]
	public partial class Ans_RefreshRemainTime : global::ProtoBuf.IExtensible
	{
		private int _endTime = default(int);
		/// <summary>
		/// Encoded as a plain varint, so a negative endTime costs ten bytes. Zero is the default
		/// and is omitted.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int endTime
		{
			get { return _endTime; }
			set { _endTime = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
