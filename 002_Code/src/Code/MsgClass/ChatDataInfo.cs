/*
 * Holds one optional int, silenceTime, as protobuf field 1, with the extension store that
 * protobuf-net uses for unknown fields.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChatDataInfo")]
	public partial class ChatDataInfo : global::ProtoBuf.IExtensible
	{
		private int _silenceTime = default(int);
		/// <summary>
		/// Left off the wire when 0. The setter accepts any int, so no range is checked here.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"silenceTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int silenceTime
		{
			get { return _silenceTime; }
			set { _silenceTime = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
