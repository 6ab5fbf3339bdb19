/*
 * Protobuf-net message that carries a repeated list of TeamMemberInfo records in field 1. The list
 * may hold any number of entries, including none.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_NotifyMemberInfoChg")]
	public partial class Ans_NotifyMemberInfoChg : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// Readonly with only a getter, so deserialization adds into this list. Merging a second
		/// payload into the same instance appends to the earlier entries rather than replacing
		/// them.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgClass.TeamMemberInfo> _teamMemberInfo = new global::System.Collections.Generic.List<MsgClass.TeamMemberInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"teamMemberInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgClass.TeamMemberInfo> teamMemberInfo
		{
			get { return _teamMemberInfo; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
