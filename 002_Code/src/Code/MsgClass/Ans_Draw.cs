/*
 * Protobuf message with a repeated list of MsgClass.GoodsInfo, field 1, and drawToSpace and
 * giftToSpace ints, fields 2 and 3.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_Draw")]
	public partial class Ans_Draw : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The list is fixed for the object's lifetime. Decoding appends each field 1 entry, so
		/// reusing an instance accumulates goods from earlier reads.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgClass.GoodsInfo> _drawGoodsInfo = new global::System.Collections.Generic.List<MsgClass.GoodsInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"drawGoodsInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgClass.GoodsInfo> drawGoodsInfo
		{
			get { return _drawGoodsInfo; }
		}
		private int _drawToSpace = default(int);
		/// <summary>
		/// drawToSpace and giftToSpace default to 0, so a value of 0 is not sent and a missing
		/// field reads as 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"drawToSpace", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int drawToSpace
		{
			get { return _drawToSpace; }
			set { _drawToSpace = value; }
		}
		private int _giftToSpace = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"giftToSpace", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int giftToSpace
		{
			get { return _giftToSpace; }
			set { _giftToSpace = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Lazily creates storage for unrecognized fields when called with createIfMissing set to
		/// true.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
