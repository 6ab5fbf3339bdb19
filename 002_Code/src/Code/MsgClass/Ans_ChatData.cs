/*
 * Protobuf message wrapping a single embedded MsgClass.ChatDataInfo as field 1, with unknown
 * fields held in the extension slot.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_ChatData")]
	public partial class Ans_ChatData : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// chatInfo starts null and stays null when field 1 is absent. A null value is not written,
		/// so readers must check it.
		/// </summary>
		private MsgClass.ChatDataInfo _chatInfo = null;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"chatInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public MsgClass.ChatDataInfo chatInfo
		{
			get { return _chatInfo; }
			set { _chatInfo = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
