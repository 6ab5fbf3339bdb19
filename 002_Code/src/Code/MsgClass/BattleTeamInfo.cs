/*
 * Describes one entry of the Ans_RefreshTeamScore list: an int battleTeamID (field 1) and an int
 * battleScore (field 2). protobuf-net encodes the entry as a nested message.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BattleTeamInfo")]
	public partial class BattleTeamInfo : global::ProtoBuf.IExtensible
	{
		private int _battleTeamID = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"battleTeamID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int battleTeamID
		{
			get { return _battleTeamID; }
			set { _battleTeamID = value; }
		}
		private int _battleScore = default(int);
		/// <summary>
		/// A score of 0 is omitted. An entry for a team at 0 still arrives, but it carries only
		/// field 1, or nothing at all if its id is also 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"battleScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int battleScore
		{
			get { return _battleScore; }
			set { _battleScore = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
