/*
 * Wraps a single PlayerAppearanceInfo as nested protobuf field 1. Fields this contract does not
 * know are kept in the extension object.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_NotifyAppearanceInfoUpdate")]
	public partial class Ans_NotifyAppearanceInfoUpdate : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Starts null, and null is not written, so a message with no appearance data is empty.
		/// Readers must check for null before using it.
		/// </summary>
		private MsgClass.PlayerAppearanceInfo _appearanceInfo = null;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"appearanceInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public MsgClass.PlayerAppearanceInfo appearanceInfo
		{
			get { return _appearanceInfo; }
			set { _appearanceInfo = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
