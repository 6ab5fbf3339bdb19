// Stand-in for the game's server: activities, achievements and chat (2603/2601 2700 2801 2802).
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

        // 2801: whether the player hears the menu chat (ChatSwitch 1/0); the protocol has no answer to it.
        [Command(CToSEventCode.S_JoinChatChannel)]
        public static void JoinChatChannel(Session s, Packet p)
        {
            s.Account.MenuChat = p.Read<Req_JoinChatChannel>().option;
        }

        // 2802: when the player's chat ban ends (0: not banned, -1: for ever).
        [Command(CToSEventCode.S_GetChatBanInfo)]
        public static void ChatBanInfo(Session s, Packet p)
        {
            s.Answer(p, new Ans_ChatData { chatInfo = new ChatDataInfo { silenceTime = s.Account.SilenceTime } });
        }
    }
}
