/*
 * Describes a purchase request as four int fields and two string fields under protobuf tags 1 to
 * 6. Ints go out as varints and strings as length-prefixed UTF-8. Each field equal to its default
 * (0 or "") is left out, and extensionObject carries fields this contract does not declare.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Req_BuyProduct")]
	public partial class Req_BuyProduct : global::ProtoBuf.IExtensible
	{
		private int _productID = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"productID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int productID
		{
			get { return _productID; }
			set { _productID = value; }
		}
		private int _count = default(int);
		/// <summary>
		/// count is a signed int with no range check here. Because 0 is not sent, the receiver sees
		/// 0 whether count was set to 0 or never set.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int count
		{
			get { return _count; }
			set { _count = value; }
		}
		private int _moneyType = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"moneyType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int moneyType
		{
			get { return _moneyType; }
			set { _moneyType = value; }
		}
		private int _givePlayerID = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"givePlayerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int givePlayerID
		{
			get { return _givePlayerID; }
			set { _givePlayerID = value; }
		}
		/// <summary>
		/// The field starts as "", matching its DefaultValue, so an untouched title is not written
		/// at all.
		/// </summary>
		private string _title = "";
		/// <summary>
		/// Strings are length-delimited: key 42 for field 5, then the UTF-8 byte count, then the
		/// bytes. For example, "Hi" becomes 42, 2, then two bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"title", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string title
		{
			get { return _title; }
			set { _title = value; }
		}
		private string _content = "";
		/// <summary>
		/// content follows the same rules as title under field 6, with key 50.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string content
		{
			get { return _content; }
			set { _content = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
