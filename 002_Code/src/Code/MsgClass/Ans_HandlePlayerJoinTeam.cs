/*
 * Protobuf-net message with a required teamID and two optional fields: option, which defaults to
 * 1, and teamName, which defaults to the empty string. An optional field whose value equals its
 * default is left off the wire, and a reader keeps the initializer instead.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_HandlePlayerJoinTeam")]
	public partial class Ans_HandlePlayerJoinTeam : global::ProtoBuf.IExtensible
	{
		
		private int _teamID;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"teamID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int teamID
		{
			get { return _teamID; }
			set { _teamID = value; }
		}
		/// <summary>
		/// The initializer and DefaultValue both say 1. If they drifted apart, an option of 1 would
		/// be skipped on send but read back as the initializer value.
		/// </summary>
		private int _option = (int)1;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"option", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue((int)1)]
		public int option
		{
			get { return _option; }
			set { _option = value; }
		}
		private string _teamName = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"teamName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string teamName
		{
			get { return _teamName; }
			set { _teamName = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
