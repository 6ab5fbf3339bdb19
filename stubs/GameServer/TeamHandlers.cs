// Stand-in for the game's server: teams (2005-2013 2040-2046): create, list, join by ID, code, invitation or the leader's approval,
// kick, leave, dissolve, the ship each member takes, gather, ready and the battle chosen; every member hears each change.
using System.Collections.Generic;
using System.Linq;
using MsgClass;

namespace GameServer
{
    static class TeamHandlers
    {
        public const int NeedTeamCode = -102120;        // the error on which NewTeamPanel asks for the team code
        const int ByInvitation = 1;                     // Req_JoinTeam.option of ServerEventMgr.ReceiveJoinTeamConfirm
        const int Gathered = 1, Ready = 3;              // TeamMemberInfo.status (BattleStartPanel); 0: idle, -1: could not join
        static int s_LastTeamId = 1000;

        // 2005: the player's team.
        [Command(CToSEventCode.S_GetPlayerTeamInfo)]
        public static void GetPlayerTeamInfo(Session s, Packet p)
        {
            if (s.Account.Team == null) s.Error(p, ServerErrorCode.ErrTeamPlayerNotJoin);
            else s.Answer(p, new Ans_GetPlayerTeamInfo { teamInfo = s.Account.Team });
        }

        /// <summary>Tells a player in a team the team (2005): after joining it, at login.</summary>
        public static void PushTeam(Account a)
        {
            if (a.Team != null && a.Session != null) a.Session.Push((int)SToCEventCode.C_GetPlayerTeamInfo, new Ans_GetPlayerTeamInfo { teamInfo = a.Team });
        }

        // 2006: the dock taken into battle (-1: none); a team member's new ship is told to the team (2043), not once ready.
        [Command(CToSEventCode.S_ChangeShip)]
        public static void ChangeShip(Session s, Packet p)
        {
            Req_ChangeShip req = p.Read<Req_ChangeShip>();
            Account a = s.Account;
            if (req.dockID != -1 && a.Ship(req.dockID) == null) s.Error(p, ServerErrorCode.ErrPlayerDockHasNoShip);
            else if (a.Team != null && a.Member.status == Ready) s.Error(p, ServerErrorCode.ErrPlayerHadReady);
            else
            {
                a.SelectedDock = req.dockID;
                s.Answer(p, new Req_ChangeShip { dockID = req.dockID });
                if (a.Team == null) return;
                a.Member.shipClass = a.NewMember(0, req.dockID).shipClass;
                ToTeam(s.Server, a.Team, SToCEventCode.C_NotifyMemberInfoChg, Changed(a.Member));
            }
        }

        // 2007: a new team led by the player (memberID 0); publicFlag 1 lists it (2044); a password is asked of those who join by ID.
        [Command(CToSEventCode.S_CreateTeam)]
        public static void CreateTeam(Session s, Packet p)
        {
            Req_CreateTeam req = p.Read<Req_CreateTeam>();
            Account a = s.Account;
            if (a.Team != null)
            {
                s.Error(p, ServerErrorCode.ErrPlayerHadJoinedTeam);
                return;
            }
            a.Team = new TeamInfo { teamID = ++s_LastTeamId, teamName = req.teamName, publicFlag = req.publicFlag, password = req.password ?? "" };
            a.Team.members.Add(a.NewMember(0, req.dockID));
            a.SelectedDock = req.dockID;
            a.InvitedTo = a.AppliedTo = 0;
            s.Answer(p, new Ans_CreateTeam { teamInfo = a.Team });
        }

        // 2044: up to teamCount listed teams with room, the player's own left out.
        [Command(CToSEventCode.S_GetTeamList)]
        public static void GetTeamList(Session s, Packet p)
        {
            Ans_GetTeamList ans = new Ans_GetTeamList();
            foreach (TeamInfo t in Teams(s.Server).Where(t => t.publicFlag == 1 && t != s.Account.Team && t.members.Count < Account.TeamMaxMembers)
                .Take(p.Read<Req_GetTeamList>().teamCount))
            {
                TeamMemberInfo leader = t.members.Find(m => m.memberID == 0);
                ans.teamList.Add(new TeamSimpleInfo { teamID = t.teamID, teamName = t.teamName, memberNum = t.members.Count, leaderPlayerID = leader.playerID,
                    leaderName = leader.playerName, leaderLv = leader.playerLv, hasPassword = t.password == "" ? 0 : 1 });
            }
            s.Answer(p, ans);
        }

