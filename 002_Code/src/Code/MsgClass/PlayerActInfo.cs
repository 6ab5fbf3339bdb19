/*
 * Transfers four integer values, actID, status, actValue and finishTask, as an optional-field
 * protobuf message on tags 1 to 4.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerActInfo")]
	public partial class PlayerActInfo : global::ProtoBuf.IExtensible
	{
		private int _actID = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"actID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int actID
		{
			get { return _actID; }
			set { _actID = value; }
		}
		private int _status = default(int);
		/// <summary>
		/// status is an unchecked int; the class accepts any value and defines no set of valid
		/// states.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int status
		{
			get { return _status; }
			set { _status = value; }
		}
		private int _actValue = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"actValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int actValue
		{
			get { return _actValue; }
			set { _actValue = value; }
		}
		/// <summary>
		/// finishTask is an int, not a list or flag type, so it holds a single number on the wire.
		/// As with the other fields, zero is never written, so a message with all four values zero
		/// serializes to zero bytes.
		/// </summary>
		private int _finishTask = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"finishTask", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int finishTask
		{
			get { return _finishTask; }
			set { _finishTask = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
