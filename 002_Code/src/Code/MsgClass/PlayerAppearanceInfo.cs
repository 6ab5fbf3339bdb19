/*
 * Sends one entry made of a shipClass and appearanceID pair with an expireTime, as a protobuf
 * message on tags 1 to 3.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerAppearanceInfo")]
	public partial class PlayerAppearanceInfo : global::ProtoBuf.IExtensible
	{
		private int _shipClass = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"shipClass", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int shipClass
		{
			get { return _shipClass; }
			set { _shipClass = value; }
		}
		private int _appearanceID = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"appearanceID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int appearanceID
		{
			get { return _appearanceID; }
			set { _appearanceID = value; }
		}
		/// <summary>
		/// expireTime is a plain int with default zero; no conversion to a date happens here, and a
		/// zero expireTime is omitted from the encoded bytes.
		/// </summary>
		private int _expireTime = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"expireTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int expireTime
		{
			get { return _expireTime; }
			set { _expireTime = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Unknown tags from a newer schema are held here and written back when the object is
		/// serialized again.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
