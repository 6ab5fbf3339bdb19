/*
 * A protobuf-net message of three integers at tags 1 to 3, each varint-encoded and omitted when 0.
 * Unknown tags are kept in the extension object.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SkillInfo")]
	public partial class SkillInfo : global::ProtoBuf.IExtensible
	{
		private int _skillID = default(int);
		/// <summary>
		/// Reading a message that omits tag 1 leaves skillID at 0, the field initializer's value.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"skillID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int skillID
		{
			get { return _skillID; }
			set { _skillID = value; }
		}
		private int _skillStatus = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"skillStatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int skillStatus
		{
			get { return _skillStatus; }
			set { _skillStatus = value; }
		}
		private int _skillStartTime = default(int);
		/// <summary>
		/// Written as a varint: 300 becomes the two bytes AC 02, and 0 is not written at all.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"skillStartTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int skillStartTime
		{
			get { return _skillStartTime; }
			set { _skillStartTime = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Explicit IExtensible member that passes the private field by ref, so the library can
		/// create it on first use.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
