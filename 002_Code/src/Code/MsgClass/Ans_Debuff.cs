/*
 * Protobuf message wrapping one embedded MsgClass.DebuffInfo as field 1.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_Debuff")]
	public partial class Ans_Debuff : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// debuffInfo begins null. A null value is skipped on write and an absent field 1 leaves it
		/// null, so check it before dereferencing.
		/// </summary>
		private MsgClass.DebuffInfo _debuffInfo = null;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"debuffInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public MsgClass.DebuffInfo debuffInfo
		{
			get { return _debuffInfo; }
			set { _debuffInfo = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Unknown fields are stored here and re-emitted on write.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
