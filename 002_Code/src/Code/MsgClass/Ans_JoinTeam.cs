/*
 * Protobuf-net message carrying a single required TeamMemberInfo in field 1, nested as a
 * length-delimited sub-message.
 */
using System;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_JoinTeam")]
	public partial class Ans_JoinTeam : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// There is no initializer, so a new instance holds null here until a caller assigns a
		/// member record before sending.
		/// </summary>
		private MsgClass.TeamMemberInfo _teamMemberInfo;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"teamMemberInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public MsgClass.TeamMemberInfo teamMemberInfo
		{
			get { return _teamMemberInfo; }
			set { _teamMemberInfo = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
