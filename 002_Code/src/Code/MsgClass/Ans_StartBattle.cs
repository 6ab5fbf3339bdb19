/*
 * Bundles nine optional int fields, numbered 1 to 9 in declaration order, into one protobuf-net
 * message. Each property is a plain get/set over a backing field initialised to 0, and only
 * nonzero values are written. A decoded instance therefore has 0 in every field the sender left
 * out, while unknown field numbers go to the extension object.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_StartBattle")]
	public partial class Ans_StartBattle : global::ProtoBuf.IExtensible
	{
		private int _battleID = default(int);
		/// <summary>
		/// Varint encoding makes small non-negative ids cheap: values 1 to 127 take one byte after
		/// the tag, while any negative value takes ten.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"battleID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int battleID
		{
			get { return _battleID; }
			set { _battleID = value; }
		}
		private int _battleType = default(int);
		/// <summary>
		/// A sent 0 and an absent field decode the same way, so battleType equal to 0 after
		/// decoding says only that no nonzero value arrived.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"battleType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int battleType
		{
			get { return _battleType; }
			set { _battleType = value; }
		}
		private int _missionID = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"missionID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int missionID
		{
			get { return _missionID; }
			set { _missionID = value; }
		}
		private int _nationID = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"nationID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int nationID
		{
			get { return _nationID; }
			set { _nationID = value; }
		}
		private int _battleSceneID = default(int);
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"battleSceneID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int battleSceneID
		{
			get { return _battleSceneID; }
			set { _battleSceneID = value; }
		}
		private int _conditionID = default(int);
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"conditionID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int conditionID
		{
			get { return _conditionID; }
			set { _conditionID = value; }
		}
		private int _teamID = default(int);
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"teamID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int teamID
		{
			get { return _teamID; }
			set { _teamID = value; }
		}
		/// <summary>
		/// seatID is field 8 here but field 1 in the other seat-bearing messages. Numbers are local
		/// to each contract, so the tags never clash across types.
		/// </summary>
		private int _seatID = default(int);
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"seatID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int seatID
		{
			get { return _seatID; }
			set { _seatID = value; }
		}
		private int _deployStatus = default(int);
		/// <summary>
		/// Field 9 is the highest number used. A new field must take a number not already present,
		/// or existing readers will decode it into the wrong property.
		/// </summary>
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"deployStatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int deployStatus
		{
			get { return _deployStatus; }
			set { _deployStatus = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Fields with numbers outside 1 to 9 land here instead of being dropped, so re-encoding
		/// this instance writes them back out.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
