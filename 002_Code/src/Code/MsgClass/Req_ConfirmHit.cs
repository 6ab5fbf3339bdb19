/*
 * Confirms a hit with four optional int fields, shooterSeatID, targetSeatID, hitPart and hitID,
 * under tags 1 to 4. Each is varint-encoded and left out when 0, and unknown fields go to
 * extensionObject.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Req_ConfirmHit")]
	public partial class Req_ConfirmHit : global::ProtoBuf.IExtensible
	{
		private int _shooterSeatID = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"shooterSeatID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int shooterSeatID
		{
			get { return _shooterSeatID; }
			set { _shooterSeatID = value; }
		}
		private int _targetSeatID = default(int);
		/// <summary>
		/// targetSeatID uses tag 2 here and in Req_Collide. The two classes are separate contracts,
		/// and tags only need to be unique within one class.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"targetSeatID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int targetSeatID
		{
			get { return _targetSeatID; }
			set { _targetSeatID = value; }
		}
		private int _hitPart = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"hitPart", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int hitPart
		{
			get { return _hitPart; }
			set { _hitPart = value; }
		}
		/// <summary>
		/// 0 is the DefaultValue and is not sent, so an ID of 0 arrives looking the same as a
		/// missing hitID. A receiver cannot use 0 to tell the two cases apart.
		/// </summary>
		private int _hitID = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"hitID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int hitID
		{
			get { return _hitID; }
			set { _hitID = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
