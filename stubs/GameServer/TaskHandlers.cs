// Stand-in for the game's server: tasks and achievements (2700 2701 2702; the 2702 pushes in Account.Tasks).
using MsgClass;

namespace GameServer
{
    static class TaskHandlers
    {
        // 2700: the rows of every task.
        [Command(CToSEventCode.S_GetAchieveList)]
        public static void AchieveList(Session s, Packet p)
        {
            Ans_AchieveList ans = new Ans_AchieveList();
            ans.rows.AddRange(s.Account.AchieveRows());
            s.Answer(p, ans);
        }

        // 2701: the reward of a completed task, once.
        [Command(CToSEventCode.S_GetAchieveReward)]
        public static void GetAchieveAward(Session s, Packet p)
        {
            int id = p.Read<Req_GetAchieveAward>().id;
            int error = s.Account.ClaimAchieve(id);
            if (error != 0) s.Error(p, error);
            else s.Answer(p, new Ans_GetAchieveAward { id = id });
        }

        // 2702: the client reports a task done (ServerEventMgr.RequestAchieveCompleted); only tasks of no server-counted event take it.
        [Command(CToSEventCode.S_GetAchieveUpdate)]
        public static void AchieveUpdate(Session s, Packet p)
        {
            int id = p.Read<Req_AchieveUpdate>().id;
            s.Account.AchieveEvent(Account.EventReported, int.MaxValue / 2, id);
        }
    }
}
