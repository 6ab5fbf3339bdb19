/*
 * Bundles five int fields, seatID, setID, shipPlaneIndex, shipPlaneWeaponIndex and isPlugFuel,
 * under tags 1 to 5, with a repeated PlanePreparationInfo list under tag 6. The ints are varints
 * left out when 0. Each list entry is an embedded, length-delimited message, and extensionObject
 * keeps any undeclared fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Req_PlanePrepare")]
	public partial class Req_PlanePrepare : global::ProtoBuf.IExtensible
	{
		private int _seatID = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"seatID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int seatID
		{
			get { return _seatID; }
			set { _seatID = value; }
		}
		private int _setID = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"setID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int setID
		{
			get { return _setID; }
			set { _setID = value; }
		}
		/// <summary>
		/// An index of 0 is not written but still reads back as 0, so index 0 survives a round trip
		/// even though it is absent on the wire.
		/// </summary>
		private int _shipPlaneIndex = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"shipPlaneIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int shipPlaneIndex
		{
			get { return _shipPlaneIndex; }
			set { _shipPlaneIndex = value; }
		}
		private int _shipPlaneWeaponIndex = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"shipPlaneWeaponIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int shipPlaneWeaponIndex
		{
			get { return _shipPlaneWeaponIndex; }
			set { _shipPlaneWeaponIndex = value; }
		}
		/// <summary>
		/// isPlugFuel is an int, not a bool, and whatever value is set is carried as is.
		/// </summary>
		private int _isPlugFuel = default(int);
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"isPlugFuel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int isPlugFuel
		{
			get { return _isPlugFuel; }
			set { _isPlugFuel = value; }
		}
		/// <summary>
		/// The list is created with the message and exposed read-only, so add entries to it.
		/// Deserializing into an existing instance appends after any entries already present, and
		/// an empty list produces no field-6 bytes.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgClass.PlanePreparationInfo> _planePreparationInfos = new global::System.Collections.Generic.List<MsgClass.PlanePreparationInfo>();
		/// <summary>
		/// Each element is written as key 50, its length and its bytes. Three entries therefore
		/// give three separate field-6 records, in list order.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, Name=@"planePreparationInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgClass.PlanePreparationInfo> planePreparationInfos
		{
			get { return _planePreparationInfos; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
