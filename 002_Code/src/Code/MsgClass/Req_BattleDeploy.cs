/*
 * Packs seatID, pointID and two integer lists into one protobuf message with tags 1 to 4. The
 * scalars are skipped on the wire when 0 and the lists when empty, and unknown fields land in
 * extensionObject.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Req_BattleDeploy")]
	public partial class Req_BattleDeploy : global::ProtoBuf.IExtensible
	{
		private int _seatID = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"seatID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int seatID
		{
			get { return _seatID; }
			set { _seatID = value; }
		}
		private int _pointID = default(int);
		/// <summary>
		/// pointID follows the same rule as seatID: a value of 0 is left out, so it cannot be told
		/// apart from an unset field.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"pointID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int pointID
		{
			get { return _pointID; }
			set { _pointID = value; }
		}
		/// <summary>
		/// The list is created with the object and exposed only through a getter, so callers and
		/// protobuf-net fill it with Add. Deserializing into an existing instance appends entries
		/// rather than replacing them.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _gaoBaoGunSetIDs = new global::System.Collections.Generic.List<int>();
		/// <summary>
		/// No IsPacked option is set, so each element is written as its own field-3 varint entry.
		/// For example, IDs 5 and 7 become key 24 then 5, and key 24 then 7.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, Name=@"gaoBaoGunSetIDs", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> gaoBaoGunSetIDs
		{
			get { return _gaoBaoGunSetIDs; }
		}
		private readonly global::System.Collections.Generic.List<int> _chuanjiaGunSetIDs = new global::System.Collections.Generic.List<int>();
		/// <summary>
		/// Uses the same list rules as gaoBaoGunSetIDs, under field 4 (key 32 before each element).
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, Name=@"chuanjiaGunSetIDs", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> chuanjiaGunSetIDs
		{
			get { return _chuanjiaGunSetIDs; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
