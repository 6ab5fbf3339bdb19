/*
 * Describes one gun shot as a protobuf message. It holds the firing seat, gun set, barrel and ammo
 * set as varint integers, a nested FirePosition, hit and random IDs, and a list of SkillInfo
 * entries. Integer fields equal to 0 and a null firePos are left off the wire, so receivers see 0
 * or null for anything the sender did not set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_PlayerFireGun")]
	public partial class Ans_PlayerFireGun : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// This is field 1 here, while Ans_OfficerDeathInfo carries shooterSeatID as field 2; each
		/// message numbers its tags separately.
		/// </summary>
		private int _shooterSeatID = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"shooterSeatID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int shooterSeatID
		{
			get { return _shooterSeatID; }
			set { _shooterSeatID = value; }
		}
		private int _gunSetID = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"gunSetID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int gunSetID
		{
			get { return _gunSetID; }
			set { _gunSetID = value; }
		}
		private int _barrelID = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"barrelID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int barrelID
		{
			get { return _barrelID; }
			set { _barrelID = value; }
		}
		/// <summary>
		/// An ammoSetUsing of 0 cannot be told apart from an unset value once serialized.
		/// </summary>
		private int _ammoSetUsing = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"ammoSetUsing", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int ammoSetUsing
		{
			get { return _ammoSetUsing; }
			set { _ammoSetUsing = value; }
		}
		/// <summary>
		/// Null unless assigned. Readers must check it before reading any position data.
		/// </summary>
		private MsgClass.FirePosition _firePos = null;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"firePos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public MsgClass.FirePosition firePos
		{
			get { return _firePos; }
			set { _firePos = value; }
		}
		/// <summary>
		/// 0 is the default and is not written, so a message with hitID 0 cannot be told apart from
		/// one where hitID was never set.
		/// </summary>
		private int _hitID = default(int);
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"hitID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int hitID
		{
			get { return _hitID; }
			set { _hitID = value; }
		}
		/// <summary>
		/// A negative randomID costs ten bytes as a TwosComplement varint, against at most five for
		/// a non-negative int.
		/// </summary>
		private int _randomID = default(int);
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"randomID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int randomID
		{
			get { return _randomID; }
			set { _randomID = value; }
		}
		/// <summary>
		/// Get-only and created empty. Each SkillInfo is written as a separate length-prefixed
		/// field-8 record, and reading appends to this list.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgClass.SkillInfo> _skillInfos = new global::System.Collections.Generic.List<MsgClass.SkillInfo>();
		[global::ProtoBuf.ProtoMember(8, Name=@"skillInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgClass.SkillInfo> skillInfos
		{
			get { return _skillInfos; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
