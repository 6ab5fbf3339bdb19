/*
 * Protobuf-net message that reports a status change. memberID and status in fields 1 and 2 are
 * required, while bit, option and retCode in fields 3 to 5 are optional and default to 0. A
 * minimal message therefore holds only the two required fields, and each optional field appears
 * only when it is nonzero.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_TeamMemberChangeStatus")]
	public partial class Ans_TeamMemberChangeStatus : global::ProtoBuf.IExtensible
	{
		
		private int _memberID;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"memberID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int memberID
		{
			get { return _memberID; }
			set { _memberID = value; }
		}
		private int _status;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int status
		{
			get { return _status; }
			set { _status = value; }
		}
		/// <summary>
		/// Optional with a default of 0, which matches the initializer. A reader missing field 3
		/// sees 0, the same value a sender that set 0 had.
		/// </summary>
		private int _bit = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"bit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int bit
		{
			get { return _bit; }
			set { _bit = value; }
		}
		private int _option = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"option", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int option
		{
			get { return _option; }
			set { _option = value; }
		}
		/// <summary>
		/// Like bit and option, this is left off the wire at 0, so a receiver cannot tell an
		/// explicit 0 from an absent field.
		/// </summary>
		private int _retCode = default(int);
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"retCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int retCode
		{
			get { return _retCode; }
			set { _retCode = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