        // 2008: joins by invitation (option 1) or by the team's ID: with its password if it has one; a team not listed asks its leader (2040).
        // The player gets the team (2005), the others the new member (2008).
        [Command(CToSEventCode.S_JoinTeam)]
        public static void JoinTeam(Session s, Packet p)
        {
            Req_JoinTeam req = p.Read<Req_JoinTeam>();
            Account a = s.Account;
            TeamInfo team = Teams(s.Server).FirstOrDefault(t => t.teamID == req.teamID);
            bool invited = req.option == ByInvitation;
            int error = JoinError(a, team);
            if (error == 0 && invited && a.InvitedTo != team.teamID) error = Session.Code(ServerErrorCode.ErrTeamNotExsit);
            if (error == 0 && !invited && team.password != "" && req.password != team.password) error = NeedTeamCode;
            if (error != 0)
            {
                s.Error(p, error);
                return;
            }
            a.SelectedDock = req.dockID;
            if (invited || team.publicFlag == 1)
            {
                Join(s.Server, a, team);
                return;
            }
            a.AppliedTo = team.teamID;
            Ans_NotifyPlayerApplyJoinTeam apply = new Ans_NotifyPlayerApplyJoinTeam { playerID = a.PlayerId, playerName = a.Name };
            s.Push((int)SToCEventCode.C_NotifyPlayerApplyJoinTeam, apply);
            Account leader = s.Server.FindAccount(team.members.Find(m => m.memberID == 0).playerID);
            if (leader.Session != null) leader.Session.Push((int)SToCEventCode.C_NotifyPlayerApplyJoinTeam, apply);
        }

        // 2041: the leader lets an applicant in (option 1) or not (0); both hear the answer.
        [Command(CToSEventCode.S_HandlePlayerJoinTeam)]
        public static void HandlePlayerJoinTeam(Session s, Packet p)
        {
            Req_HandlePlayerJoinTeam req = p.Read<Req_HandlePlayerJoinTeam>();
            Account a = s.Account, applicant = s.Server.FindAccount(req.playerID);
            int error = !a.IsLeader ? Session.Code(ServerErrorCode.ErrPlayerTeamAuthorityLower)
                : applicant == null || applicant.AppliedTo != a.Team.teamID ? Session.Code(ServerErrorCode.ErrBeInvitedPlayerNotExsit)
                : req.option == 1 ? JoinError(applicant, a.Team) : 0;
            if (error != 0)
            {
                s.Error(p, error);
                return;
            }
            applicant.AppliedTo = 0;
            Ans_HandlePlayerJoinTeam ans = new Ans_HandlePlayerJoinTeam { teamID = a.Team.teamID, option = req.option, teamName = a.Team.teamName };
            s.Answer(p, ans);
            if (applicant.Session != null) applicant.Session.Push((int)SToCEventCode.C_HandlePlayerJoinTeam, ans);
            if (req.option == 1) Join(s.Server, applicant, a.Team);
        }

        // 2010: the leader invites a player who is online and in no team (2011 to that player).
        [Command(CToSEventCode.S_InviteJoinTeam)]
        public static void InviteJoinTeam(Session s, Packet p)
        {
            Req_InviteJoinTeam req = p.Read<Req_InviteJoinTeam>();
            Account a = s.Account, target = s.Server.FindAccount(req.playerID);
            int error = !a.IsLeader ? Session.Code(ServerErrorCode.ErrPlayerTeamAuthorityLower)
                : target == null || target.Session == null ? Session.Code(ServerErrorCode.ErrBeInvitedPlayerNotExsit) : JoinError(target, a.Team);
            if (error != 0)
            {
                s.Error(p, error);
                return;
            }
            target.InvitedTo = a.Team.teamID;
            target.Session.Push((int)SToCEventCode.C_NotifyJoinTeam, new Ans_NotifyJoinTeam { invitePlayerName = a.Name, teamID = a.Team.teamID });
        }

