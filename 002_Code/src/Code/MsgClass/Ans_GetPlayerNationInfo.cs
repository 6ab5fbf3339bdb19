/*
 * Protobuf message carrying a repeated list of MsgClass.PlayerNationInfo as field 1, with each
 * element encoded as an embedded message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_GetPlayerNationInfo")]
	public partial class Ans_GetPlayerNationInfo : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The list is getter-only, so callers fill it with Add and protobuf-net appends to it on
		/// read. An empty list is sent as nothing and reads back empty.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgClass.PlayerNationInfo> _nationInfos = new global::System.Collections.Generic.List<MsgClass.PlayerNationInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"nationInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgClass.PlayerNationInfo> nationInfos
		{
			get { return _nationInfos; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
