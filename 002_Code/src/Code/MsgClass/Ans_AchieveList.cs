/*
 * Protobuf message that carries a list of MsgClass.AchieveRow entries as field 1. Fields it does
 * not declare are kept in the extension slot.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_AchieveList")]
	public partial class Ans_AchieveList : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The list is created once and never replaced. Deserialization adds rows to it, so merging
		/// into a used instance appends to the rows already there.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgClass.AchieveRow> _rows = new global::System.Collections.Generic.List<MsgClass.AchieveRow>();
		[global::ProtoBuf.ProtoMember(1, Name=@"rows", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgClass.AchieveRow> rows
		{
			get { return _rows; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
