/*
 * Holds dockID, appearanceID and moneyType as three optional protobuf int fields, tags 1 to 3,
 * each encoded as a varint. extensionObject stores any fields the contract does not name.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Req_BuyAppearance")]
	public partial class Req_BuyAppearance : global::ProtoBuf.IExtensible
	{
		private int _dockID = default(int);
		/// <summary>
		/// Field 1 with value 12 is written as the key byte 8 followed by 12. A value of 0 is
		/// omitted entirely.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"dockID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int dockID
		{
			get { return _dockID; }
			set { _dockID = value; }
		}
		private int _appearanceID = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"appearanceID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int appearanceID
		{
			get { return _appearanceID; }
			set { _appearanceID = value; }
		}
		private int _moneyType = default(int);
		/// <summary>
		/// TwosComplement encodes a negative int as a ten-byte varint, so a moneyType of -1 costs
		/// ten bytes plus its key. Small positive values take one byte.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"moneyType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int moneyType
		{
			get { return _moneyType; }
			set { _moneyType = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
