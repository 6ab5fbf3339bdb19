/*
 * Protobuf message with seven fields, numbered 1 to 7: pointID, status and holdTeam ints, a
 * repeated holdList of ints, a float holdTime, and timeFlag and nextAddScoreTime ints. Scalars
 * whose value equals their default of 0 are left off the wire and read back as 0.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_CPInfoUpdate")]
	public partial class Ans_CPInfoUpdate : global::ProtoBuf.IExtensible
	{
		private int _pointID = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"pointID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int pointID
		{
			get { return _pointID; }
			set { _pointID = value; }
		}
		private int _status = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int status
		{
			get { return _status; }
			set { _status = value; }
		}
		private int _holdTeam = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"holdTeam", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int holdTeam
		{
			get { return _holdTeam; }
			set { _holdTeam = value; }
		}
		/// <summary>
		/// holdList has no IsPacked setting, so each int is written with its own tag. Three entries
		/// cost three tag-plus-varint pairs rather than one length-prefixed block.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _holdList = new global::System.Collections.Generic.List<int>();
		/// <summary>
		/// The getter-only list receives decoded items through Add, so reading into an existing
		/// instance appends to earlier entries.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, Name=@"holdList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> holdList
		{
			get { return _holdList; }
		}
		private float _holdTime = default(float);
		/// <summary>
		/// FixedSize on a float writes exactly four bytes whatever the value. A holdTime of 0 is
		/// still omitted because it equals the default.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"holdTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float holdTime
		{
			get { return _holdTime; }
			set { _holdTime = value; }
		}
		private int _timeFlag = default(int);
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"timeFlag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int timeFlag
		{
			get { return _timeFlag; }
			set { _timeFlag = value; }
		}
		private int _nextAddScoreTime = default(int);
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"nextAddScoreTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int nextAddScoreTime
		{
			get { return _nextAddScoreTime; }
			set { _nextAddScoreTime = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Keeps unrecognized fields so they are written back when this message is serialized
		/// again.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
