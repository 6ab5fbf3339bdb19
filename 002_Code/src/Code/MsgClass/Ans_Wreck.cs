/*
 * Groups six optional int fields, numbered 1 to 6, into a protobuf-net message. Each is a get/set
 * over a field that starts at 0, and zero values are left off the wire. As a result, a decoded
 * message reports 0 for anything the sender omitted.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_Wreck")]
	public partial class Ans_Wreck : global::ProtoBuf.IExtensible
	{
		private int _wreckSeatID = default(int);
		/// <summary>
		/// wreckSeatID and winSeatID are plain ints with no link between them in this class. Both
		/// can hold the same value, or both can be 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"wreckSeatID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int wreckSeatID
		{
			get { return _wreckSeatID; }
			set { _wreckSeatID = value; }
		}
		private int _winSeatID = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"winSeatID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int winSeatID
		{
			get { return _winSeatID; }
			set { _winSeatID = value; }
		}
		private int _wreckReason = default(int);
		/// <summary>
		/// wreckReason and wreckSubReason travel as separate fields 3 and 4, so either can arrive
		/// without the other.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"wreckReason", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int wreckReason
		{
			get { return _wreckReason; }
			set { _wreckReason = value; }
		}
		private int _wreckSubReason = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"wreckSubReason", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int wreckSubReason
		{
			get { return _wreckSubReason; }
			set { _wreckSubReason = value; }
		}
		private int _respawnTime = default(int);
		/// <summary>
		/// Like the others, respawnTime has a setter with no checks, so the value written is
		/// exactly the value set.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"respawnTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int respawnTime
		{
			get { return _respawnTime; }
			set { _respawnTime = value; }
		}
		private int _deployStatus = default(int);
		/// <summary>
		/// deployStatus is field 6 here and field 9 in Ans_StartBattle; each contract has its own
		/// numbering.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"deployStatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int deployStatus
		{
			get { return _deployStatus; }
			set { _deployStatus = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
