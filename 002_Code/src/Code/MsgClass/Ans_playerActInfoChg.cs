/*
 * Wraps one optional nested PlayerActInfo message as field 1, the single-item counterpart of the
 * list in Ans_getPlayerActInfo.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_playerActInfoChg")]
	public partial class Ans_playerActInfoChg : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Starts null and is omitted while null. After decoding, it stays null if field 1 was
		/// absent.
		/// </summary>
		private MsgClass.PlayerActInfo _actInfo = null;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"actInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public MsgClass.PlayerActInfo actInfo
		{
			get { return _actInfo; }
			set { _actInfo = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
