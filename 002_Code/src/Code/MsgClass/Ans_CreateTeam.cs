/*
 * Protobuf-net message that carries one TeamInfo in field 1. The field is marked required, so the
 * serializer writes it on every send.
 */
using System;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_CreateTeam")]
	public partial class Ans_CreateTeam : global::ProtoBuf.IExtensible
	{
		
		private MsgClass.TeamInfo _teamInfo;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"teamInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public MsgClass.TeamInfo teamInfo
		{
			get { return _teamInfo; }
			set { _teamInfo = value; }
		}
		/// <summary>
		/// Holds fields that are not in this contract, so they survive a read followed by a write.
		/// It is created lazily through GetExtensionObject.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
