/*
 * Protobuf message carrying a repeated list of MsgClass.PlayerDrawInfo as field 1. Unknown fields
 * go to the extension slot.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_GetPlayerDrawInfo")]
	public partial class Ans_GetPlayerDrawInfo : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The list is created with the object and never swapped. Decoded entries are added to it,
		/// and an empty list writes no bytes.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgClass.PlayerDrawInfo> _playerDrawInfo = new global::System.Collections.Generic.List<MsgClass.PlayerDrawInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"playerDrawInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgClass.PlayerDrawInfo> playerDrawInfo
		{
			get { return _playerDrawInfo; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
