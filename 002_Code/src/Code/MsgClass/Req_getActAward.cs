/*
 * A protobuf-net message with two integer fields and a string field at tags 1 to 3. Unknown tags
 * read from the wire are held in the extension object.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Req_getActAward")]
	public partial class Req_getActAward : global::ProtoBuf.IExtensible
	{
		private int _actID = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"actID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int actID
		{
			get { return _actID; }
			set { _actID = value; }
		}
		private int _actType = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"actType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int actType
		{
			get { return _actType; }
			set { _actType = value; }
		}
		/// <summary>
		/// Starts as the empty string, which matches the DefaultValue and so is not sent. An absent
		/// tag 3 leaves param as "" rather than null.
		/// </summary>
		private string _param = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"param", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string param
		{
			get { return _param; }
			set { _param = value; }
		}
		/// <summary>
		/// Stays null until the reader meets an unknown tag or GetExtensionObject is called with
		/// createIfMissing true.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
