/*
 * Protobuf message with a winTeam int, field 1, and a repeated list of
 * MsgClass.PlayerBattleSettle, field 2, with one embedded message per entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_BattleOver")]
	public partial class Ans_BattleOver : global::ProtoBuf.IExtensible
	{
		private int _winTeam = default(int);
		/// <summary>
		/// A winTeam of 0 is omitted on write because it matches DefaultValue, so 0 and absent read
		/// the same.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"winTeam", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int winTeam
		{
			get { return _winTeam; }
			set { _winTeam = value; }
		}
		/// <summary>
		/// The list object is fixed. Repeated field 2 entries read from the wire are appended to it
		/// in wire order.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgClass.PlayerBattleSettle> _playerBattleSettle = new global::System.Collections.Generic.List<MsgClass.PlayerBattleSettle>();
		[global::ProtoBuf.ProtoMember(2, Name=@"playerBattleSettle", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgClass.PlayerBattleSettle> playerBattleSettle
		{
			get { return _playerBattleSettle; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
