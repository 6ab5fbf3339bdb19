/*
 * Protobuf-net message with one required integer, targetMemberID, in field 1.
 */
using System;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_KickTeamMember")]
	public partial class Ans_KickTeamMember : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// Because it is required, the field is written on every send, even when it holds 0. A
		/// negative value would take ten varint bytes under TwosComplement.
		/// </summary>
		private int _targetMemberID;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"targetMemberID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int targetMemberID
		{
			get { return _targetMemberID; }
			set { _targetMemberID = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
