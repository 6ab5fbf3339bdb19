/*
 * Pairs one nested SettleInfo message (tag 1) with a repeated list of DropGoodsInfo messages (tag
 * 2) for protobuf-net.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PerSweepMissionInfo")]
	public partial class PerSweepMissionInfo : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Null by default and skipped when null; if tag 1 is absent, the receiver's property stays
		/// null, so callers must check it before reading.
		/// </summary>
		private MsgClass.SettleInfo _settleInfo = null;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"settleInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public MsgClass.SettleInfo settleInfo
		{
			get { return _settleInfo; }
			set { _settleInfo = value; }
		}
		/// <summary>
		/// Getter only: each received DropGoodsInfo is appended to this existing list, and an empty
		/// list produces no bytes.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgClass.DropGoodsInfo> _dropGoodsInfos = new global::System.Collections.Generic.List<MsgClass.DropGoodsInfo>();
		[global::ProtoBuf.ProtoMember(2, Name=@"dropGoodsInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgClass.DropGoodsInfo> dropGoodsInfos
		{
			get { return _dropGoodsInfos; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