        // 2009: leaves the team (option 0), or the leader dissolves it (1); the first member left leads a team whose leader went (2043).
        [Command(CToSEventCode.S_LeaveTeam)]
        public static void LeaveTeam(Session s, Packet p)
        {
            int option = p.Read<Req_LeaveTeam>().option;
            Account a = s.Account;
            if (a.Team == null) s.Error(p, ServerErrorCode.ErrTeamPlayerNotJoin);
            else if (option == (int)ELeaveTeamOption.ELeaveTeamOption_Dismiss && !a.IsLeader) s.Error(p, ServerErrorCode.ErrPlayerTeamAuthorityLower);
            else if (option == (int)ELeaveTeamOption.ELeaveTeamOption_Dismiss)
            {
                ToTeam(s.Server, a.Team, SToCEventCode.C_LeaveTeam, new Ans_LeaveTeam { leaveMemberID = 0, option = option });
                foreach (Account m in Members(s.Server, a.Team).ToList()) m.Team = null;
                a.TeamBattle = null;
            }
            else Remove(s.Server, a, SToCEventCode.C_LeaveTeam, new Ans_LeaveTeam { leaveMemberID = a.Member.memberID, option = option });
        }

        // 2012: the leader removes a member; every member hears it, the one removed too.
        [Command(CToSEventCode.S_KickTeamMember)]
        public static void KickTeamMember(Session s, Packet p)
        {
            int target = p.Read<Req_KickTeamMember>().targetMemberID;
            Account a = s.Account;
            TeamMemberInfo member = a.IsLeader ? a.Team.members.Find(m => m.memberID == target && m.memberID != 0) : null;
            if (!a.IsLeader) s.Error(p, ServerErrorCode.ErrPlayerTeamAuthorityLower);
            else if (member == null) s.Error(p, ServerErrorCode.ErrTeamMemberNoExist);
            else Remove(s.Server, s.Server.FindAccount(member.playerID), SToCEventCode.C_KickTeamMember, new Ans_KickTeamMember { targetMemberID = target });
        }

        // 2013: bit 0 joins (option 1) or leaves (0) the battle the leader gathered, bit 1 is ready (1) or not (0); a member without a ship
        // cannot join (retCode). The leader's leaving ends the gathering for all.
        [Command(CToSEventCode.S_TeamMemberChangeStatus)]
        public static void TeamMemberChangeStatus(Session s, Packet p)
        {
            Req_TeamMemberChangeStatus req = p.Read<Req_TeamMemberChangeStatus>();
            Account a = s.Account;
            if (a.Team == null)
            {
                s.Error(p, ServerErrorCode.ErrTeamPlayerNotJoin);
                return;
            }
            Ans_TeamMemberChangeStatus ans = new Ans_TeamMemberChangeStatus { memberID = a.Member.memberID, bit = req.bit, option = req.option };
            ans.status = req.bit == 0 ? (req.option == 1 ? Gathered : 0) : (req.option == 1 ? Ready : Gathered);
            if (ans.status != 0 && !a.IsLeader && a.Member.shipClass < 0)
            {
                ans.retCode = Session.Code(ServerErrorCode.ErrDockHasNoShip);
                ans.status = -1;
            }
            a.Member.status = ans.status;
            if (a.IsLeader && ans.status == 0)
            {
                a.Team.members.ForEach(m => m.status = 0);
                a.TeamBattle = null;
            }
            ToTeam(s.Server, a.Team, SToCEventCode.C_TeamMemberChangeStatus, ans);
        }

        // 2042: the leader gathers the team for a battle (mission, or PVP battle type): the leader's status 1 (2013) and the battle (2042).
        [Command(CToSEventCode.S_GatherAllTeamMember)]
        public static void GatherAllTeamMember(Session s, Packet p)
        {
            Req_GatherAllTeamMember req = p.Read<Req_GatherAllTeamMember>();
            Account a = s.Account;
            if (!a.IsLeader)
            {
                s.Error(p, ServerErrorCode.ErrPlayerTeamAuthorityLower);
                return;
            }
            a.TeamBattle = new Ans_GatherAllTeamMember { battleType = req.battleType, nationID = req.nationID, missionID = req.missionID };
            a.Member.status = Gathered;
            ToTeam(s.Server, a.Team, SToCEventCode.C_TeamMemberChangeStatus, new Ans_TeamMemberChangeStatus { memberID = 0, status = Gathered });
            ToTeam(s.Server, a.Team, SToCEventCode.C_GatherAllTeamMember, a.TeamBattle);
        }

