/*
 * Wraps one PlayerDrawInfo as nested protobuf field 1. It follows the same single-optional-message
 * pattern as Ans_NotifyAppearanceInfoUpdate.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_NotifyUpdateDrawInfo")]
	public partial class Ans_NotifyUpdateDrawInfo : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Null by default and left out when null, so the reader gets null back when the sender set
		/// nothing.
		/// </summary>
		private MsgClass.PlayerDrawInfo _playerDrawInfo = null;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"playerDrawInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public MsgClass.PlayerDrawInfo playerDrawInfo
		{
			get { return _playerDrawInfo; }
			set { _playerDrawInfo = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
