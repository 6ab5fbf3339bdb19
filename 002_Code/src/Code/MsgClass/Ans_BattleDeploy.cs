/*
 * Protobuf message pairing a seatID int, field 1, with a nested MsgClass.SyncInfo, field 2.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_BattleDeploy")]
	public partial class Ans_BattleDeploy : global::ProtoBuf.IExtensible
	{
		private int _seatID = default(int);
		/// <summary>
		/// A seatID of 0 equals the declared default, so it is not sent, and a missing field reads
		/// as 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"seatID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int seatID
		{
			get { return _seatID; }
			set { _seatID = value; }
		}
		/// <summary>
		/// syncInfo starts null. A null value is skipped on write, and it remains null when field 2
		/// is absent.
		/// </summary>
		private MsgClass.SyncInfo _syncInfo = null;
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
