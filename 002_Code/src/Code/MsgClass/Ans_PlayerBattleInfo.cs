/*
 * Bundles one player's battle state into a single protobuf message of 28 fields. It holds
 * identity, team and seat integers, nested ship, tech, sync, plane and battle-data messages, and
 * repeated lists for officers, guns, fired shots, hit points, skills, debuffs, flooding parts and
 * planes. Scalars left at their defaults and nested messages left null are not written, so a
 * sparsely filled state stays small. Every list is get-only, is never null and is appended to when
 * read. Fields 1 to 15 use one-byte keys, while fields 16 to 28 need two bytes per key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_PlayerBattleInfo")]
	public partial class Ans_PlayerBattleInfo : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// A playerID of 0 is left off the wire. Values up to 127 fit in one varint byte, while 300
		/// needs two.
		/// </summary>
		private int _playerID = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"playerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int playerID
		{
			get { return _playerID; }
			set { _playerID = value; }
		}
		/// <summary>
		/// Starts as the empty string, not null. An empty name matches the DefaultValue and is
		/// skipped; any other name is written as length-prefixed UTF-8.
		/// </summary>
		private string _playerName = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"playerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string playerName
		{
			get { return _playerName; }
			set { _playerName = value; }
		}
		/// <summary>
		/// Like the other integer fields here, 0 is the default and is left out, so a seat numbered
		/// 0 reads back the same whether or not it was sent.
		/// </summary>
		private int _seatID = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"seatID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int seatID
		{
			get { return _seatID; }
			set { _seatID = value; }
		}
		/// <summary>
		/// A negative team value would be written as a ten-byte varint, because the format is
		/// TwosComplement and not ZigZag.
		/// </summary>
		private int _team = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"team", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int team
		{
			get { return _team; }
			set { _team = value; }
		}
		/// <summary>
		/// Independent of team: setting one does not change the other, and each falls back to 0 on
		/// its own when absent.
		/// </summary>
		private int _originTeamID = default(int);
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"originTeamID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int originTeamID
		{
			get { return _originTeamID; }
			set { _originTeamID = value; }
		}
		/// <summary>
		/// Uses the same empty-string default as playerName, so an empty tag costs no bytes.
		/// </summary>
		private string _fleetTag = "";
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"fleetTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string fleetTag
		{
			get { return _fleetTag; }
			set { _fleetTag = value; }
		}
		/// <summary>
		/// The setter stores any int without a range check. Only a nonzero status reaches the wire.
		/// </summary>
		private int _status = default(int);
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int status
		{
			get { return _status; }
			set { _status = value; }
		}
		private int _ownerSeatID = default(int);
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"ownerSeatID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int ownerSeatID
		{
			get { return _ownerSeatID; }
			set { _ownerSeatID = value; }
		}
		/// <summary>
		/// The same name appears as field 7 in Ans_PlayerFireGun, but here it is tag 9. Tag numbers
		/// belong to each message separately.
		/// </summary>
		private int _randomID = default(int);
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"randomID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int randomID
		{
			get { return _randomID; }
			set { _randomID = value; }
		}
		private int _pointID = default(int);
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"pointID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int pointID
		{
			get { return _pointID; }
			set { _pointID = value; }
		}
		private int _respawnTime = default(int);
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"respawnTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int respawnTime
		{
			get { return _respawnTime; }
			set { _respawnTime = value; }
		}
		/// <summary>
		/// shipInfo, techInfo, syncInfo, playerShipPlaneInfo and battleData all start null and are
		/// written only when set. Readers must check each of them for null.
		/// </summary>
		private MsgClass.PlayerShipInfo _shipInfo = null;
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"shipInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public MsgClass.PlayerShipInfo shipInfo
		{
			get { return _shipInfo; }
			set { _shipInfo = value; }
		}
		private MsgClass.PlayerTechInfo _techInfo = null;
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"techInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public MsgClass.PlayerTechInfo techInfo
		{
			get { return _techInfo; }
			set { _techInfo = value; }
		}
		/// <summary>
		/// Each officer is written as its own length-prefixed field-14 record, and the list order
		/// is kept on the wire.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgClass.PlayerOfficerInfo> _officerInfo = new global::System.Collections.Generic.List<MsgClass.PlayerOfficerInfo>();
		[global::ProtoBuf.ProtoMember(14, Name=@"officerInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgClass.PlayerOfficerInfo> officerInfo
		{
			get { return _officerInfo; }
		}
		/// <summary>
		/// gunInfo is the last field whose key fits in one byte: (15 &lt;&lt; 3) | 2 = 122.
		/// fireGunInfos at field 16 gives 130, which needs two bytes for every element.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgClass.PlayerShipGunInfo> _gunInfo = new global::System.Collections.Generic.List<MsgClass.PlayerShipGunInfo>();
		[global::ProtoBuf.ProtoMember(15, Name=@"gunInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgClass.PlayerShipGunInfo> gunInfo
		{
			get { return _gunInfo; }
		}
		/// <summary>
		/// Every FireGunInfo entry pays a two-byte key plus a length prefix, because repeated
		/// messages are written one record per element.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgClass.FireGunInfo> _fireGunInfos = new global::System.Collections.Generic.List<MsgClass.FireGunInfo>();
		[global::ProtoBuf.ProtoMember(16, Name=@"fireGunInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgClass.FireGunInfo> fireGunInfos
		{
			get { return _fireGunInfos; }
		}
		/// <summary>
		/// Not packed, so each hit-point value carries its own key. Ten part values under 128 take
		/// 30 bytes: a two-byte field-17 key plus a one-byte value for each.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _partHP = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(17, Name=@"partHP", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> partHP
		{
			get { return _partHP; }
		}
		/// <summary>
		/// Kept separately from partHP; nothing in this type ties the lengths of the two lists
		/// together.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _shipHP = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(18, Name=@"shipHP", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> shipHP
		{
			get { return _shipHP; }
		}
		/// <summary>
		/// Holds the same SyncInfo type as Ans_PlayerRespawn field 5, and is null unless assigned.
		/// </summary>
		private MsgClass.SyncInfo _syncInfo = null;
		[global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"syncInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public MsgClass.SyncInfo syncInfo
		{
			get { return _syncInfo; }
			set { _syncInfo = value; }
		}
		/// <summary>
		/// Called skillInfo here but skillInfos in Ans_PlayerFireGun; both are lists of SkillInfo.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgClass.SkillInfo> _skillInfo = new global::System.Collections.Generic.List<MsgClass.SkillInfo>();
		[global::ProtoBuf.ProtoMember(20, Name=@"skillInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgClass.SkillInfo> skillInfo
		{
			get { return _skillInfo; }
		}
		/// <summary>
		/// Each DebuffInfo is written as a separate field-21 record; an empty list adds nothing.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgClass.DebuffInfo> _debuffInfo = new global::System.Collections.Generic.List<MsgClass.DebuffInfo>();
		[global::ProtoBuf.ProtoMember(21, Name=@"debuffInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgClass.DebuffInfo> debuffInfo
		{
			get { return _debuffInfo; }
		}
		/// <summary>
		/// Integer entries written unpacked like partHP, each with its own two-byte key.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _floodingPartList = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(22, Name=@"floodingPartList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> floodingPartList
		{
			get { return _floodingPartList; }
		}
		/// <summary>
		/// The only float in the message. FixedSize writes it as a 4-byte little-endian value after
		/// a two-byte key, since (23 &lt;&lt; 3) | 5 = 189. A nonzero floodingHP always costs 6
		/// bytes, and 0 is left out.
		/// </summary>
		private float _floodingHP = default(float);
		[global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"floodingHP", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float floodingHP
		{
			get { return _floodingHP; }
			set { _floodingHP = value; }
		}
		/// <summary>
		/// A single nested message, set apart from the planeInfos list that follows. It is null and
		/// unwritten until assigned.
		/// </summary>
		private MsgClass.PlayerShipPlaneInfo _playerShipPlaneInfo = null;
		[global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"playerShipPlaneInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public MsgClass.PlayerShipPlaneInfo playerShipPlaneInfo
		{
			get { return _playerShipPlaneInfo; }
			set { _playerShipPlaneInfo = value; }
		}
		/// <summary>
		/// Each PlaneInfo is written as a separate length-prefixed record under field 25, in list
		/// order.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgClass.PlaneInfo> _planeInfos = new global::System.Collections.Generic.List<MsgClass.PlaneInfo>();
		[global::ProtoBuf.ProtoMember(25, Name=@"planeInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgClass.PlaneInfo> planeInfos
		{
			get { return _planeInfos; }
		}
		/// <summary>
		/// Kept separately from planeInfos; this type does not check that the two lists line up.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgClass.PlaneWeaponInfo> _planeWeaponInfos = new global::System.Collections.Generic.List<MsgClass.PlaneWeaponInfo>();
		[global::ProtoBuf.ProtoMember(26, Name=@"planeWeaponInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgClass.PlaneWeaponInfo> planeWeaponInfos
		{
			get { return _planeWeaponInfos; }
		}
		/// <summary>
		/// Appended to when read like the other lists, so reading twice into one instance doubles
		/// its entries.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgClass.PilotOfficerInfo> _pilotOfficerInfos = new global::System.Collections.Generic.List<MsgClass.PilotOfficerInfo>();
		[global::ProtoBuf.ProtoMember(27, Name=@"pilotOfficerInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgClass.PilotOfficerInfo> pilotOfficerInfos
		{
			get { return _pilotOfficerInfos; }
		}
		/// <summary>
		/// The last field, 28. Left null it adds nothing; otherwise it is written as a nested
		/// length-prefixed message.
		/// </summary>
		private MsgClass.PlayerBattleData _battleData = null;
		[global::ProtoBuf.ProtoMember(28, IsRequired = false, Name=@"battleData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public MsgClass.PlayerBattleData battleData
		{
			get { return _battleData; }
			set { _battleData = value; }
		}
		/// <summary>
		/// Fields whose numbers this contract lacks are stored here when read and written back on
		/// serialize, so they survive a read and write round trip.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Creates the extension store only when createIfMissing is true; otherwise it can return
		/// null.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
