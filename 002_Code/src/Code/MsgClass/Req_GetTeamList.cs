/*
 * Protobuf-net request with one optional integer, teamCount, in field 1, defaulting to 5.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Req_GetTeamList")]
	public partial class Req_GetTeamList : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// A value of 5 sends an empty payload, which a reader with this contract turns back into
		/// 5. Zero, or any value other than 5, is written.
		/// </summary>
		private int _teamCount = (int)5;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"teamCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue((int)5)]
		public int teamCount
		{
			get { return _teamCount; }
			set { _teamCount = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
