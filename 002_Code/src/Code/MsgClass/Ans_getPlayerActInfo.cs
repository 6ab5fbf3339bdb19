/*
 * Carries a repeated list of nested PlayerActInfo messages as field 1 for protobuf-net.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_getPlayerActInfo")]
	public partial class Ans_getPlayerActInfo : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The list starts empty and is never reassigned. With no entries nothing is written, and
		/// each entry is sent as its own length-delimited field 1 in list order.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgClass.PlayerActInfo> _actInfo = new global::System.Collections.Generic.List<MsgClass.PlayerActInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"actInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgClass.PlayerActInfo> actInfo
		{
			get { return _actInfo; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
