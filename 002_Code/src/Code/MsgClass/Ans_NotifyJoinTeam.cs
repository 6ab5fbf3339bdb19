/*
 * Protobuf-net message with two required fields, invitePlayerName in field 1 and teamID in field
 * 2, both written on every send.
 */
using System;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_NotifyJoinTeam")]
	public partial class Ans_NotifyJoinTeam : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// This starts as null rather than the empty string used by optional string fields
		/// elsewhere, so a caller must assign a name before the message goes out.
		/// </summary>
		private string _invitePlayerName;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"invitePlayerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string invitePlayerName
		{
			get { return _invitePlayerName; }
			set { _invitePlayerName = value; }
		}
		private int _teamID;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"teamID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int teamID
		{
			get { return _teamID; }
			set { _teamID = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
