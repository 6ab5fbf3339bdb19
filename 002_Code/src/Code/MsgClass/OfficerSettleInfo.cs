/*
 * Serializes four integer values for one record as a protobuf message with tags 1 to 4, each
 * optional with a default of zero.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"OfficerSettleInfo")]
	public partial class OfficerSettleInfo : global::ProtoBuf.IExtensible
	{
		private int _dataID = default(int);
		/// <summary>
		/// Because DefaultValue is zero, protobuf-net skips the field when it is zero, and a
		/// missing field reads back as zero from the initializer, so zero and absent cannot be told
		/// apart.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"dataID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int dataID
		{
			get { return _dataID; }
			set { _dataID = value; }
		}
		private int _level = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		private int _exp = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int exp
		{
			get { return _exp; }
			set { _exp = value; }
		}
		private int _skilful = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"skilful", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int skilful
		{
			get { return _skilful; }
			set { _skilful = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Unknown tags arriving from a peer with a larger schema are parked in extensionObject and
		/// written back out on reserialization, so a later tag 5 is not lost by passing through
		/// this class.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
