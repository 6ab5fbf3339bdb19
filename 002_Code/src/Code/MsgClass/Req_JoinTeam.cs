/*
 * Protobuf-net request with a required teamID, plus optional dockID, option and password in fields
 * 2 to 4, which default to 0, 2 and the empty string. Fields equal to their defaults are skipped,
 * so a request for team 7 with nothing else set encodes as two bytes.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Req_JoinTeam")]
	public partial class Req_JoinTeam : global::ProtoBuf.IExtensible
	{
		
		private int _teamID;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"teamID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int teamID
		{
			get { return _teamID; }
			set { _teamID = value; }
		}
		private int _dockID = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"dockID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int dockID
		{
			get { return _dockID; }
			set { _dockID = value; }
		}
		/// <summary>
		/// The initializer and DefaultValue both give 2, so option 2 is never sent and a reader
		/// restores 2, while option 0 is written explicitly.
		/// </summary>
		private int _option = (int)2;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"option", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue((int)2)]
		public int option
		{
			get { return _option; }
			set { _option = value; }
		}
		/// <summary>
		/// The empty string is the default, so an empty password adds nothing to the message.
		/// </summary>
		private string _password = "";
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"password", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string password
		{
			get { return _password; }
			set { _password = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
