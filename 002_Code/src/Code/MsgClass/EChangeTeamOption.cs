/*
 * Defines two named values, 0 and 1, which protobuf-net encodes as their integer values.
 */
using ProtoBuf;

namespace MsgClass
{
	[global::ProtoBuf.ProtoContract(Name=@"EChangeTeamOption")]
	public enum EChangeTeamOption
	{
		[global::ProtoBuf.ProtoEnum(Name=@"EChangeTeamOption_OtherExit")]
		EChangeTeamOption_OtherExit = 0,
		[global::ProtoBuf.ProtoEnum(Name=@"EChangeTeamOption_Exit")]
		EChangeTeamOption_Exit = 1,
	}
}
