// Stand-in for the game's server: activities (2600 2603; the 2601 and 2602 pushes).
using MsgClass;

namespace GameServer
{
    static class ActivityHandlers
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
            s.Push((int)SToCEventCode.C_GetPlayerActInfo, ans);
        }
    }
}
