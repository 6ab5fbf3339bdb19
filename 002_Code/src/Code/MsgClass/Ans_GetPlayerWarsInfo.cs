/*
 * Protobuf message with twenty fields. Fields 1 to 19 are optional ints: level, exp, normalMoney,
 * goldMoney, medal, rexp, fuel, lastRecoverFuelTime, activeDocks, progress, win, loss, equal,
 * shipSunk, beSunked, lastWinTime, createTime, speaker and premium. Field 20 is a repeated int
 * list, completedMissionIDs. Every int is a TwosComplement varint defaulting to 0, so zeros are
 * not sent and absent fields read as 0. Unknown fields are held in the extension slot.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_GetPlayerWarsInfo")]
	public partial class Ans_GetPlayerWarsInfo : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Because level defaults to 0 and zeros are omitted, a receiver sees 0 both when level is
		/// 0 and when the sender left it out.
		/// </summary>
		private int _level = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		private int _exp = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int exp
		{
			get { return _exp; }
			set { _exp = value; }
		}
		/// <summary>
		/// normalMoney and goldMoney are 32-bit ints, so values are capped at 2147483647, and a
		/// larger total cannot be represented in this message.
		/// </summary>
		private int _normalMoney = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"normalMoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int normalMoney
		{
			get { return _normalMoney; }
			set { _normalMoney = value; }
		}
		private int _goldMoney = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"goldMoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int goldMoney
		{
			get { return _goldMoney; }
			set { _goldMoney = value; }
		}
		private int _medal = default(int);
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"medal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int medal
		{
			get { return _medal; }
			set { _medal = value; }
		}
		private int _rexp = default(int);
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"rexp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int rexp
		{
			get { return _rexp; }
			set { _rexp = value; }
		}
		/// <summary>
		/// fuel and lastRecoverFuelTime are separate fields 7 and 8. This class does no arithmetic
		/// between them and only carries the values.
		/// </summary>
		private int _fuel = default(int);
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"fuel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int fuel
		{
			get { return _fuel; }
			set { _fuel = value; }
		}
		private int _lastRecoverFuelTime = default(int);
		/// <summary>
		/// lastRecoverFuelTime is an int varint like the rest. A value near 2000000000 needs 31
		/// bits and so takes five varint bytes, while small values take one or two.
		/// </summary>
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"lastRecoverFuelTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int lastRecoverFuelTime
		{
			get { return _lastRecoverFuelTime; }
			set { _lastRecoverFuelTime = value; }
		}
		private int _activeDocks = default(int);
		/// <summary>
		/// activeDocks is a single int rather than a list. Interpreting its value is left to the
		/// code that reads it.
		/// </summary>
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"activeDocks", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int activeDocks
		{
			get { return _activeDocks; }
			set { _activeDocks = value; }
		}
		private int _progress = default(int);
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"progress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int progress
		{
			get { return _progress; }
			set { _progress = value; }
		}
		private int _win = default(int);
		/// <summary>
		/// win, loss and equal are independent fields 11 to 13, and nothing here keeps them
		/// consistent with each other or with progress.
		/// </summary>
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"win", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int win
		{
			get { return _win; }
			set { _win = value; }
		}
		private int _loss = default(int);
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"loss", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int loss
		{
			get { return _loss; }
			set { _loss = value; }
		}
		private int _equal = default(int);
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"equal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int equal
		{
			get { return _equal; }
			set { _equal = value; }
		}
		private int _shipSunk = default(int);
		/// <summary>
		/// shipSunk and beSunked are fields 14 and 15. Like every int here, they are skipped on
		/// write when 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"shipSunk", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int shipSunk
		{
			get { return _shipSunk; }
			set { _shipSunk = value; }
		}
		private int _beSunked = default(int);
		[global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"beSunked", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int beSunked
		{
			get { return _beSunked; }
			set { _beSunked = value; }
		}
		/// <summary>
		/// Fields 16 to 20 have tag values of 128 or more, so each of their tags takes two bytes
		/// instead of one.
		/// </summary>
		private int _lastWinTime = default(int);
		/// <summary>
		/// lastWinTime and createTime are plain ints, so a negative value would cost ten bytes on
		/// the wire under TwosComplement.
		/// </summary>
		[global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"lastWinTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int lastWinTime
		{
			get { return _lastWinTime; }
			set { _lastWinTime = value; }
		}
		private int _createTime = default(int);
		[global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"createTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int createTime
		{
			get { return _createTime; }
			set { _createTime = value; }
		}
		private int _speaker = default(int);
		[global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"speaker", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int speaker
		{
			get { return _speaker; }
			set { _speaker = value; }
		}
		private int _premium = default(int);
		/// <summary>
		/// premium is carried as an int in field 19. Like the rest, it is omitted when 0, so 0 and
		/// absent decode alike.
		/// </summary>
		[global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"premium", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int premium
		{
			get { return _premium; }
			set { _premium = value; }
		}
		/// <summary>
		/// completedMissionIDs is the only list here and is unpacked. Field 20 gives a tag value of
		/// 160, which needs two varint bytes, so 5 IDs cost 10 tag bytes plus their varints.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _completedMissionIDs = new global::System.Collections.Generic.List<int>();
		/// <summary>
		/// Decoded IDs are appended through the getter, so reading into an instance that already
		/// holds IDs keeps the old ones, and duplicates are not removed.
		/// </summary>
		[global::ProtoBuf.ProtoMember(20, Name=@"completedMissionIDs", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> completedMissionIDs
		{
			get { return _completedMissionIDs; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Unknown fields from a sender that declares more than these twenty are stored here and
		/// written back on re-serialization.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
