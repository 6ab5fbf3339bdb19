/*
 * Protobuf message carrying a repeated list of MsgClass.PlayerAppearanceInfo as field 1, with one
 * embedded message per element.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_GetPlayerAppearanceInfo")]
	public partial class Ans_GetPlayerAppearanceInfo : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The list is readonly and getter-only, so it is never null. protobuf-net adds decoded
		/// elements to it, appending if the instance was read into before.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgClass.PlayerAppearanceInfo> _appearanceInfos = new global::System.Collections.Generic.List<MsgClass.PlayerAppearanceInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"appearanceInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgClass.PlayerAppearanceInfo> appearanceInfos
		{
			get { return _appearanceInfos; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
