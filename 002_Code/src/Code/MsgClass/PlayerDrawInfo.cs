/*
 * Carries drawType with five related integer values, freeDrawnNum, totalDrawnNum, nodeDrawnNum,
 * lastFreeDrawTime and drawItemNum, as a protobuf message with optional fields on tags 1 to 6.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerDrawInfo")]
	public partial class PlayerDrawInfo : global::ProtoBuf.IExtensible
	{
		private int _drawType = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"drawType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int drawType
		{
			get { return _drawType; }
			set { _drawType = value; }
		}
		/// <summary>
		/// The three drawn-number counters are separate fields. No code here keeps freeDrawnNum or
		/// nodeDrawnNum at or below totalDrawnNum, so a consumer that relies on such an order has
		/// to check it.
		/// </summary>
		private int _freeDrawnNum = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"freeDrawnNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int freeDrawnNum
		{
			get { return _freeDrawnNum; }
			set { _freeDrawnNum = value; }
		}
		private int _totalDrawnNum = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"totalDrawnNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int totalDrawnNum
		{
			get { return _totalDrawnNum; }
			set { _totalDrawnNum = value; }
		}
		private int _nodeDrawnNum = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"nodeDrawnNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int nodeDrawnNum
		{
			get { return _nodeDrawnNum; }
			set { _nodeDrawnNum = value; }
		}
		/// <summary>
		/// lastFreeDrawTime is a plain int with default zero; a zero value is not sent, so a
		/// receiver sees zero for both an explicit zero and a missing field.
		/// </summary>
		private int _lastFreeDrawTime = default(int);
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"lastFreeDrawTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int lastFreeDrawTime
		{
			get { return _lastFreeDrawTime; }
			set { _lastFreeDrawTime = value; }
		}
		/// <summary>
		/// For example, drawItemNum = 300 is written as byte 0x30 (tag 6, varint wire type)
		/// followed by the two-byte varint 0xAC 0x02, while drawItemNum = 0 adds no bytes.
		/// </summary>
		private int _drawItemNum = default(int);
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"drawItemNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int drawItemNum
		{
			get { return _drawItemNum; }
			set { _drawItemNum = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
