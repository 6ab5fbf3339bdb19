// Stand-in for the game's server: the player's team, the team invitation and application waiting, the battle a leader has gathered the team for.
using MsgClass;

namespace GameServer
{
    public sealed partial class Account
    {
        public const int TeamMaxMembers = 6;            // NewTeamPanel.MMaxMemberAmount

        /// <summary>The player's team, the same object in every member's account; null if none.</summary>
        public TeamInfo Team;
        /// <summary>On the leader: the battle the team is gathered for (2042, 2046); null if not gathered.</summary>
        public Ans_GatherAllTeamMember TeamBattle;
        /// <summary>The team that invited the player (2010) and the one the player asked to join (2008), 0 if none.</summary>
        public int InvitedTo, AppliedTo;

        public TeamMemberInfo Member { get { return Team == null ? null : Team.members.Find(m => m.playerID == PlayerId); } }

        public bool IsLeader { get { return Member != null && Member.memberID == 0; } }

        /// <summary>The player as a member of a team, with the ship in dock (none: -1).</summary>
        internal TeamMemberInfo NewMember(int memberId, int dock)
        {
            PlayerShipInfo ship = Ship(dock);
            return new TeamMemberInfo { memberID = memberId, playerID = PlayerId, playerName = Name, playerLv = Level, shipClass = ship == null ? -1 : ship.shipClass };
        }
    }
}
