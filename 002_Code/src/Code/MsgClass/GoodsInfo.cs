/*
 * Describes a goods entry with three optional ints (goodsType, goodsID and goodsNum) as protobuf
 * fields 1 to 3. Each is varint-encoded and omitted when 0.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GoodsInfo")]
	public partial class GoodsInfo : global::ProtoBuf.IExtensible
	{
		private int _goodsType = default(int);
		/// <summary>
		/// goodsType has the same name and number as in Ans_PlayerWarsInfoChg, but the two are
		/// separate contracts. Bytes of one decode into the other only by field number, so field 2
		/// would land in goodsID here and in num there.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"goodsType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int goodsType
		{
			get { return _goodsType; }
			set { _goodsType = value; }
		}
		private int _goodsID = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"goodsID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int goodsID
		{
			get { return _goodsID; }
			set { _goodsID = value; }
		}
		private int _goodsNum = default(int);
		/// <summary>
		/// A goodsNum of 0 is not sent, so an entry with a zero count decodes the same as one whose
		/// count was never set.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"goodsNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int goodsNum
		{
			get { return _goodsNum; }
			set { _goodsNum = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
