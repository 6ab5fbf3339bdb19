/*
 * Protobuf-net message with two required fields: playerName, a string in field 1, and playerID, an
 * integer in field 2.
 */
using System;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_NotifyPlayerApplyJoinTeam")]
	public partial class Ans_NotifyPlayerApplyJoinTeam : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// There is no initializer, so this is null on a fresh instance. The field is marked
		/// required for every send, so fill in the name as well as the ID before sending.
		/// </summary>
		private string _playerName;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"playerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string playerName
		{
			get { return _playerName; }
			set { _playerName = value; }
		}
		private int _playerID;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"playerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int playerID
		{
			get { return _playerID; }
			set { _playerID = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
