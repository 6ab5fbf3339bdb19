/*
 * Wraps one optional nested ProductBuyData message as field 1 in a protobuf-net message with an
 * extension store.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_updateProductBuyData")]
	public partial class Ans_updateProductBuyData : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Null is the default, so a null buyData is not written, and a message without field 1
		/// decodes to null.
		/// </summary>
		private MsgClass.ProductBuyData _buyData = null;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"buyData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public MsgClass.ProductBuyData buyData
		{
			get { return _buyData; }
			set { _buyData = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
