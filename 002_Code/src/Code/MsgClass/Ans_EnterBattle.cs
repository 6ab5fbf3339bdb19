/*
 * Protobuf message with waitTime and waitPlayerNum ints as varint fields 1 and 2.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_EnterBattle")]
	public partial class Ans_EnterBattle : global::ProtoBuf.IExtensible
	{
		private int _waitTime = default(int);
		/// <summary>
		/// Values 0 to 127 take one varint byte after the tag. A waitTime of 0 is omitted entirely
		/// because it equals the default.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"waitTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int waitTime
		{
			get { return _waitTime; }
			set { _waitTime = value; }
		}
		private int _waitPlayerNum = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"waitPlayerNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int waitPlayerNum
		{
			get { return _waitPlayerNum; }
			set { _waitPlayerNum = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Unrecognized fields are kept here so the message can be serialized again without
		/// dropping them.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
