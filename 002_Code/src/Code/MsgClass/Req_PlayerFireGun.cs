/*
 * Describes one shot: shooterSeatID, gunSetID and barrelID as varint fields 1 to 3, plus an
 * embedded FirePosition message in field 4. Default values (0 and null) are not sent, and unknown
 * fields go to extensionObject.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Req_PlayerFireGun")]
	public partial class Req_PlayerFireGun : global::ProtoBuf.IExtensible
	{
		private int _shooterSeatID = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"shooterSeatID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int shooterSeatID
		{
			get { return _shooterSeatID; }
			set { _shooterSeatID = value; }
		}
		private int _gunSetID = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"gunSetID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int gunSetID
		{
			get { return _gunSetID; }
			set { _gunSetID = value; }
		}
		private int _barrelID = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"barrelID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int barrelID
		{
			get { return _barrelID; }
			set { _barrelID = value; }
		}
		/// <summary>
		/// firePos is null until set. A null firePos is skipped when writing and stays null after
		/// reading a message without field 4.
		/// </summary>
		private MsgClass.FirePosition _firePos = null;
		/// <summary>
		/// Written as key 34, then the length of the serialized FirePosition, then its bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"firePos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public MsgClass.FirePosition firePos
		{
			get { return _firePos; }
			set { _firePos = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
