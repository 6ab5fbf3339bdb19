/*
 * Request message carrying a target player given by toPlayerID and toPlayerName, an adminCmd
 * string, a msg string and a channel integer, on tags 1 to 5.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Req_AdminCmd")]
	public partial class Req_AdminCmd : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Both toPlayerID and toPlayerName are carried; nothing in this class requires one or the
		/// other or checks that they match.
		/// </summary>
		private int _toPlayerID = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"toPlayerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int toPlayerID
		{
			get { return _toPlayerID; }
			set { _toPlayerID = value; }
		}
		/// <summary>
		/// Strings are encoded as UTF-8 with a length prefix. An empty string matches the default
		/// and is not sent, so toPlayerName, adminCmd and msg each read back as empty when absent.
		/// </summary>
		private string _toPlayerName = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"toPlayerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string toPlayerName
		{
			get { return _toPlayerName; }
			set { _toPlayerName = value; }
		}
		private string _adminCmd = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"adminCmd", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string adminCmd
		{
			get { return _adminCmd; }
			set { _adminCmd = value; }
		}
		private string _msg = "";
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string msg
		{
			get { return _msg; }
			set { _msg = value; }
		}
		/// <summary>
		/// channel is a raw int with default zero; this class does not define which channel values
		/// exist.
		/// </summary>
		private int _channel = default(int);
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"channel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int channel
		{
			get { return _channel; }
			set { _channel = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
