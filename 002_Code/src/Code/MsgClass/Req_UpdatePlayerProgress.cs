/*
 * A protobuf-net message carrying one integer, targetProgress, at tag 1, with a slot for fields of
 * unknown tags.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Req_UpdatePlayerProgress")]
	public partial class Req_UpdatePlayerProgress : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Zero equals the DefaultValue, so it is not written. A reader sees a missing tag as 0,
		/// the same as an explicit 0.
		/// </summary>
		private int _targetProgress = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"targetProgress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int targetProgress
		{
			get { return _targetProgress; }
			set { _targetProgress = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
