/*
 * Protobuf message with three optional ints, fromPlayerID, toPlayerID and time, as fields 1 to 3,
 * each written as a varint.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_AdminCmd")]
	public partial class Ans_AdminCmd : global::ProtoBuf.IExtensible
	{
		private int _fromPlayerID = default(int);
		/// <summary>
		/// Because DefaultValue is 0, a value of 0 is left off the wire and an absent field reads
		/// back as 0, so a receiver cannot tell 0 from missing.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"fromPlayerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int fromPlayerID
		{
			get { return _fromPlayerID; }
			set { _fromPlayerID = value; }
		}
		private int _toPlayerID = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"toPlayerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int toPlayerID
		{
			get { return _toPlayerID; }
			set { _toPlayerID = value; }
		}
		private int _time = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int time
		{
			get { return _time; }
			set { _time = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Unknown field numbers read from the wire are stored in extensionObject, which is created
		/// only when createIfMissing is true, so fields this class does not declare survive a
		/// read-then-write.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
