// Stand-in for the game's server: activities and achievements (2603/2601 2700).
using MsgClass;

namespace GameServer
{
    static class SocialHandlers
    {
        // 2603: asks again for the activity data, which comes as 2601 (also sent after login).
        [Command(CToSEventCode.S_GetPlayerActInfo)]
        public static void GetPlayerActInfo(Session s, Packet p)
        {
            PushActInfo(s);
        }

        public static void PushActInfo(Session s)
        {
            Ans_getPlayerActInfo ans = new Ans_getPlayerActInfo();
            ans.actInfo.AddRange(s.Account.Acts);
            s.Push((int)SToCEventCode.C_GetPlayerActInfo, ans);
        }

        // 2700: the player's achievement rows.
        [Command(CToSEventCode.S_GetAchieveList)]
        public static void AchieveList(Session s, Packet p)
        {
            Ans_AchieveList ans = new Ans_AchieveList();
            ans.rows.AddRange(s.Account.Achieves);
            s.Answer(p, ans);
        }
    }
}
