/*
 * Protobuf-net message that returns a repeated list of TeamSimpleInfo in field 1, with each
 * element written as its own length-delimited entry.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_GetTeamList")]
	public partial class Ans_GetTeamList : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// Readonly with only a getter, so the deserializer appends into this existing instance and
		/// senders add items rather than assign a list. An empty list writes no bytes.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgClass.TeamSimpleInfo> _teamList = new global::System.Collections.Generic.List<MsgClass.TeamSimpleInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"teamList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgClass.TeamSimpleInfo> teamList
		{
			get { return _teamList; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
