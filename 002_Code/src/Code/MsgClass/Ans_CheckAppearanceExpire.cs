/*
 * Protobuf message with appearanceID, isExpire and remainTime ints as varint fields 1 to 3, all
 * optional with a default of 0.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_CheckAppearanceExpire")]
	public partial class Ans_CheckAppearanceExpire : global::ProtoBuf.IExtensible
	{
		private int _appearanceID = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"appearanceID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int appearanceID
		{
			get { return _appearanceID; }
			set { _appearanceID = value; }
		}
		private int _isExpire = default(int);
		/// <summary>
		/// isExpire is an int, not a bool, so any int value can be carried. A value of 0 is omitted
		/// on write and reads back as 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"isExpire", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int isExpire
		{
			get { return _isExpire; }
			set { _isExpire = value; }
		}
		private int _remainTime = default(int);
		/// <summary>
		/// A negative remainTime would be sent as a ten-byte TwosComplement varint, while 0 is not
		/// sent at all.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"remainTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int remainTime
		{
			get { return _remainTime; }
			set { _remainTime = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Holds fields this class does not declare, so a read-then-write keeps them.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
