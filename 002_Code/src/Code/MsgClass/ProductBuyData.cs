/*
 * Records productID, buyNum and lastBuyTime as three optional integer fields on tags 1 to 3 of a
 * protobuf message.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProductBuyData")]
	public partial class ProductBuyData : global::ProtoBuf.IExtensible
	{
		private int _productID = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"productID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int productID
		{
			get { return _productID; }
			set { _productID = value; }
		}
		/// <summary>
		/// buyNum is a plain int; nothing here limits it or relates it to lastBuyTime, and a zero
		/// count is not written.
		/// </summary>
		private int _buyNum = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"buyNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int buyNum
		{
			get { return _buyNum; }
			set { _buyNum = value; }
		}
		/// <summary>
		/// lastBuyTime is an int with default zero, so an unset time and a time of zero read back
		/// the same.
		/// </summary>
		private int _lastBuyTime = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"lastBuyTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int lastBuyTime
		{
			get { return _lastBuyTime; }
			set { _lastBuyTime = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Unknown fields from a wider schema are stored here and reserialized unchanged.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
