/*
 * Sends a seatID, a list of gunSetID values and an ammoSetUsing value as protobuf fields 1 to 3.
 * The list is repeated and unpacked, and the two ints are dropped when 0.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Req_ChangeAmmoSet")]
	public partial class Req_ChangeAmmoSet : global::ProtoBuf.IExtensible
	{
		private int _seatID = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"seatID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int seatID
		{
			get { return _seatID; }
			set { _seatID = value; }
		}
		/// <summary>
		/// The message owns this read-only list, so add IDs to it rather than replacing it. On
		/// deserialization each field-2 entry is appended in wire order, so duplicates are kept.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _gunSetID = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(2, Name=@"gunSetID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> gunSetID
		{
			get { return _gunSetID; }
		}
		private int _ammoSetUsing = default(int);
		/// <summary>
		/// Field 3 comes after the list's tag. protobuf-net matches fields by tag, so the order in
		/// which they arrive on the wire does not matter.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"ammoSetUsing", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int ammoSetUsing
		{
			get { return _ammoSetUsing; }
			set { _ammoSetUsing = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
