/*
 * Holds four optional int fields for a protobuf-net message, numbered 1 to 4 on the wire. The
 * library reads and writes them through the public properties. Fields it does not recognise are
 * kept in the extension object, so they survive a decode and re-encode.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_PlayerWarsInfoChg")]
	public partial class Ans_PlayerWarsInfoChg : global::ProtoBuf.IExtensible
	{
		private int _goodsType = default(int);
		/// <summary>
		/// Field 1 is varint-encoded. Because the default is 0, a value of 0 is not written, so a
		/// receiver cannot tell a sent 0 from an absent field.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"goodsType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int goodsType
		{
			get { return _goodsType; }
			set { _goodsType = value; }
		}
		private int _num = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int num
		{
			get { return _num; }
			set { _num = value; }
		}
		private int _chgNum = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"chgNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int chgNum
		{
			get { return _chgNum; }
			set { _chgNum = value; }
		}
		private int _param = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"param", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int param
		{
			get { return _param; }
			set { _param = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Lets protobuf-net store fields it does not recognise. With createIfMissing false, it
		/// hands back the stored object, which stays null until one arrives.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
