/*
 * Pairs an optional int, pointID (field 1), with a repeated int list, holdList (field 2), both
 * varint-encoded, in a protobuf-net message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_Replenishment")]
	public partial class Ans_Replenishment : global::ProtoBuf.IExtensible
	{
		private int _pointID = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"pointID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int pointID
		{
			get { return _pointID; }
			set { _pointID = value; }
		}
		/// <summary>
		/// Not packed: each int is written with its own field-2 tag, so the entries [5, 0, 7]
		/// produce three tag-value pairs. A 0 inside the list is still written, unlike the scalar
		/// pointID.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _holdList = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(2, Name=@"holdList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> holdList
		{
			get { return _holdList; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
