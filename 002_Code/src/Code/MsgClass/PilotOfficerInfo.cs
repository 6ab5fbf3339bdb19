/*
 * Describes one pilot officer record as a protobuf message: thirteen integer fields on tags 1 to
 * 13, a repeated PlanePreparationInfo list on tag 14 and an optional nested PlaneSyncInfo on tag
 * 15. The integer fields are independent setters with no cross-checks, so any relation between
 * values such as shipPlaneIndex and maxShipPlaneCount is left to the code that fills or reads the
 * message. Zero-valued integers and a null planeSyncInfo are omitted when writing and come back as
 * zero and null when reading.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PilotOfficerInfo")]
	public partial class PilotOfficerInfo : global::ProtoBuf.IExtensible
	{
		private int _setID = default(int);
		/// <summary>
		/// Each TwosComplement int is encoded as a varint after its tag: values 0 to 127 take one
		/// byte, 128 to 16383 take two, and any negative value takes ten.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"setID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int setID
		{
			get { return _setID; }
			set { _setID = value; }
		}
		private int _dataID = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"dataID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int dataID
		{
			get { return _dataID; }
			set { _dataID = value; }
		}
		private int _status = default(int);
		/// <summary>
		/// status and dieReason are raw integers; this class attaches no meaning or valid range to
		/// them.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int status
		{
			get { return _status; }
			set { _status = value; }
		}
		private int _dieReason = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"dieReason", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int dieReason
		{
			get { return _dieReason; }
			set { _dieReason = value; }
		}
		private int _curPlaneHp = default(int);
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"curPlaneHp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int curPlaneHp
		{
			get { return _curPlaneHp; }
			set { _curPlaneHp = value; }
		}
		/// <summary>
		/// Declared as int rather than bool, so any integer value travels unchanged and no mapping
		/// to true or false happens here.
		/// </summary>
		private int _isPlugFuel = default(int);
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"isPlugFuel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int isPlugFuel
		{
			get { return _isPlugFuel; }
			set { _isPlugFuel = value; }
		}
		private int _landingRunwayID = default(int);
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"landingRunwayID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int landingRunwayID
		{
			get { return _landingRunwayID; }
			set { _landingRunwayID = value; }
		}
		/// <summary>
		/// shipPlaneIndex, maxShipPlaneCount, shipPlaneWeaponIndex and shipPlaneWeaponCount are
		/// stored as given; nothing here keeps an index below its count or non-negative.
		/// </summary>
		private int _shipPlaneIndex = default(int);
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"shipPlaneIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int shipPlaneIndex
		{
			get { return _shipPlaneIndex; }
			set { _shipPlaneIndex = value; }
		}
		private int _maxShipPlaneCount = default(int);
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"maxShipPlaneCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int maxShipPlaneCount
		{
			get { return _maxShipPlaneCount; }
			set { _maxShipPlaneCount = value; }
		}
		private int _shipPlaneWeaponIndex = default(int);
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"shipPlaneWeaponIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int shipPlaneWeaponIndex
		{
			get { return _shipPlaneWeaponIndex; }
			set { _shipPlaneWeaponIndex = value; }
		}
		private int _shipPlaneWeaponCount = default(int);
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"shipPlaneWeaponCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int shipPlaneWeaponCount
		{
			get { return _shipPlaneWeaponCount; }
			set { _shipPlaneWeaponCount = value; }
		}
		/// <summary>
		/// endFlyTime and endPreparetionTime are plain ints with default zero, so an unset time is
		/// sent as nothing and reads back as zero.
		/// </summary>
		private int _endFlyTime = default(int);
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"endFlyTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int endFlyTime
		{
			get { return _endFlyTime; }
			set { _endFlyTime = value; }
		}
		private int _endPreparetionTime = default(int);
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"endPreparetionTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int endPreparetionTime
		{
			get { return _endPreparetionTime; }
			set { _endPreparetionTime = value; }
		}
		/// <summary>
		/// Repeated field without packing: each PlanePreparationInfo is written as its own
		/// length-delimited entry under tag 14 in list order, and read back in the same order by
		/// appending to this list.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgClass.PlanePreparationInfo> _planePreparationInfos = new global::System.Collections.Generic.List<MsgClass.PlanePreparationInfo>();
		[global::ProtoBuf.ProtoMember(14, Name=@"planePreparationInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgClass.PlanePreparationInfo> planePreparationInfos
		{
			get { return _planePreparationInfos; }
		}
		/// <summary>
		/// A nested message whose default is null, which is not written, so readers must handle
		/// planeSyncInfo being null when the sender left it unset.
		/// </summary>
		private MsgClass.PlaneSyncInfo _planeSyncInfo = null;
		[global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"planeSyncInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public MsgClass.PlaneSyncInfo planeSyncInfo
		{
			get { return _planeSyncInfo; }
			set { _planeSyncInfo = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Keeps any tags this class does not declare, such as a sixteenth field from a newer
		/// schema, so they survive a read-then-write round trip.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
