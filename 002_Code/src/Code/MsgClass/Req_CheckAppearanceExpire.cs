/*
 * Wraps a single appearanceID in a protobuf message under field 1, written as a varint and omitted
 * when 0. Unknown incoming fields are kept in extensionObject.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Req_CheckAppearanceExpire")]
	public partial class Req_CheckAppearanceExpire : global::ProtoBuf.IExtensible
	{
		private int _appearanceID = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"appearanceID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int appearanceID
		{
			get { return _appearanceID; }
			set { _appearanceID = value; }
		}
		/// <summary>
		/// Holds unrecognised fields lazily: Extensible.GetExtensionObject creates the storage only
		/// when createIfMissing is true.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
