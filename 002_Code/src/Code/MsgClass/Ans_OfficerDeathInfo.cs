/*
 * Holds seatID and shooterSeatID as varint fields 1 and 2, and a list of integer IDs as repeated
 * field 3. Unknown fields are kept in the extension object for round trips.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_OfficerDeathInfo")]
	public partial class Ans_OfficerDeathInfo : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// A seatID of 0 is the default and is not written, so on the receiving side seat 0 looks
		/// the same as an unset value.
		/// </summary>
		private int _seatID = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"seatID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int seatID
		{
			get { return _seatID; }
			set { _seatID = value; }
		}
		private int _shooterSeatID = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"shooterSeatID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int shooterSeatID
		{
			get { return _shooterSeatID; }
			set { _shooterSeatID = value; }
		}
		/// <summary>
		/// Not marked IsPacked, so each ID carries its own field-3 key. For example, the IDs 5, 7
		/// and 9 take six bytes: a one-byte key and a one-byte varint for each.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _deadDataID = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(3, Name=@"deadDataID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> deadDataID
		{
			get { return _deadDataID; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
