/*
 * Defines Exit as 0 and Dismiss as 1. protobuf-net writes the integer, not the name.
 */
using ProtoBuf;

namespace MsgClass
{
	[global::ProtoBuf.ProtoContract(Name=@"ELeaveTeamOption")]
	public enum ELeaveTeamOption
	{
		[global::ProtoBuf.ProtoEnum(Name=@"ELeaveTeamOption_Exit")]
		ELeaveTeamOption_Exit = 0,
		[global::ProtoBuf.ProtoEnum(Name=@"ELeaveTeamOption_Dismiss")]
		ELeaveTeamOption_Dismiss = 1,
	}
}
