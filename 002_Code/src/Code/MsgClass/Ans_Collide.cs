/*
 * Protobuf message carrying a repeated list of MsgClass.CollideInfo as field 1, with each element
 * encoded as its own embedded message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_Collide")]
	public partial class Ans_Collide : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The list is never reassigned, and decoding adds elements through the getter. An empty
		/// list is sent as no bytes and decodes as an empty list.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgClass.CollideInfo> _collideInfo = new global::System.Collections.Generic.List<MsgClass.CollideInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"collideInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgClass.CollideInfo> collideInfo
		{
			get { return _collideInfo; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
