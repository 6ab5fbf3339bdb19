// Stand-in for the game's server: chat (2801 2802).
using MsgClass;

namespace GameServer
{
    static class SocialHandlers
    {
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
