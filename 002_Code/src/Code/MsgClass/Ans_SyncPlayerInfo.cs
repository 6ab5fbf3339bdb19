/*
 * Pairs an int, syncSeatID (field 1), with one nested SyncInfo message (field 2) for protobuf-net.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_SyncPlayerInfo")]
	public partial class Ans_SyncPlayerInfo : global::ProtoBuf.IExtensible
	{
		private int _syncSeatID = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"syncSeatID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int syncSeatID
		{
			get { return _syncSeatID; }
			set { _syncSeatID = value; }
		}
		private MsgClass.SyncInfo _syncInfo = null;
		/// <summary>
		/// Null by default, and not written while null. When the sender omits field 2, the property
		/// stays null after decoding, so readers must check it before use. A present value arrives
		/// as one length-delimited block.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"syncInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public MsgClass.SyncInfo syncInfo
		{
			get { return _syncInfo; }
			set { _syncInfo = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
