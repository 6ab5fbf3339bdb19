/*
 * Carries a list of ProductBuyData entries as repeated protobuf field 1, and keeps any fields it
 * does not recognize in the extension object so they survive being serialized again.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_GetProductBuyData")]
	public partial class Ans_GetProductBuyData : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The list is readonly and created empty, so buyData is never null. Reading adds entries
		/// into this same list instead of replacing it, and an empty list writes no bytes.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgClass.ProductBuyData> _buyData = new global::System.Collections.Generic.List<MsgClass.ProductBuyData>();
		[global::ProtoBuf.ProtoMember(1, Name=@"buyData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgClass.ProductBuyData> buyData
		{
			get { return _buyData; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
