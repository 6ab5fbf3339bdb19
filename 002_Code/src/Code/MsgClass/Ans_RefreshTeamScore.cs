/*
 * Carries a repeated list of nested BattleTeamInfo messages under field 1. protobuf-net fills the
 * list in place when decoding.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_RefreshTeamScore")]
	public partial class Ans_RefreshTeamScore : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The list is readonly with no setter, so callers add to it rather than replace it. Each
		/// entry is written as its own length-delimited field 1, and an empty list writes nothing.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgClass.BattleTeamInfo> _battleTeamInfo = new global::System.Collections.Generic.List<MsgClass.BattleTeamInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"battleTeamInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgClass.BattleTeamInfo> battleTeamInfo
		{
			get { return _battleTeamInfo; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
