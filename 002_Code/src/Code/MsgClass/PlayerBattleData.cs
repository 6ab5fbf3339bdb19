/*
 * Packs per-player battle statistics into a protobuf message: six integer counters on tags 1 to 6
 * and a float battleGrade on tag 7. The counters use varint encoding, while the float is sent as
 * four fixed bytes.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerBattleData")]
	public partial class PlayerBattleData : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The counters are independent settable ints; nothing here keeps them non-negative or ties
		/// hits to enemyFireCount or any other field.
		/// </summary>
		private int _damageToken = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"damageToken", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int damageToken
		{
			get { return _damageToken; }
			set { _damageToken = value; }
		}
		private int _hits = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"hits", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int hits
		{
			get { return _hits; }
			set { _hits = value; }
		}
		private int _shipSunk = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"shipSunk", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int shipSunk
		{
			get { return _shipSunk; }
			set { _shipSunk = value; }
		}
		/// <summary>
		/// beSunked is carried separately from shipSunk, and the class sets no relation between the
		/// two.
		/// </summary>
		private int _beSunked = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"beSunked", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int beSunked
		{
			get { return _beSunked; }
			set { _beSunked = value; }
		}
		private int _enemyFireCount = default(int);
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"enemyFireCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int enemyFireCount
		{
			get { return _enemyFireCount; }
			set { _enemyFireCount = value; }
		}
		private int _enemyWaterCount = default(int);
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"enemyWaterCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int enemyWaterCount
		{
			get { return _enemyWaterCount; }
			set { _enemyWaterCount = value; }
		}
		/// <summary>
		/// FixedSize writes the float as a 4-byte IEEE 754 value, so its size does not depend on
		/// magnitude. A value of 0.0f equals the default and is skipped, so a grade of zero reads
		/// back through the initializer rather than from the wire.
		/// </summary>
		private float _battleGrade = default(float);
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"battleGrade", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float battleGrade
		{
			get { return _battleGrade; }
			set { _battleGrade = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Holds tags outside 1 to 7 so they are kept across a read and rewrite.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
