/*
 * Protobuf-net request with two optional fields: playerName, which defaults to the empty string,
 * and playerID, which defaults to -1. With both at their defaults, the request serializes to zero
 * bytes.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Req_InviteJoinTeam")]
	public partial class Req_InviteJoinTeam : global::ProtoBuf.IExtensible
	{
		
		private string _playerName = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"playerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string playerName
		{
			get { return _playerName; }
			set { _playerName = value; }
		}
		/// <summary>
		/// Using -1 rather than 0 as the default keeps an ID of 0 on the wire. Only -1 is skipped.
		/// </summary>
		private int _playerID = (int)-1;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"playerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue((int)-1)]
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
