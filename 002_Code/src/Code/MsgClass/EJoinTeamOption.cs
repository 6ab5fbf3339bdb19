/*
 * Defines one named value, 2. default(EJoinTeamOption) is 0, which no member names.
 */
using ProtoBuf;

namespace MsgClass
{
	[global::ProtoBuf.ProtoContract(Name=@"EJoinTeamOption")]
	public enum EJoinTeamOption
	{
		[global::ProtoBuf.ProtoEnum(Name=@"EJoinTeamOption_JoinByTeamID")]
		EJoinTeamOption_JoinByTeamID = 2,
	}
}
