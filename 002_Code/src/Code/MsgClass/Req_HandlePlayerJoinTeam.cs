/*
 * Protobuf-net request with a required playerID in field 1 and an optional option in field 2 whose
 * default is 1.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Req_HandlePlayerJoinTeam")]
	public partial class Req_HandlePlayerJoinTeam : global::ProtoBuf.IExtensible
	{
		
		private int _playerID;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"playerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int playerID
		{
			get { return _playerID; }
			set { _playerID = value; }
		}
		/// <summary>
		/// Because 1 is the default, option 1 is omitted and the receiver reads 1 back. Option 0 is
		/// written and takes two bytes: one for the tag and one for the value.
		/// </summary>
		private int _option = (int)1;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"option", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue((int)1)]
		public int option
		{
			get { return _option; }
			set { _option = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
