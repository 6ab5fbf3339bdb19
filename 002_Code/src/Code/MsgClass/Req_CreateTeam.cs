/*
 * Protobuf-net request with four optional fields: dockID, teamName, publicFlag and password. Each
 * field is skipped on the wire when it equals its declared default, so a request built without
 * setting any property serializes to zero bytes.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Req_CreateTeam")]
	public partial class Req_CreateTeam : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// There is no initializer, but the C# default of 0 equals the declared DefaultValue, so an
		/// absent field and 0 read the same.
		/// </summary>
		private int _dockID;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"dockID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int dockID
		{
			get { return _dockID; }
			set { _dockID = value; }
		}
		/// <summary>
		/// The default is the four-character text "null", not a null reference. A team named
		/// exactly that is not sent, and a reader keeps the same text.
		/// </summary>
		private string _teamName = @"null";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"teamName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(@"null")]
		public string teamName
		{
			get { return _teamName; }
			set { _teamName = value; }
		}
		private int _publicFlag = (int)1;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"publicFlag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue((int)1)]
		public int publicFlag
		{
			get { return _publicFlag; }
			set { _publicFlag = value; }
		}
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