        // 2046: the leader picks another battle for the gathered team; the members hear it and must be ready again.
        [Command(CToSEventCode.S_ChangeBattle)]
        public static void ChangeBattle(Session s, Packet p)
        {
            Req_ChangeBattle req = p.Read<Req_ChangeBattle>();
            Account a = s.Account;
            if (!a.IsLeader || a.TeamBattle == null)
            {
                s.Error(p, ServerErrorCode.ErrPlayerTeamAuthorityLower);
                return;
            }
            a.TeamBattle = new Ans_GatherAllTeamMember { battleType = req.battleType, nationID = req.nationID, missionID = req.missionID };
            a.Team.members.ForEach(m => m.status = m.status == Ready ? Gathered : m.status);
            ToTeam(s.Server, a.Team, SToCEventCode.C_ChangeBattle, new Ans_ChangeBattle { battleType = req.battleType, nationID = req.nationID, missionID = req.missionID }, a);
        }

        static IEnumerable<TeamInfo> Teams(GameServer server) { return server.Accounts.Where(a => a.IsLeader).Select(a => a.Team); }

        static IEnumerable<Account> Members(GameServer server, TeamInfo team) { return team.members.Select(m => server.FindAccount(m.playerID)); }

        static void ToTeam(GameServer server, TeamInfo team, SToCEventCode cmd, object body, Account except = null)
        {
            foreach (Account m in Members(server, team)) if (m != except && m.Session != null) m.Session.Push((int)cmd, body);
        }

        static Ans_NotifyMemberInfoChg Changed(params TeamMemberInfo[] members)
        {
            Ans_NotifyMemberInfoChg chg = new Ans_NotifyMemberInfoChg();
            chg.teamMemberInfo.AddRange(members);
            return chg;
        }

        // 0 if the player may join the team, else the error code.
        static int JoinError(Account a, TeamInfo team)
        {
            if (a.Team != null) return Session.Code(ServerErrorCode.ErrPlayerHadJoinedTeam);
            if (team == null) return Session.Code(ServerErrorCode.ErrTeamNotExsit);
            if (team.members.Count >= Account.TeamMaxMembers) return Session.Code(ServerErrorCode.ErrTeamMemberTooMany);
            return 0;
        }

        static void Join(GameServer server, Account a, TeamInfo team)
        {
            int id = Enumerable.Range(1, Account.TeamMaxMembers).First(i => !team.members.Exists(m => m.memberID == i));
            TeamMemberInfo member = a.NewMember(id, a.SelectedDock);
            ToTeam(server, team, SToCEventCode.C_JoinTeam, new Ans_JoinTeam { teamMemberInfo = member });
            team.members.Add(member);
            a.Team = team;
            a.InvitedTo = a.AppliedTo = 0;
            PushTeam(a);
        }

        // Tells every member (the one going too) that a member goes, then takes it out; a gathering is called off for the others (2045).
        static void Remove(GameServer server, Account a, SToCEventCode cmd, object body)
        {
            TeamInfo team = a.Team;
            TeamMemberInfo member = a.Member;
            Account leader = Members(server, team).First(m => m.IsLeader);
            bool gathered = leader.TeamBattle != null;
            leader.TeamBattle = null;
            ToTeam(server, team, cmd, body);
            team.members.Remove(member);
            a.Team = null;
            if (team.members.Count == 0) return;
            if (gathered)
            {
                team.members.ForEach(m => m.status = 0);
                ToTeam(server, team, SToCEventCode.C_NotifyCancelBattle, new Ans_NotifyCancelBattle { memberID = member.memberID, isAllCancelBattle = true, reason = 1 });
            }
            if (member.memberID == 0)
            {
                TeamMemberInfo next = team.members.OrderBy(m => m.memberID).First();
                next.memberID = 0;
                ToTeam(server, team, SToCEventCode.C_NotifyMemberInfoChg, Changed(next));
            }
        }
    }
}
